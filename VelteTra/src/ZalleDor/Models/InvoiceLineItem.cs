/*
 * Describes one invoice line: SKU, unit and batch, the line's type and status enums, price,
 * quantity, VAT, discounts, commission and net amount. It also owns a collection of per-unit
 * serial records. Every amount is stored rather than computed, so the code that fills a line must
 * keep quantity, rate, discounts and totals in agreement. The serial collection is the one member
 * created up front.
 */
using ZalleDor.Components;

using System.Collections.ObjectModel;

namespace ZalleDor.Models
{
    public class InvoiceLineItem
    {
        #region Ctor

        /// <summary>
        /// The serial collection starts empty rather than null, so callers can add to
        /// InvoiceLineItemSerials right away. This holds unless a later assignment replaces it with
        /// null.
        /// </summary>
        public InvoiceLineItem()
        {
            _invoiceLineItemSerials = new ObservableCollection<InvoiceLineItemSerial>();
        }

        #endregion

        public long PKID { get; set; }
        public long InvoiceID { get; set; }
        public LineItemTypeEnum LineItemType { get; set; }
        public InvoiceItemStatusEnum InvoiceItemStatus { get; set; }
        public long ParentSKUID { get; set; }
        public long SKUID { get; set; }
        public string SKUCode { get; set; }
        public string SKUName { get; set; }
        public string ModelNo { get; set; }
        public string ProductCategory { get; set; }        
        public long UnitID { get; set; }
        public string UnitName { get; set; }
        public bool IsCombinationMainProduct { get; set; }
        public bool IsBatchRequired { get; set; }
        public bool IsIndividualIDRequired { get; set; }
        public long SKUBatchID { get; set; }
        public string SKUBatchNo { get; set; }
        /// <summary>
        /// RateInBDT, InvoiceQty, TotalAmount, the VAT and discount fields and NetAmount are
        /// independent settable values. No property here derives one from another.
        /// </summary>
        public decimal RateInBDT { get; set; }
        public decimal InvoiceQty { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal VatPercent { get; set; }
        public decimal VatAmount { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal PromotionalDiscount { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal CommissionAmount { get; set; }
        public decimal SpecialDiscount { get; set; }
        public string Specification { get; set; }
        public string Remarks { get; set; }
        public decimal NetAmount { get; set; }        
        public string ItemsSerialNo { get; set; }

        /// <summary>
        /// The backing field behind InvoiceLineItemSerials. The setter replaces the whole
        /// collection, so the new collection, not the old one, is what later reads see.
        /// </summary>
        ObservableCollection<InvoiceLineItemSerial> _invoiceLineItemSerials;
        public ObservableCollection<InvoiceLineItemSerial> InvoiceLineItemSerials
        {
            get => _invoiceLineItemSerials;
            set => _invoiceLineItemSerials = value;
        }
    }
}
