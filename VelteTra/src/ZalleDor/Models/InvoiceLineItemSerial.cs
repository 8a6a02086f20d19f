/*
 * Records one serial or batch entry under an invoice line, linked by InvoiceID and
 * InvoiceLineItemID. SerialID is nullable while SKUBatchID defaults to 0, and Quantity is a
 * decimal.
 */
namespace ZalleDor.Models
{
    public class InvoiceLineItemSerial
    {
        #region Ctor

        public InvoiceLineItemSerial()
        {
        }

        #endregion

        public long PKID { get; set; }
        public long InvoiceID { get; set; }
        public long InvoiceLineItemID { get; set; }
        public long? SerialID { get; set; }
        public string SerialNo { get; set; }
        public decimal Quantity { get; set; }
        public long SKUBatchID { get; set; }
        public string SKUBatchNo { get; set; }
        public bool IsReturned { get; set; }
    }
}
