/*
 * Talks to the DealerAPIIntegration API in two styles. The SMS calls build an absolute URL, POST
 * the request as JSON through this class's own client and exception helpers, and return the raw
 * HttpResponseMessage without checking its status. The coupon calls go through the base Get, so
 * failures become CustomResponseException and the body is parsed into the return type.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    class DealerService : BaseService, IDealerService
    {
        public DealerService()
        {
            _baseUrl = "http://203.0.113.10/partner-portal/api/DealerAPIIntegration/";
        }
        /// <summary>
        /// isNew is always true here, so the request is always a POST. A failed status raises no
        /// error, so the caller must inspect the returned response's status.
        /// </summary>
        public async Task<HttpResponseMessage> CallAPIforDealer(DealerAPIRequest item)
        {
            bool isNew = true;
            string url = _baseUrl + "SendSMS";
            return await ExceptionWrapper(async () =>
            {
                // The client's base address is set to the full URL, and the same absolute URL is
                // passed to PostAsync, which then ignores the base address.
                using (HttpClient client = GetClient(url))
                {
                    var content = new StringContent(JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json");
                    var response = isNew ? await client.PostAsync(url, content) : await client.PutAsync(url, content);

                    return await Task.FromResult(response);
                }
            });
        }
        public async Task<HttpResponseMessage> CallSMSAPIforDealer(DealerSMSAPIRequest item)
        {
            bool isNew = true;
            // Same flow as CallAPIforDealer, but posts to SendASKSMS.
            string url = _baseUrl + "SendASKSMS";
            return await ExceptionWrapper(async () =>
            {
                using (HttpClient client = GetClient(url))
                {
                    var content = new StringContent(JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json");
                    var response = isNew ? await client.PostAsync(url, content) : await client.PutAsync(url, content);

                    return await Task.FromResult(response);
                }
            });
        }
        #region Client Manager
        /// <summary>
        /// Private copies of BaseService's client and wrapper helpers, which this class needs
        /// because those are private there. A change made to the base versions is not picked up
        /// here.
        /// </summary>
        private HttpClient GetClient(string baseUrl)
        {
            HttpClient client = new HttpClient();
            if (User.CurrentUser.IsLoggedIn)
            {
                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Basic", User.CurrentUser.Token);
            }
            client.BaseAddress = new Uri(baseUrl);

            return client;
        }
        #endregion

        #region Exception handling
        private async Task<T> ExceptionWrapper<T>(Func<Task<T>> function)
        {
            try
            {
                return await function.Invoke();
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw new HttpRequestException(ex.Message, ex.InnerException);
                }

                throw ex;
            }
        }
        #endregion

        public async Task<CouponMessage> GetCouponVerificationStatus(string MobileNo, string CouponCode)
        {
            // MobileNo and CouponCode are appended to the path as given, with no escaping; for
            // example, mobile "M" and code "C" give "GetCouponVerificationStatus/M/C".
            return await Get<CouponMessage>("GetCouponVerificationStatus/" + MobileNo + "/" + CouponCode);
        }

        public async Task<CouponMessage> GetLockCouponCodeStatus(string MobileNo, string CouponCode, long CouponPKID)
        {
            return await Get<CouponMessage>(string.Format("GetLockCouponCodeStatus/{0}/{1}/{2}", MobileNo, CouponCode, CouponPKID));
        }

        public async Task<HttpResponseMessage> GetPurchaseUsingCouponStatus(string MobileNo, string CouponCode, long CouponPKID)
        {
            // Newtonsoft parses the success body into an HttpResponseMessage; a non-success status
            // throws before that happens.
            return await Get<HttpResponseMessage>(string.Format("GetPurchaseUsingCouponStatus/{0}/{1}/{2}", MobileNo, CouponCode, CouponPKID));
        }

        public async Task<HttpResponseMessage> GetUnlockCouponCodeStatus(string CouponCode, long CouponPKID)
        {
            return await Get<HttpResponseMessage>(string.Format("GetUnlockCouponCodeStatus/{0}/{1}", CouponCode, CouponPKID));
        }
    }
}
