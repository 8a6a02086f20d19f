/*
 * Points the base service at the Token API: GetToken sends a GET for GetDealer and parses the body
 * as a Token, and RetailSaleSave POSTs a bill to Create.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public class BillingService : BaseService, IBillingService
    {
        public BillingService()
        {
            _baseUrl = "http://203.0.113.10/partner-portal/api/Token/";
        }

        /// <summary>
        /// The token argument is not sent, so the request is the same for any value.
        /// </summary>
        public async Task<Token> GetToken(TokenRquest token)
        {
            return await Get<Token>("GetDealer");
        }

        public async Task RetailSaleSave(Billing bill)
        {
            await SaveAsync("Create", bill, true);
        }
    }
}
