/*
 * Client for job endpoints. Read methods format a relative path from the method name and arguments
 * and pass it to the inherited Get, and two saves go through the inherited SaveAsync. The four
 * methods returning HttpResponseMessage do not use those helpers: each builds a full URL from
 * _baseUrl, opens a client with GetClient, posts the JSON-serialized body inside ExceptionWrapper
 * and hands back the raw response, so callers check its status themselves.
 */
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace ZalleDor.Services.Concrete
{
    public class MyJobService : BaseService, IMyJobService
    {
        public MyJobService()
        {
            // Paths are appended straight after this base, so its trailing slash is what separates
            // it from names like UpdateJob.
            _baseUrl = "http://203.0.113.10/partner/api/Job/";
        }

        public async Task<ObservableCollection<MyJob>> GetJobByEmployeeId(long employeeId)
        {
            return await Get<ObservableCollection<MyJob>>(string.Format("GetJobByEmployeeId/{0}", employeeId));
        }

        public async Task<ObservableCollection<MyJob>> GetAcceptedJobByEmployeeId(long employeeId)
        {
            return await Get<ObservableCollection<MyJob>>(string.Format("GetAcceptedJobByEmployeeId/{0}", employeeId));
        }

        public async Task<ObservableCollection<MyJob>> GetNonCompletedJobsByEmployeeID(long employeeId, string deviceId)
        {
            // Both values become path segments in order, e.g. employee 42 and device "abc" give
            // GetNonCompletedJobsByEmployeeID/42/abc; deviceId is inserted unescaped.
            return await Get<ObservableCollection<MyJob>>(string.Format("GetNonCompletedJobsByEmployeeID/{0}/{1}", employeeId, deviceId));
        }

        public async Task SaveJob(MyJob item)
        {
            await SaveAsync(function: "SaveJob", item);
        }

        public async Task<HttpResponseMessage> UpdateJob(MyJob item)
        {
            // isNew is fixed to true, so the conditional below selects PostAsync, and the response
            // is returned unread for the caller to inspect.
            var isNew = true;
            string url = _baseUrl + "UpdateJob";

            return await ExceptionWrapper(async () =>
            {
                // A new HttpClient is created per call and disposed when the block ends; the
                // response is returned after that and is not disposed here.
                using (var client = GetClient(url))
                {
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json");

                    return await Task.FromResult(isNew
                      ? await client.PostAsync(url, content)
                              : await client.PutAsync(url, content));
                }
            });
        }

        /// <summary>
        /// Same POST-and-return pattern as UpdateJob, aimed at the offline-update endpoint.
        /// </summary>
        public async Task<HttpResponseMessage> UpdateOfflineJob(MyJob item)
        {
            var isNew = true;
            string url = _baseUrl + "UpdateOfflineJob";

            return await ExceptionWrapper(async () =>
            {
                using (var client = GetClient(url))
                {
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json");

                    return await Task.FromResult(isNew
                      ? await client.PostAsync(url, content)
                              : await client.PutAsync(url, content));
                }
            });
        }

        /// <summary>
        /// Same pattern as UpdateJob, but the body is a JobDTO rather than a MyJob.
        /// </summary>
        public async Task<HttpResponseMessage> SaveOfflineJobImages(JobDTO item)
        {
            var isNew = true;
            string url = _baseUrl + "SaveOfflineJobImages";

            return await ExceptionWrapper(async () =>
            {
                using (var client = GetClient(url))
                {
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json");

                    return await Task.FromResult(isNew
                      ? await client.PostAsync(url, content)
                              : await client.PutAsync(url, content));
                }
            });
        }

        /// <summary>
        /// Same pattern with an UpdateJobStatusModel body; failures surface through
        /// ExceptionWrapper.
        /// </summary>
        public async Task<HttpResponseMessage> UpdateJobStatus(UpdateJobStatusModel item)
        {
            var isNew = true;
            var url = _baseUrl + "UpdateJobStatus";

            return await ExceptionWrapper(async () =>
            {
                using (var client = GetClient(url))
                {
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json");

                    return await Task.FromResult(isNew
                      ? await client.PostAsync(url, content)
                              : await client.PutAsync(url, content));
                }
            });
        }

        public async Task UpdateJobForQRCode(ObservableCollection<MyJobUpdate> item)
        {
            await SaveAsync(function: "update-job-status-qrcode", item);
        }

        public async Task<MyJob> GetJob(long jobID)
        {
            return await Get<MyJob>(string.Format("GetJob/{0}", jobID));
        }

        public async Task<MyJob> GetJobByID(long jobID)
        {
            return await Get<MyJob>(string.Format("GetJobByID/{0}", jobID));
        }

        public async Task<long> GetNumOfSUBIDExistByCustomerMobile(string CustomerPhone)
        {
            // The phone string is appended as given, with no escaping, so a value containing "/"
            // or "?" would change the requested path.
            return await Get<long>("GetNumOfSUBIDExistByCustomerMobile/" + CustomerPhone);
        }

        #region util 
        private HttpClient GetClient(string baseUrl)
        {
            var httpClient = new HttpClient();

            // Only a logged-in user gets an Authorization header, sent with the Basic scheme and
            // the stored token as its parameter; otherwise the request carries no credentials.
            if (User.CurrentUser.IsLoggedIn)
            {
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", User.CurrentUser.Token);
            }

            httpClient.BaseAddress = new System.Uri(baseUrl);
            return httpClient;
        }

        /// <summary>
        /// Exceptions that carry an inner exception are rethrown as HttpRequestException with the
        /// outer message and that inner exception, so callers can catch one type for wrapped
        /// failures; exceptions without an inner one are rethrown unchanged.
        /// </summary>
        private async Task<T> ExceptionWrapper<T>(System.Func<Task<T>> function)
        {
            try
            {
                return await function();
            }
            catch (System.Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw new HttpRequestException(ex.Message, ex.InnerException);
                }
                else
                {
                    throw ex;
                }
            }
        }
        #endregion

        public async Task<string> GetSTBTypeBySTBNumber(string stbNumber)
        {
            return await Get<string>("GetSTBTypeBySTBNumber/" + stbNumber);
        }

        public async Task<ObservableCollection<QRCodeScanInfo>> GetQRCodeByJobIDs(string jobIds)
        {
            return await Get<ObservableCollection<QRCodeScanInfo>>("GetQRCodeByJobIDs/" + jobIds);
        }

        public async Task<ObservableCollection<InstalltionMonitoring>> GetInstallationMonitoringData(long userID, bool? IsWaitingForInstalltion, bool? IsCurrentMonth, bool? IsThreeMonths)
        {
            // Flags are formatted by their string form: userID 7 with true, null, false gives
            // GetInstallationMonitoringData/7/True//False, because a null argument formats as an
            // empty string.
            return await Get<ObservableCollection<InstalltionMonitoring>>(
                string.Format("GetInstallationMonitoringData/{0}/{1}/{2}/{3}", userID, IsWaitingForInstalltion,IsCurrentMonth, IsThreeMonths));
        }
    }
}
