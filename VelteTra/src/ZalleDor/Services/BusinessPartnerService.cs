/*
 * Calls the BusinessPartner API through the base helpers to list dealers, fetch push
 * notifications, count the unread ones and mark one as read.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public class BusinessPartnerService : BaseService, IBusinessPartnerServcice
    {
       
        public BusinessPartnerService()
        {
            _baseUrl = "http://203.0.113.10/partner-portal/api/BusinessPartner/";
        }

        /// <summary>
        /// Each argument fills one path segment in order. A null id formats as empty and gives an
        /// empty segment such as "GetDealer//5/...". dealerName is URL-escaped, with null sent as
        /// empty, so "A&amp;B" becomes "A%26B".
        /// </summary>
        public async Task<ObservableCollection<BusinessPartner>> GetDealer(long? distributorId, long? routeId, string dealerName, int year, int month, int day)
        {
            return await Get<ObservableCollection<BusinessPartner>>(string.Format("GetDealer/{0}/{1}/{2}/{3}/{4}/{5}",distributorId,routeId,Uri.EscapeDataString(dealerName ?? string.Empty),year,month,day));
        }

        public async Task<ObservableCollection<PushNotification>> GetNotificationForMobile(long dealerId)
        {
            return await Get<ObservableCollection<PushNotification>>(string.Format("GetNotificationForMobile/{0}", dealerId));
        }

        public async Task ChangePushNotificationReadStatus(long dealerId, long notificationId)
        {
            // Sends a POST whose JSON body is the number 0; the ids travel in the path, and the
            // returned message is discarded.
            await SaveAsync(string.Format("ChangePushNotificationReadStatus/{0}/{1}", dealerId, notificationId), 0);
        }

        public async Task<long> GetUnreadNumberOfNotification(long dealerId)
        {
            return await Get<long>(string.Format("GetUnreadNumberOfNotification/{0}", dealerId));
        }
    }
}
