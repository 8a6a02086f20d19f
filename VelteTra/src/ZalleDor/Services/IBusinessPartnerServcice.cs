/*
 * Declares dealer lookup and a dealer's push notifications: listing them, marking one read and
 * counting the unread ones. GetDealer takes distributor and route ids that may be null, and a date
 * split into year, month and day.
 */
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface IBusinessPartnerServcice
    {
        Task<ObservableCollection<ZalleDor.Models.BusinessPartner>> GetDealer(long? distributorId, long? routeId, string dealerName, int year, int month, int day);
        Task<ObservableCollection<PushNotification>> GetNotificationForMobile(long dealerId);
        Task ChangePushNotificationReadStatus(long dealerId, long notificationId);
        Task<long> GetUnreadNumberOfNotification(long dealerId);
    }
}
