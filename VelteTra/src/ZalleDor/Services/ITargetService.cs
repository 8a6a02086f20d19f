/*
 * Declares a dealer's current-month target against achievement, this month's received stock for a
 * StockTypeEnum, and last-sale timing.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface ITargetService
    {
        Task<ObservableCollection<TargetVsAchievement>> GetCurrentMonthTargeVsAchievement(long dealerId);
        Task<long> GetCurrentMonthReceivedStock(long dealerId, StockTypeEnum stockType);
        /// <summary>
        /// Returns a DateTime rather than a day count, so callers work out the days themselves.
        /// </summary>
        Task<DateTime> GetDaysTillLastSale(long dealerId);
    }
}
