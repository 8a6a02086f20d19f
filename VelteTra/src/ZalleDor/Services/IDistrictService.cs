/*
 * Declares fetching districts filtered by code, name and StatusEnum, returned as an observable
 * collection.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface IDistrictService
    {
        Task<ObservableCollection<District>> GetDistricts(string code, string name, StatusEnum status);
    }
}
