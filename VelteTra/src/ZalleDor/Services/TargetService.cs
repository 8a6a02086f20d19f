/*
 * Reads a dealer's monthly target figures, received stock and last-sale information through the
 * inherited Get.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    class TargetService : BaseService, ITargetService
    {
        public TargetService()
        {
            _baseUrl = "http://203.0.113.10/partner/api/Target/";
        }
        public async Task<ObservableCollection<TargetVsAchievement>> GetCurrentMonthTargeVsAchievement(long dealerId)
        {
            return await Get<ObservableCollection<TargetVsAchievement>>(string.Format("GetCurrentMonthTargeVsAchievement/{0}", dealerId));
        }

        public async Task<long> GetCurrentMonthReceivedStock(long dealerId, StockTypeEnum stockType)
        {
            // stockType appears in the path as its enum member name.
            return await Get<long>(string.Format("GetCurrentMonthReceivedStock/{0}/{1}", dealerId, stockType));
        }

        public async Task<DateTime> GetDaysTillLastSale(long dealerId)
        {
            // The result is a DateTime deserialized from the response, not a count of days, so
            // callers compute any day span themselves.
            return await Get<DateTime>(string.Format("GetDaysTillLastSale/{0}", dealerId));
        }
    }
}
