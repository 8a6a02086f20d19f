/*
 * Declares dealer API and SMS calls and coupon checks. Coupon verification and locking return a
 * CouponMessage; the other calls return the raw HttpResponseMessage, so callers read its status
 * themselves. Lock, purchase and unlock also take CouponPKID.
 */
using ZalleDor.Models;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface IDealerService
    {
        Task<HttpResponseMessage> CallAPIforDealer(DealerAPIRequest item);
        Task<HttpResponseMessage> CallSMSAPIforDealer(DealerSMSAPIRequest item);
        Task<CouponMessage> GetCouponVerificationStatus(string MobileNo, string CouponCode);
        Task<CouponMessage> GetLockCouponCodeStatus(string MobileNo, string CouponCode, long CouponPKID);
        Task<HttpResponseMessage> GetPurchaseUsingCouponStatus(string MobileNo, string CouponCode, long CouponPKID);
        Task<HttpResponseMessage> GetUnlockCouponCodeStatus(string CouponCode, long CouponPKID);
    }
}
