/*
 * Declares getting a distributor's manifests and their products, and saving challans, deliveries
 * and retail sales from them.
 */
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface IManifestService
    {
        Task<ObservableCollection<Manifesto>> GetManifestsofDistributor(long DistributorID, long EmployeeID);
        Task<ObservableCollection<ManifestProducts>> GetProductOfManifest(long MenifestID);
        Task ChallanFromManifest(SalesChallan item);
        Task DeliveryFromMenifest(SalesChallan oChallan);
        Task<System.Net.Http.HttpResponseMessage> RetailSaleSave(SalesInvoice oChallan);

        /// <summary>
        /// Takes the same SalesInvoice as RetailSaleSave but returns an untyped object, so callers
        /// must cast the result.
        /// </summary>
        Task<object> RetailSaleInvoiceSave(SalesInvoice oChallan);
    }
}
