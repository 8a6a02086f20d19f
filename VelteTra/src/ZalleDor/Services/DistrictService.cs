/*
 * Loads districts from the district API with a single GET of get-district, parsed into an
 * ObservableCollection.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    class DistrictService : BaseService,IDistrictService
    {

        public DistrictService()
        {
            _baseUrl = "http://203.0.113.10/partner-portal/api/district/";
        }

        /// <summary>
        /// code, name and status are not sent, so every call requests the same full list.
        /// </summary>
        public async Task<ObservableCollection<District>> GetDistricts(string code, string name,StatusEnum status)
        {
            return await Get<ObservableCollection<District>>(string.Format("get-district"));
        }
    }
}
