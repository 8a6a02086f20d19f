/*
 * Declares SKU lists, lookup by id, serial checks, QR code formats and a stock query.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace ZalleDor.Services
{
    public interface ISkuService
    {
        Task<ObservableCollection<Sku>> GetSKUs();
        /// <summary>
        /// Serial validity comes back as a long, not a bool, checked for a distributor, SKU and
        /// StockTypeEnum.
        /// </summary>
        Task<long> IsValidSerail(long DistributorID, long SkuID, string SerailNo, StockTypeEnum stockType);
        Task<string> GetQRCodeFormatBySKUID(long skuid);

        Task<decimal> getStockByUserID(string skutype);

        Task<ObservableCollection<Sku>> GetSKUsForDealer();
        Task<Sku> GetSKUByID(long skuId);
    }
}
