/*
 * Client for manifest and sales endpoints. Lookups and the two challan saves delegate to the
 * inherited Get and SaveAsync; RetailSaleSave instead builds the full URL itself, posts the
 * JSON-serialized invoice through a per-call client from GetClient inside ExceptionWrapper and
 * returns the raw HttpResponseMessage. GetClient and ExceptionWrapper here match the private
 * helpers of the same names in MyJobService.
 */
using ZalleDor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public class ManifestService : BaseService, IManifestService
    {
        public ManifestService()
        {
            _baseUrl = "http://203.0.113.10/partner/api/Manifest/";
        }

        public async Task<ObservableCollection<Manifesto>> GetManifestsofDistributor(long DistributorID, long EmployeeID)
        {
            // DistributorID and EmployeeID fill the two segments in that order, e.g. 3 and 17 give
            // GetManifestsofDistributor/3/17.
            return await Get<ObservableCollection<Manifesto>>(String.Format("GetManifestsofDistributor/{0}/{1}", DistributorID, EmployeeID));
        }

        public async Task<ObservableCollection<ManifestProducts>> GetProductOfManifest(long MenifestID)
        {
            return await Get<ObservableCollection<ManifestProducts>>(String.Format("GetProductOfManifest/{0}", MenifestID));
        }

        public async Task ChallanFromManifest(SalesChallan item)
        {
            await SaveAsync(function: "ChallanFromManifest", item);
        }

        public async Task DeliveryFromMenifest(SalesChallan oChallan)
        {
            await SaveAsync(function: "DeliveryFromMenifest", oChallan);
        }

        public async Task<HttpResponseMessage> RetailSaleSave(SalesInvoice oChallan)
        {
            // isNew is fixed to true, so the request is a POST; the caller receives the response
            // and must check its status itself.
            var isNew = true;
            var url = _baseUrl + "RetailSaleSave";

            return await ExceptionWrapper(async () =>
            {
                using (var client = GetClient(url))
                {
                    // The invoice is serialized with Newtonsoft default settings into the UTF-8
                    // JSON body.
                    var oChallanJson = JsonConvert.SerializeObject(oChallan);
                    var content = new StringContent(oChallanJson, Encoding.UTF8, "application/json");

                    return await Task.FromResult(isNew
                      ? await client.PostAsync(url, content)
                              : await client.PutAsync(url, content));
                }
            });
        }

        /// <summary>
        /// Unlike RetailSaleSave, this returns whatever the inherited SaveAsync yields, typed as
        /// object.
        /// </summary>
        public async Task<object> RetailSaleInvoiceSave(SalesInvoice oChallan)
        {
            return await SaveAsync(function: "RetailSaleInvoiceSave", item: oChallan);
        }

        #region util 
        private HttpClient GetClient(string baseUrl)
        {
            var httpClient = new HttpClient();

            // The Authorization header uses the Basic scheme with the stored token, and only when
            // the user is logged in.
            if (User.CurrentUser.IsLoggedIn)
            {
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", User.CurrentUser.Token);
            }

            httpClient.BaseAddress = new Uri(baseUrl);
            return httpClient;
        }

        /// <summary>
        /// Failures with an inner exception become HttpRequestException with the original message
        /// and inner exception; others are rethrown unchanged.
        /// </summary>
        private async Task<T> ExceptionWrapper<T>(Func<Task<T>> function)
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

    }
}
