/*
 * Lists service packages by calling the inherited Get with the GetServicePackages path, after the
 * constructor sets the package base path.
 */
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    class ServicePackageService : BaseService, IServicePackageService
    {
        public ServicePackageService()
        {
            _baseUrl = "http://203.0.113.10/partner/api/ServicePackage/";
        }

        public async Task<ObservableCollection<ServicePackage>> GetServicePackages()
        {
            return await Get<ObservableCollection<ServicePackage>>(function: "GetServicePackages");
        }

    }
}
