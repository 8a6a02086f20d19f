/*
 * Client for SKU lookups: each method formats a relative path from its arguments and delegates to
 * the inherited Get, using the base path set by the constructor.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace ZalleDor.Services.Concrete
{
    class SkuService : BaseService, ISkuService
    {
        public SkuService()
        {
            _baseUrl = "http://203.0.113.10/partner/api/SKU/";
        }
        public async Task<ObservableCollection<Sku>> GetSKUs()
        {
            return await Get<ObservableCollection<Sku>>(function: "GetSKUs");
        }

        public async Task<ObservableCollection<Sku>> GetSKUsForDealer()
        {
            return await Get<ObservableCollection<Sku>>(function: "GetSKUsForDealer");
        }


        public async Task<long> IsValidSerail(long DistributorID, long SkuID, string SerailNo, StockTypeEnum stockType)
        {
            // stockType formats as its enum member name, and SerailNo is inserted unescaped as its
            // own path segment.
            return await Get<long>(string.Format("IsValidSerail/{0}/{1}/{2}/{3}", DistributorID, SkuID, SerailNo, stockType));
        }

        public async Task<string> GetQRCodeFormatBySKUID(long skuid)
        {
            return await Get<string>(string.Format("GetQRCodeFormatBySKUID/{0}", skuid));
        }

        public async Task<decimal> getStockByUserID(string skutype)
        {
            return await Get<decimal>("getStockByUserID/" + skutype);
        }

        public async Task<Sku> GetSKUByID(long skuId)
        {
            // The endpoint returns a collection; FirstOrDefault yields its first Sku, or null when
            // it is empty.
            return (await Get<ObservableCollection<Sku>>(string.Format("GetSKUByID/{0}", skuId))).FirstOrDefault();
        }
    }
}
