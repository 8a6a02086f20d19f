/*
 * Describes one payment against an invoice. It covers payment type, purpose, mode and status
 * enums, the receiver and store, bank and branch, instrument or cheque details, and the amounts.
 * CreditCardPaymentType, InstrumentDate, CheckDate and Amount are nullable, so they can be left
 * unset. The other numbers and dates default to 0 or DateTime.MinValue.
 */
using ZalleDor.Components;

using System;

namespace ZalleDor.Models
{
    public class InvoicePaymentMode
    {
        public string HPSerialNo { get; set; }
        public DateTime PaymentDate { get; set; }
        public PaymentTypeEnum PaymentType { get; set; }
        public PaymentForTypeEnum PaymentForType { get; set; }
        public long StoreID { get; set; }
        public long PaymentReceiverID { get; set; }
        public string PaymentReceiver { get; set; }
        public PaymentModeEnum PaymentMode { get; set; }
        public PaymentStatusEnum PaymentStatus { get; set; }
        /// <summary>
        /// Nullable, so a payment that has no credit card type carries null instead of the enum's
        /// first value.
        /// </summary>
        public CreditCardPaymentTypeEnum? CreditCardPaymentType { get; set; }
        public decimal MonthlyInstallment { get; set; }
        public long InvoiceID { get; set; }
        public long PaymentSceduleID { get; set; }
        public long BankID { get; set; }
        public string BankName { get; set; }
        public long BranchID { get; set; }
        public string BranchName { get; set; }
        public string APPRCode { get; set; }
        public string InstrumentNo { get; set; }
        public DateTime? InstrumentDate { get; set; }
        public string CheckNo { get; set; }
        public DateTime? CheckDate { get; set; }
        /// <summary>
        /// Amount is nullable while DiscountAmount, ChargedAmount and TotalPaidAmount are not.
        /// Nothing here derives TotalPaidAmount from the others.
        /// </summary>
        public decimal? Amount { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal ChargedAmount { get; set; }
        public decimal TotalPaidAmount { get; set; }
        public int SeqID { get; set; }
        public string BookSerial { get; set; }
        public string PageSerial { get; set; }
    }
}
