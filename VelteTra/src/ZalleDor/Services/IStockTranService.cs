/*
 * Declares queries for batch stock and batch serials within a store, narrowed by SKU, serial
 * number or StockTypeEnum, and a dealer's LDP value as a long.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace ZalleDor.Services
{
    public interface IStockTranService
    {
        Task<ObservableCollection<SKUBatchStock>> GetSKUBatchStockByStoreId(long StoreId, StockTypeEnum stockType);
        Task<ObservableCollection<SKUBatchStock>> GetSkuBatchStocks(long skuId, long storeId);
        Task<ObservableCollection<SKUBatchStockSerial>> GetSkuBatchStockSerials(long skuId, long storeId);
        /// <summary>
        /// Looks up one serial number within one store, yet returns a collection, which may hold
        /// more than one row.
        /// </summary>
        Task<ObservableCollection<SKUBatchStockSerial>> GetSkuBatchStockSerialBySerialNo(string serialNo, long storeId);
        Task<ObservableCollection<SKUBatchStockSerial>> GetSkuBatchStockSerialsByStoreId(long storeId, StockTypeEnum stockType);
        Task<long> GetLDPByDealerId(long dealerId);
    }
}
