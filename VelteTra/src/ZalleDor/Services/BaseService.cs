/*
 * Wraps HTTP calls for the service classes: a subclass sets _baseUrl in its constructor, then
 * calls Get, SaveAsync or DeleteAsync with a path relative to that URL. Each call builds a fresh
 * HttpClient that carries the current user's Basic token, sends the request inside
 * ExceptionWrapper, and disposes the client when the request finishes. Non-success responses
 * become a CustomResponseException whose caption and message are meant for display, and success
 * bodies are read as JSON. In all three methods a 404 maps to the fixed "Service Not Available"
 * message.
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
    public class BaseService
    {
        #region Client Manager
        /// <summary>
        /// Each derived constructor sets this before any call. Every URL given here ends in '/', so
        /// a relative path such as "GetDealer" resolves under it (".../api/Token/GetDealer")
        /// instead of replacing the last segment.
        /// </summary>
        protected string _baseUrl;
        private HttpClient GetClient()
        {
            return GetClient(_baseUrl);
        }

        /// <summary>
        /// Builds a new client for each request, so the Authorization header follows the login
        /// state at call time, and a login or logout between calls needs no reset. The caller owns
        /// the client and must dispose it.
        /// </summary>
        private HttpClient GetClient(string baseUrl)
        {
            HttpClient client = new HttpClient();
            if (User.CurrentUser.IsLoggedIn)
            {
                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Basic", User.CurrentUser.Token);
            }
            // The Uri constructor throws if baseUrl is null or not an absolute URI, before any
            // request is made.
            client.BaseAddress = new Uri(baseUrl);

            return client;
        }
        #endregion

            #region Exception handling
        /// <summary>
        /// Runs the request and rethrows any failure. An exception that has an inner exception is
        /// rewrapped as HttpRequestException, keeping its message and inner cause. One without an
        /// inner exception passes through as the same object, so a CustomResponseException thrown
        /// below reaches callers as itself unless it carries an inner exception.
        /// </summary>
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

        #region Transactions
        protected async Task<T> Get<T>(string function)
        {
            return await ExceptionWrapper(async () =>
            {
                using (HttpClient client = GetClient())
                {

                    // function is a path relative to BaseAddress, for example
                    // "GetDealerStoreIdByEmployeeId/7" under the Employee base URL.
                    var response = await client.GetAsync(function);

                    if (!response.IsSuccessStatusCode)
                    {
                        //Service not found
                        if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                        {
                            CustomResponseMessage crm = new CustomResponseMessage
                            {
                                Caption = "Not Found",
                                Message = "Service Not Available"
                            };
                            throw new CustomResponseException(crm);
                        }

                        //Invalid Call
                        var rawResponse1 = await response.Content.ReadAsStringAsync();
                        // For any other failure status the body is expected to be a JSON string,
                        // and that text becomes the displayed message.
                        var msg = JsonConvert.DeserializeObject<string>(rawResponse1);
                        CustomResponseMessage crm2 = new CustomResponseMessage
                        {
                            Caption = "Error",
                            Message = msg
                        };
                        throw new CustomResponseException(crm2);
                    }
                        var rawResponse = await response.Content.ReadAsStringAsync();



                        // On success the whole body is parsed as T; a JSON number body such as 3
                        // works for Get<long>.
                        return JsonConvert.DeserializeObject<T>(rawResponse);
                    }
            });
        }
        /// <summary>
        /// POSTs when isNew is true and PUTs otherwise, sending item as UTF-8 JSON. The returned
        /// message is meant for display, and callers that ignore it still see failures as
        /// exceptions.
        /// </summary>
        protected async Task<CustomResponseMessage> SaveAsync<T>(string function, T item, bool isNew = true)
        {
            return await ExceptionWrapper(async () =>
            {
                using (HttpClient client = GetClient())
                {
                    var content = new StringContent(JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json");
                    var response = isNew ? await client.PostAsync(function, content) : await client.PutAsync(function, content);


                    if (!response.IsSuccessStatusCode)
                    {
                        //Service not found
                        if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                        {
                            CustomResponseMessage crm = new CustomResponseMessage
                            {
                                Caption = "Not Found",
                                Message = "Service Not Available"
                            };
                            throw new CustomResponseException(crm);
                        }

                        // A 500 maps to a fixed network-error message whatever the body says.
                        if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                        {
                            var err = await response.Content.ReadAsStringAsync();
                            CustomResponseMessage crm2 = new CustomResponseMessage
                            {
                                Caption = "Network error",
                                Message = "Server error or Internet Connectivity Problem . Please try again."
                            };
                            throw new CustomResponseException(crm2);
                        }

                        //Invalid Call
                        var rawResponse1 = await response.Content.ReadAsStringAsync();
                        var msg = JsonConvert.DeserializeObject<string>(rawResponse1);
                        // Any other failure status also gets the fixed generic message rather than
                        // the server's text.
                        CustomResponseMessage crm3 = new CustomResponseMessage
                        {
                            Caption = "Error",
                            Message = "Server error or Internet Connectivity Problem . Please try again."                        
                        };
                        throw new CustomResponseException(crm3);
                    }
                    var rawResponse = await response.Content.ReadAsStringAsync();

                    var result = JsonConvert.DeserializeObject<string>(rawResponse);

                    // The success body is read as a JSON string: "\"Saved\"" yields the message
                    // "Saved", while "\"\"" or whitespace falls back to the default text.
                    CustomResponseMessage crmRes = new CustomResponseMessage
                    {
                        Caption = "Success",
                        Message = string.IsNullOrWhiteSpace(result) ? "Operation completed successfully" : result
                    };
                    return await Task.FromResult(crmRes);
                }
            });

        }

        /// <summary>
        /// Sends DELETE to url relative to the base address, with the same error handling as Get.
        /// On success the body is not read and a fixed success message is returned.
        /// </summary>
        protected async Task<CustomResponseMessage> DeleteAsync(string url)
        {
            return await ExceptionWrapper(async () =>
            {
                using (HttpClient client = GetClient())
                {

                    var response = await client.DeleteAsync(url);

                    if (!response.IsSuccessStatusCode)
                    {
                        //Service not found
                        if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                        {
                            CustomResponseMessage crm = new CustomResponseMessage
                            {
                                Caption = "Not Found",
                                Message = "Service Not Available"
                            };
                            throw new CustomResponseException(crm);
                        }

                        //Invalid Call
                        var rawResponse1 = await response.Content.ReadAsStringAsync();
                        var msg = JsonConvert.DeserializeObject<string>(rawResponse1);
                        CustomResponseMessage crm2 = new CustomResponseMessage
                        {
                            Caption = "Error",
                            Message = msg
                        };
                        throw new CustomResponseException(crm2);
                    }

                    CustomResponseMessage crmRes = new CustomResponseMessage
                    {
                        Caption = "Success",
                        Message = "Operation Completed successfully"
                    };
                    return await Task.FromResult(crmRes);
                }
            });

        }
        #endregion
    }
}
