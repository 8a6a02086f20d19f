using VelteTra.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface ICommissionService
    {
        /// <summary>
        /// CommissionAndIncentive comes from VelteTra.Models, not ZalleDor.Models.
        /// </summary>
        Task<ObservableCollection<CommissionAndIncentive>> GetCommissionAndIncentive(long dealerId);
    }
}
