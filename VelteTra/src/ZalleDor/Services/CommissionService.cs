/*
 * Fetches a dealer's commission and incentive records from the CommissionAndIncentive API with one
 * GET, parsing the JSON list into an ObservableCollection. Errors surface as the base service's
 * exceptions.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using VelteTra.Models;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    class CommissionService : BaseService, ICommissionService
    {
        public CommissionService()
        {
            _baseUrl = "http://203.0.113.10/partner-portal/api/CommissionAndIncentive/";
        }

        public async Task<ObservableCollection<CommissionAndIncentive>> GetCommissionAndIncentive(long dealerId)
        {
            return await Get<ObservableCollection<CommissionAndIncentive>>(string.Format("GetLastFourMonthsCommissionAndIncentive/{0}",dealerId));
        }
    }
}
