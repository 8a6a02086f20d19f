/*
 * Client for stock queries by SKU, store, serial number or dealer; each method formats its
 * arguments into path segments and delegates to the inherited Get, using the base path set by the
 * constructor.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    class StockTranService : BaseService, IStockTranService
    {
        public StockTranService()
        {
            _baseUrl = "http://203.0.113.10/partner/api/StockTran/";
        }


        public async Task<ObservableCollection<SKUBatchStock>> GetSKUBatchStockByStoreId(long storeId, StockTypeEnum stockType)
        {
            // stockType formats as its enum member name, so the path ends in that name rather than
            // a number.
            return await Get<ObservableCollection<SKUBatchStock>>(string.Format("GetSKUBatchStockByStoreId/{0}/{1}", storeId, stockType));
        }

        public async Task<ObservableCollection<SKUBatchStock>> GetSkuBatchStocks(long skuId, long storeId)
        {
            // Argument order matters: skuId comes before storeId in the path, while the BySerialNo
            // variant puts the serial first.
            return await Get<ObservableCollection<SKUBatchStock>>(string.Format("GetSKUBatchStocks/{0}/{1}", skuId, storeId));
        }

        public async Task<ObservableCollection<SKUBatchStockSerial>> GetSkuBatchStockSerials(long skuId, long storeId)
        {
            return await Get<ObservableCollection<SKUBatchStockSerial>>(string.Format("GetSkuBatchStockSerials/{0}/{1}", skuId, storeId));
        }

        public async Task<ObservableCollection<SKUBatchStockSerial>> GetSkuBatchStockSerialBySerialNo(string serialNo, long storeId)
        {
            // serialNo is inserted unescaped, so a value containing a slash would add a path
            // segment.
            return await Get<ObservableCollection<SKUBatchStockSerial>>(string.Format("GetSkuBatchStockSerialBySerialNo/{0}/{1}", serialNo, storeId));
        }

        public async Task<ObservableCollection<SKUBatchStockSerial>> GetSkuBatchStockSerialsByStoreId(long storeId, StockTypeEnum stockType)
        {
            return await Get<ObservableCollection<SKUBatchStockSerial>>(string.Format("GetSkuBatchStockSerialsByStoreId/{0}/{1}", storeId, stockType));
        }

        public async Task<long> GetLDPByDealerId(long dealerId)
        {
            return await Get<long>(string.Format("GetLDPByDealerId/{0}", dealerId));
        }
    }
}
