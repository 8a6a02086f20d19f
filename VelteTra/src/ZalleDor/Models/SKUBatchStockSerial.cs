/*
 * Describes one serial-numbered unit: its SKU, batch, store and stock, its entry type, status and
 * return count, and what it was issued to. It also records its latest stock transaction, the from
 * and to stock names, a quantity and an IsSelected flag, all as plain properties with no logic.
 */
using ZalleDor.Components;
using System;

namespace ZalleDor.Models
{
    public class SKUBatchStockSerial
    {
        /*
         * SKU       
         */
        public long PKID { get; set; }

        public string SKUSerialNo { get; set; }

        public long SKUID { get; set; }

        public string SKUCode { get; set; }

        public string SKUName { get; set; }

        public long UnitID { get; set; }

        /*
         * SKU Batch Stock
         */
        public long SKUBatchID { get; set; }

        public string SKUBatchNo { get; set; }

        public long StoreID { get; set; }

        public long StockID { get; set; }

        
        public SerialEntryTypeEnum SerialEntryType { get; set; }

        public SerialStatusEnum SerialStatus { get; set; }

        /// <summary>
        /// Default 0
        // Last return count of current serial
        /// </summary>
        public int ReturnCount { get; set; }

        public SKUCategoryEnum? SKUCategory { get; set; }

        public SKUSerialActionStatusEnum PerformedAction { get; set; }

        /// <summary>
        /// IssueToType and IssuedToID are both nullable, so a serial with no issue target can hold
        /// null in each; the type says what kind of party the ID points at.
        /// </summary>
        public IssueToTypeEnum? IssueToType { get; set; }

        /// <summary>
        /// Can be issue to employee(Sales), Installer, Field Force(handset), Sales Rep(Battery Charger), Field Man(line card), DOA customer
        /// </summary>
        public long? IssuedToID { get; set; }

        public long? IssuePurposeID { get; set; }

        /// <summary>
        /// The originator and last transaction item IDs are non-nullable longs, so an unset one
        /// reads 0, while LastStockTransactionDate and LastStockTranRateInBDT can be null.
        /// </summary>
        public long OriginatorStockTranItemID { get; set; }

        public DateTime? LastStockTransactionDate { get; set; }

        /// <summary>
        /// Last StockTransactionItem for Transaction Information
        /// </summary>
        public long LastStockTranItemID { get; set; }

        public decimal? LastStockTranRateInBDT { get; set; }

        public string LastStockTranRemarks { get; set; }

        public string TransactionType { get; set; }

        /// <summary>
        /// Trandate cannot be null and reads DateTime.MinValue when never assigned, unlike the
        /// nullable LastStockTransactionDate above.
        /// </summary>
        public DateTime Trandate { get; set; }

        public string FromStock { get; set; }

        public string ToStock { get; set; }

        public long MConItemSerialID { get; set; }

        public decimal? Quantity { get; set; }

        public bool IsSelected { get; set; }
    }
}
