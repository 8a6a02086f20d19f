/*
 * Declares one asynchronous lookup that returns Thana records as an observable collection,
 * filtered by district.
 */
using ZalleDor.Models;
using ZalleDor.Services;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface IThanaService
    {
        /// <summary>
        /// The district ID is nullable, so implementers must decide what null means.
        /// </summary>
        Task<ObservableCollection<Thana>> GetThanaByDistrict(long? districtID);
    }
}
