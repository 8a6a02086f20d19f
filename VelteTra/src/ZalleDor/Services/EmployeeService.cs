/*
 * Queries the Employee API through the base Get: it maps an employee id to a dealer store id and
 * fetches the login, dashboard and promotion banner images.
 */
using ZalleDor.Components;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    class EmployeeService : BaseService, IEmployeeService
    {
        public EmployeeService()
        {
            _baseUrl = "http://203.0.113.10/partner-portal/api/Employee/";
        }

        public async Task<long> GetDealerStoreIdByEmployeeId(long employeeId)
        {
            return await Get<long>(string.Format("GetDealerStoreIdByEmployeeId/{0}", employeeId));
        }
        /// <summary>
        /// The body is expected to be a JSON array, and Newtonsoft reads each base64 string element
        /// as one image's bytes.
        /// </summary>
        public async Task<List<byte[]>> GetLogInPageBanner()
        {
            return await Get<List<byte[]>>(string.Format("GetImageLogin"));
        }
        public async Task<List<byte[]>> GetMainPageBanner()
        {
            return await Get<List<byte[]>>(string.Format("GetImageDashboard"));
        }
        public async Task<List<byte[]>> GetPromotionBannerImage()
        {
            return await Get<List<byte[]>>(string.Format("GetPromotionBannerImage"));
        }
    }
}
