/*
 * Declares fetching service packages; the call takes no filter parameters.
 */
using ZalleDor.Models;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace ZalleDor.Services
{
    public interface IServicePackageService
    {
        Task<ObservableCollection<ServicePackage>> GetServicePackages();
    }
}
