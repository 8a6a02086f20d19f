/*
 * Declares two asynchronous queries: one returns the ThisSystem record, the other returns an
 * operation date for a given distributor ID.
 */
using ZalleDor.Models;
using ZalleDor.Services;
using Xamarin.Forms;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using ZalleDor.ViewModels;
using ZalleDor;


namespace ZalleDor.Services
{
    public interface IThisSystemService
    {
        Task<ThisSystem> GetThisSystem();
        Task<DateTime> GetOperationDate(long distributorid);
    }
}
