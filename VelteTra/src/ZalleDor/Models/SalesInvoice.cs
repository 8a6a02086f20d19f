/*
 * Holds one sales invoice: customer and delivery details, charges, discounts, payments,
 * hire-purchase figures, image bytes with their file names, line items and payment modes. It can
 * also build a fresh invoice from a sales challan. createInvoiceObject copies the challan header
 * onto a new invoice and zeroes the charge, payment and hire-purchase fields. It then walks each
 * challan item and each of that item's serials to build matching invoice line items and line-item
 * serials. TransactionDate and TransactionNo read and write InvoiceDate and InvoiceNo, so both
 * names reach the same stored value. No totals are calculated anywhere in this class.
 */
using System;
using System.Collections.ObjectModel;
using ZalleDor.Components;

namespace ZalleDor.Models
{
    public class SalesInvoice
    {
        public long? PackageId { get; set; }
        public GenderTypeEnum Gender { get; set; }
        public string ImgNIDFileNameWithExtension { get; set; }
        public string ImgNIDBackFileNameWithExtension { get; set; }
        public string ImgPhotoFileNameWithExtension { get; set; }
        public string ImgAcknowledgementFileNameWithExtension { get; set; }
        public CPEEnum? CPE { get; set; }
        public SalesInvoiceTypeEnum? InvoiceType { get; set; }
        public BoxTypeEnum? BoxType { get; set; }
        public Billing billing { get; set; }
        public TokenRquest token { get; set; }
        /// <summary>
        /// The four image byte arrays sit beside the four matching file-name strings above, and
        /// nothing in this class checks that a name and its bytes agree or that either is set.
        /// </summary>
        public byte[] ImgNID { get; set; }
        public byte[] ImgNIDBack { get; set; }
        public byte[] ImgPhoto { get; set; }
        public byte[] ImgAcknowledgement { get; set; }
        public string RoadNo { get; set; }
        public string HouseNo { get; set; }
        public string LandMark { get; set; }
        public long DistrictID { get; set; }
        public long ThanaID { get; set; }
        public long PKID { get; set; }
        public string ASKSerialNumber { get; set; }
        public long CreatedBy { get; set; }
        /// <summary>
        /// ObservableCollection raises change events when items are added or removed. Replacing the
        /// whole collection through the setter raises no notification, because this class has no
        /// change events of its own.
        /// </summary>
        public ObservableCollection<InvoicePaymentMode> InvoicePaymentModes { get; set; }
        public ObservableCollection<InvoiceLineItem> InvoiceLineItems { get; set; }
        public InvoiceCheckList InvoiceCheckList { get; set; }

        public string InvoiceNo { get; set; }
        public DateTime InvoiceDate { get; set; }
        public SalesTypeEnum SalesChannel { get; set; }
        public long ProgramID { get; set; }
        public bool IsSystemGenerated { get; set; }
        public InvoiceGeneratedFromTypeEnum? InvoiceGeneratedFrom { get; set; }
        public bool IsCorporateInstitute { get; set; }
        public long CorporateInstituteID { get; set; }
        public string CorporateInstituteName { get; set; }
        public long CustomerID { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string CustomerFirstname { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerAddress { get; set; }
        public string SecondCustomerAddress { get; set; }
        public string CustomerAddressNew { get; set; }
        public string EmailAddress { get; set; }
        public string CustomerTelePhoneNo { get; set; }
        public string CustomerMobileNo { get; set; }
        public string NationalID { get; set; }
        public string CustomerTIN { get; set; }
        public string VatRegNo { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string FathersName { get; set; }
        public string MothersName { get; set; }
        public string CompanyName { get; set; }
        public string EmployeeID { get; set; }
        public string CustomerAlternateMobileNo { get; set; }
        public long UnionID { get; set; }
        public CustomerTypeEnum? CustomerType { get; set; }
        public long SalesEmployeeID { get; set; }
        public string SalesEmployeeName { get; set; }
        public string SalesEmployeeDesignation { get; set; }
        public long MarketID { get; set; }
        public long? PromotionID { get; set; }
        public long StoreID { get; set; }
        public long ShowroomID { get; set; }
        public string FromStoreName {get; set; }
        public string StoreName { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public long? DeliveryFromStoreID { get; set; }
        public long? DeliveryFromShowroomID { get; set; }
        public string Destination { get; set; }
        public string VehicleRegNo { get; set; }
        public long? ChallanID { get; set; }
        /// <summary>
        /// Charges, discounts, totals and payments are independent stored values; nothing here
        /// derives NetPayable, DueAmount or TotalDiscount from the others, so whoever fills them
        /// decides whether they agree.
        /// </summary>
        public decimal CardCharge { get; set; }
        public decimal TotalOtherCharge { get; set; }
        public decimal NetTotalCharge { get; set; }
        public decimal SpecialDiscountPercent { get; set; }
        public decimal SpecialDiscountValue { get; set; }
        public decimal LineItemDiscount { get; set; }
        public decimal PromotionalDiscount { get; set; }
        public decimal PaymentTypeDiscount { get; set; }
        public decimal ScratchCardDiscount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalVAT { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal NetPayable { get; set; }
        public decimal NetTotalAmount { get; set; }
        public decimal TotalPayment { get; set; }
        public decimal DueAmount { get; set; }
        public decimal InitialDeposit { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Hire-purchase block: a flag, nullable status and scheme enums where null means no value
        /// was given, then decimal amounts for schedule, interest, settlement, fines, discounts,
        /// rescheduling and extension.
        /// </summary>
        public bool IsHirePurchase { get; set; }
        public HPStatusEnum? HPStatus { get; set; }
        public HPSchemeTypeEnum? HPSchemeType { get; set; }
        public decimal AdvancePayment { get; set; }
        public decimal DownPayment { get; set; }
        public decimal DocumentCharge { get; set; }
        public decimal HPMinPayableAmount { get; set; }
        public decimal HPAmount { get; set; }
        public decimal HPInterestPercent { get; set; }
        public decimal HPInterest { get; set; }
        public decimal HPSettledAmount { get; set; }
        public DateTime? HPSettleDate { get; set; }
        public decimal HPPoint { get; set; }
        public decimal HPFineAmount { get; set; }
        public decimal HPDiscount { get; set; }
        public decimal HPRebateAmt { get; set; }
        public decimal HPEarlySettleDiscount { get; set; }
        public bool IsHPReScheduled { get; set; }
        public DateTime? HPReScheduleDate { get; set; }
        public HPSchemeTypeEnum? HPReSchemeType { get; set; }
        public decimal HPReScheduleAmount { get; set; }
        public decimal HPReScheduleInterest { get; set; }
        public decimal HPExtensionInterest { get; set; }
        public decimal HPExtensionFine { get; set; }
        public decimal HPReScheduleDiscount { get; set; }
        public InvoiceStatusEnum InvoiceStatus { get; set; }
        public long ChangedStoreID { get; set; }
        public long ChangedSalesEmployeeID { get; set; }
        public DateTime? TransferDate { get; set; }
        public string TransferReason { get; set; }
        public string LPRorESNo { get; set; }
        public string MoneyReceiptNo { get; set; }
        public bool HOApproveStatus { get; set; }
        /// <summary>
        /// Nullable, so an invoice with no recorded position carries null instead of zero
        /// coordinates.
        /// </summary>
        public decimal? Longitude { get; set; }
        public decimal? Latitude { get; set; }
        public decimal ProductPrice { get; set; }
        public string CouponCode { get; set; }
        public long CouponPKID { get; set; }
        /// <summary>
        /// The getter and setter go straight through to InvoiceDate, so setting TransactionDate
        /// changes InvoiceDate and the reverse.
        /// </summary>
        public DateTime TransactionDate
        {
            get
            {
                return InvoiceDate;
            }
            set
            {
                InvoiceDate = value;
            }
        }
        /// <summary>
        /// Same pass-through for InvoiceNo; createInvoiceObject never assigns InvoiceNo, so
        /// TransactionNo reads null on a freshly built invoice.
        /// </summary>
        public string TransactionNo
        {
            get
            {
                return InvoiceNo;
            }
            set
            {
                InvoiceNo = value;
            }
        }
        /// <summary>
        /// Builds an unsaved invoice from a challan by copying fields one by one. Nothing is stored
        /// or looked up here, and a null challan throws NullReferenceException at the first read of
        /// it.
        /// </summary>
        public static SalesInvoice createInvoiceObject(SalesChallan challan)
        {
            SalesInvoice invoice = new SalesInvoice();
            // The 0 is copied by value into each line item's and each serial's InvoiceID below, so
            // those hold 0 until something sets them again.
            invoice.PKID = 0;
            invoice.IsSystemGenerated = true;
            invoice.InvoiceGeneratedFrom = InvoiceGeneratedFromTypeEnum.Challan;
            invoice.InvoiceDate = challan.ChallanDate;
            invoice.SalesChannel = challan.SalesChannel;
            invoice.ProgramID = 0;
            invoice.IsCorporateInstitute = false;
            invoice.CustomerID = challan.CustomerID;
            // CustomerName first takes the challan's name. When a BusinessPartner is attached, its
            // Name overwrites that and its Code1 fills CustomerCode. Example: challan name A with
            // partner name B ends as B, while with no partner it stays A and CustomerCode stays
            // null.
            invoice.CustomerName = challan.CustomerName;
            invoice.CustomerAddress = challan.CustomerAddress;
            if (challan.BusinessPartner != null)
            {
                invoice.CustomerCode = challan.BusinessPartner.Code1;                
                invoice.CustomerName = challan.BusinessPartner.Name;
            }
            // The challan's SalesEmployeeID fills both SalesEmployeeID and ChangedSalesEmployeeID.
            // Its FromStoreID fills StoreID, DeliveryFromStoreID and ChangedStoreID, so the
            // changed fields start equal to the originals.
            invoice.SalesEmployeeID = challan.SalesEmployeeID;
            invoice.StoreID = challan.FromStoreID;
            invoice.ShowroomID = 0;
            invoice.DeliveryDate = null;
            invoice.DeliveryFromStoreID = challan.FromStoreID;
            invoice.Destination = challan.DeliveryLocation;
            invoice.VehicleRegNo = challan.TruckNo;
            invoice.ChallanID = challan.PKID;
            // Card, other, scratch-card and payment-type figures start at zero. The promotional,
            // special and line-item discounts and their total are copied as the challan holds
            // them.
            invoice.CardCharge = 0;
            invoice.TotalOtherCharge = 0;
            invoice.PromotionalDiscount = challan.PromotionalDiscount;
            invoice.ScratchCardDiscount = 0;
            invoice.PaymentTypeDiscount = 0;
            invoice.SpecialDiscountPercent = challan.SpecialDiscountPercent;
            invoice.SpecialDiscountValue = challan.SpecialDiscount;
            invoice.LineItemDiscount = challan.LineItemDiscount;
            invoice.TotalDiscount = challan.TotalDiscount;
            // With TotalPayment 0, the whole net payable is due: a challan NetPayable of 5000
            // gives NetPayable 5000, TotalPayment 0 and DueAmount 5000.
            invoice.NetPayable = challan.NetPayable;            
            invoice.TotalPayment = 0;
            invoice.DueAmount = challan.NetPayable;
            invoice.InitialDeposit = 0;
            invoice.Remarks = null;
            // Hire purchase is switched off and its figures are zeroed or nulled.
            // HPMinPayableAmount, HPSettleDate, HPEarlySettleDiscount, IsHPReScheduled and
            // HPReScheduleDiscount are not assigned and keep their type defaults.
            invoice.IsHirePurchase = false;
            invoice.HPStatus = null;
            invoice.HPSchemeType = null;
            invoice.AdvancePayment = 0;
            invoice.DownPayment = 0;
            invoice.DocumentCharge = 0;
            invoice.HPAmount = 0;
            invoice.HPInterestPercent = 0;
            invoice.HPInterest = 0;
            invoice.HPSettledAmount = 0;
            invoice.HPPoint = 0;
            invoice.HPFineAmount = 0;
            invoice.HPDiscount = 0;
            invoice.HPRebateAmt = 0;
            invoice.HPReScheduleDate = null;
            invoice.HPReSchemeType = null;
            invoice.HPReScheduleAmount = 0;
            invoice.HPReScheduleInterest = 0;
            invoice.HPExtensionInterest = 0;
            invoice.HPExtensionFine = 0;
            // The invoice is created already Approved, while HOApproveStatus is a separate flag
            // left false just below, so the two are not kept in step.
            invoice.InvoiceStatus = InvoiceStatusEnum.Approved;
            invoice.ChangedStoreID = challan.FromStoreID;
            invoice.ChangedSalesEmployeeID = challan.SalesEmployeeID;
            invoice.TransferDate = null;
            invoice.TransferReason = null;
            invoice.HOApproveStatus = false;
            // Among the fields this method never assigns are InvoiceNo, TotalAmount, TotalVAT,
            // NetTotalAmount, InvoicePaymentModes and InvoiceCheckList. The reference-typed ones
            // are null on the returned invoice, so code using them needs a null check.
            invoice.CreatedBy = challan.CreatedBy;

            // Each challan item yields exactly one line item, in the same order. An empty Items
            // list gives an empty collection, while a null Items or ChallanSerials throws as soon
            // as its foreach starts.
            invoice.InvoiceLineItems = new ObservableCollection<InvoiceLineItem>();
            foreach (SalesChallanItem challanItem in challan.Items)
            {
                InvoiceLineItem invoiceLineItem = new InvoiceLineItem();
                invoiceLineItem.InvoiceID = invoice.PKID;
                invoiceLineItem.LineItemType = challanItem.LineItemType;

                invoiceLineItem.ParentSKUID = challanItem.ParentSKUID;
                invoiceLineItem.SKUID = challanItem.SKUID;
                invoiceLineItem.SKUCode = challanItem.SKUCode;
                invoiceLineItem.SKUName = challanItem.SKUName;
                invoiceLineItem.ModelNo = null;
                invoiceLineItem.UnitID = challanItem.UnitID;
                invoiceLineItem.UnitName = challanItem.UnitName;
                // Some names differ between the two types: IsCombinationProduct feeds
                // IsCombinationMainProduct, ChallanQty feeds InvoiceQty and Serials feeds
                // ItemsSerialNo. ModelNo alone is set to null instead of copied.
                invoiceLineItem.IsCombinationMainProduct = challanItem.IsCombinationProduct;
                invoiceLineItem.IsIndividualIDRequired = challanItem.IsIndividualIDRequired;
                invoiceLineItem.SKUBatchID = challanItem.SKUBatchID;
                invoiceLineItem.SKUBatchNo = challanItem.SKUBatchNo;
                // Rate, totals, VAT, discounts, commission and net amount are taken as they stand
                // and are not recalculated from RateInBDT and InvoiceQty.
                invoiceLineItem.RateInBDT = challanItem.RateInBDT;
                invoiceLineItem.InvoiceQty = challanItem.ChallanQty;
                invoiceLineItem.TotalAmount = challanItem.TotalAmount;
                invoiceLineItem.VatPercent = challanItem.VatPercent;
                invoiceLineItem.VatAmount = challanItem.VatAmount;
                invoiceLineItem.DiscountPercent = challanItem.DiscountPercent;
                invoiceLineItem.DiscountAmount = challanItem.DiscountAmount;
                invoiceLineItem.PromotionalDiscount = challanItem.PromotionalDiscount;
                invoiceLineItem.TotalDiscount = challanItem.TotalDiscount;
                invoiceLineItem.CommissionAmount = challanItem.CommissionAmount;

                invoiceLineItem.NetAmount = challanItem.NetAmount;
                invoiceLineItem.Specification = challanItem.Specification;
                invoiceLineItem.Remarks = challanItem.Remarks;
                invoiceLineItem.ItemsSerialNo = challanItem.Serials;

                // Serials are rebuilt one to one from the challan item's serials, each keeping its
                // own batch and IsReturned flag.
                invoiceLineItem.InvoiceLineItemSerials = new ObservableCollection<InvoiceLineItemSerial>();
                foreach (SalesChallanItemSerial challanItemSerial in challanItem.ChallanSerials)
                {
                    InvoiceLineItemSerial invoiceLineItemSerial = new InvoiceLineItemSerial();
                    invoiceLineItemSerial.InvoiceID = invoice.PKID;
                    // Takes the new line item's PKID as it stands right after construction, since
                    // nothing in this method assigns that key.
                    invoiceLineItemSerial.InvoiceLineItemID = invoiceLineItem.PKID;
                    invoiceLineItemSerial.SerialID = challanItemSerial.SerialID;
                    invoiceLineItemSerial.SerialNo = challanItemSerial.SerialNo;
                    invoiceLineItemSerial.Quantity = challanItemSerial.Quantity;
                    invoiceLineItemSerial.SKUBatchID = challanItemSerial.SKUBatchID;
                    invoiceLineItemSerial.SKUBatchNo = challanItemSerial.SKUBatchNo;
                    invoiceLineItemSerial.IsReturned = challanItemSerial.IsReturned;
                    invoiceLineItem.InvoiceLineItemSerials.Add(invoiceLineItemSerial);
                }
                invoice.InvoiceLineItems.Add(invoiceLineItem);

            }
            return invoice;
        }
    }
}
