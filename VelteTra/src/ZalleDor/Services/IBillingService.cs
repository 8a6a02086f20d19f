/*
 * Declares getting a Token from a TokenRquest and saving a retail sale Billing.
 */
using ZalleDor.Models;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface IBillingService
    {
        Task<Token> GetToken(TokenRquest token);
        Task RetailSaleSave(Billing bill);
    }
}
