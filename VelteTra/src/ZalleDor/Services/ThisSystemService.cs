/*
 * Reads system settings and a distributor's operation date through the inherited Get.
 */
using ZalleDor.Models;
using System;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    class ThisSystemService : BaseService, IThisSystemService
    {
        public ThisSystemService()
        {
            _baseUrl = "http://203.0.113.10/partner/api/ThisSystem/";
        }
        public async Task<ThisSystem> GetThisSystem()
        {
            return await Get<ThisSystem>("GetSystem");
        }

        public async Task<DateTime> GetOperationDate(long distributorid)
        {
            // DateTime.Parse uses the current culture and throws on a null or unparseable string
            // from the server.
            return DateTime.Parse(await Get<string>(string.Format("GetOperationDate/{0}", distributorid)));
        }
    }
}
