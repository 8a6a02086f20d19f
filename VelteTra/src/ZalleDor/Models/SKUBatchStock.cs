/*
 * Holds one batch's stock at a location: its quantity, its cost figures and its stock type. It
 * also carries SKU, unit and storing-location names for display, and it has properties only.
 */
using ZalleDor.Components;

namespace ZalleDor.Models
{
    public class SKUBatchStock
    {
        public long PKID { get; set; }

        public long SKUBatchID { get; set; }

        public string SKUBatchNo { get; set; }

        /// <summary>
        /// AverageCost, AllBatchQuantity and BatchCost are stored side by side, and nothing in this
        /// class computes one from the others.
        /// </summary>
        public decimal AverageCost { get; set; }

        public decimal AllBatchQuantity { get; set; }

        public decimal BatchCost { get; set; }

        public long LocationID { get; set; }

        public decimal Quantity { get; set; }

        public StockTypeEnum StockType { get; set; }

        /// <summary>
        /// Valid for For Show Datagridview Only. Not using for DB
        /// </summary>
        public long StockID { get; set; }       

        public long SKUID { get; set; }

        public string SKUCode { get; set; }

        public string SKUName { get; set; }

        public long UnitID { get; set; }

        public string UnitName { get; set; }

        public string StoringLocation { get; set; }
    }
}
