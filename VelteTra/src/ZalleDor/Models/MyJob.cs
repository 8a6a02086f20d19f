/*
 * Defines the records for field jobs, their assignments and updates, notifications, sales challans
 * and consumed products. MyJob and MyJobUpdate carry SQLite-net [PrimaryKey, AutoIncrement] ID
 * columns, so they can be stored as local tables. The [Ignore] attribute keeps in-memory values
 * such as byte arrays, child collections and computed display strings out of the column set. The
 * other classes are plain property bags whose only behaviour is a few read-only formatting
 * properties and constructors that start child collections empty. Because of those constructors,
 * SalesChallan, SalesChallanItem and SalesChallanItemSerial form a three-level tree from the
 * moment they are created.
 */
using ZalleDor.Components;
using SQLite;
using System;
using System.Collections.ObjectModel;

namespace ZalleDor.Models
{
    /// <summary>
    /// A job row in the local SQLite database. Any property with [Ignore] is held only in memory
    /// and is lost when the row is read back, so code that needs such a value after a reload must
    /// fill it from elsewhere.
    /// </summary>
    public class MyJob
    {
        /// <summary>
        /// Initializes a new instance of the MyJob class.
        /// </summary>
        public MyJob()
        {
        }

        /// <summary>
        /// SQLite assigns this local key on insert, so it stays 0 on a new object until the row is
        /// inserted. It is kept apart from PKID, which the database does not generate.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        /// <summary>
        /// Ignored, so after a row is read from the table this is always false whatever it was when
        /// saved.
        /// </summary>
        [Ignore]
        public bool IsNew { get; set; }
        /// <summary>
        /// Stored as an ordinary column with no key attribute, so duplicates are not rejected by
        /// the table.
        /// </summary>
        public long PKID { get; set; }
        [Ignore]
        public string Color { get; set; }

        /// <summary>
        /// Kept as an integer column rather than a bool, and paired with SentDate, which holds
        /// DateTime.MinValue until a value is assigned.
        /// </summary>
        public int IsSent { get; set; }
        public DateTime SentDate { get; set; }

        public long CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        [Ignore]
        public string CreatedDateString { get; set; }

        /// <summary>
        /// Nullable, unlike CreatedBy and CreatedDate, so a job that was never modified keeps null
        /// here instead of 0 or DateTime.MinValue.
        /// </summary>
        public long? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string JobCode { get; set; }
        public long JobTypeID { get; set; }
        public DateTime IssueDate { get; set; }

        [Ignore]
        public string Subject { get; set; }

        [Ignore]
        public string Description { get; set; }
        public string Remarks { get; set; }
        public DateTime EntryDateTime { get; set; }
        [Ignore]
        public EnumJobPriority Priority { get; set; }
        public EnumJobStatus Status { get; set; }
        [Ignore]
        public string ColorCode { get; set; }
        public long? CustomerID { get; set; }  
        [Ignore]
        public long? ConsignmentID { get; set; }
        [Ignore]
        public long? BranchID { get; set; }
        [Ignore]
        public long? PrincipalID { get; set; }
        [Ignore]
        public long? BagID { get; set; }

        public long? ReferenceJobID { get; set; }
        [Ignore]
        public long?  ClientFeedbackCount { get; set; }
        [Ignore]
        public DateTime? PickupTime { get; set; }

        public string CustomerName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CustomerPhone { get; set; }
        [Ignore]
        public short? DocumentType { get; set; }
        [Ignore]
        public EnumCustomerType? CustomerType { get; set; }
        [Ignore]
        public long? CountryID { get; set; }
        [Ignore]
        public double? Weight { get; set; }
        [Ignore]
        public string ContactPerson { get; set; }
        [Ignore]
        public string ContactPersonPhone { get; set; }
        [Ignore]
        public long? ConsignmentItemID { get; set; }
        [Ignore]
        public string ConsignmentItemNo { get; set; }
        [Ignore]
        public string SenderAddress { get; set; }
        [Ignore]
        public string DeliverAddress { get; set; }
        [Ignore]
        public double ClaimAmount { get; set; }
        [Ignore]
        public bool? isPackingRequired { get; set; }
        [Ignore]
        public bool? isSpecialHandlingRequired { get; set; }
        [Ignore]
        public bool? isExportCnFRequired { get; set; }
        [Ignore]
        public long? AssignedFFID { get; set; }
        public DateTime? AssignedDate { get; set; }
        [Ignore]
        public string AssignedDateString { get; set; }
        [Ignore]
        public EnumJobAssignmentStatus AssignmentStatus { get; set; }
        /// <summary>
        /// Computed from AssignmentStatus by Enum.ToString, so it shows the member name, or the
        /// plain number if the value matches no defined member. Being read-only and ignored, it is
        /// never stored.
        /// </summary>
        [Ignore]
        public string AssignmentStatusString { get { return AssignmentStatus.ToString(); } }
        [Ignore]
        public DateTime? AssignmentStatusTime { get; set; }
        [Ignore]
        public OperationTypeEnum JobFor { get; set; }
        [Ignore]
        public string JobTeritories { get; set; }
        [Ignore]
        public string CancelReason { get; set; }

        /// <summary>
        /// The navigation objects below are ignored by SQLite and never created by the empty
        /// constructor, so they are null on a new or reloaded job until assigned.
        /// </summary>
        [Ignore]
        public JobAssignment JobAssignment { get; set; }
        [Ignore]
        public ObservableCollection<MyJobUpdate> JobUpdates { get; set; }
        [Ignore]
        public ObservableCollection<UploadedFile> UploadFiles { get; set; }

        public long? DistributorID { get; set; }		
        public string CustomerNID { get; set; }		
        public string CustomerCode { get; set; }		
        public DateTime? CustomerDOB { get; set; }
        public GenderTypeEnum? Gender { get; set; }				
        public string Landmark { get; set; }			
        public string HouseNo { get; set; }			
        public string RoadNo { get; set; }				
        public CPEEnum? Cpe { get; set; }				
        public long? servicePackageID { get; set; }	
        public long? DealerID { get; set; }			
        public string SubscriberId { get; set; }		
        public string STBnumber { get; set; }			
        /// <summary>
        /// Each image here exists in two forms: an ignored byte array held only in memory, and a
        /// stored string with a matching file-name column further down. Only the string and
        /// file-name columns survive a save and reload.
        /// </summary>
        [Ignore]
        public Byte[] SatMeterFileByBytes { get; set; }

        [Ignore]
        public Byte[] TVFileByBytes { get; set; }

        [Ignore]
        public Byte[] SignatureFileByBytes { get; set; }

        [Ignore]
        public Byte[] DishPictureFileBytes { get; set; }

        [Ignore]
        public Byte[] LevelMeterFileByBytes { get; set; }

        [Ignore]
        public Byte[] SkewFileByBytes { get; set; }

        [Ignore]
        public Byte[] ElevationFileByBytes { get; set; }

        [Ignore]
        public Byte[] NIDBackFileByBytes { get; set; }

        /// <summary>
        /// These string forms are the persisted counterparts of the ignored byte arrays above.
        /// Nothing in this class converts between the two, so both must be set by the caller.
        /// </summary>
        public string SatMeterFileByString { get; set; }
        public string TVFileByString { get; set; }
        public string SignatureFileByString { get; set; }
        public string DishPictureFileString { get; set; }
        public string LevelMeterFileByString { get; set; }
        public string SkewFileByString { get; set; }
        public string ElevationFileByString { get; set; }
        public string NIDBackFileByString { get; set; }

        public string DishPictureFileNameWithExtention { get; set; }
        public string SatMeterFileNameWithExtension { get; set; }
        public string TVFileNameWithExtension { get; set; }
        public string SignatureFileNameWithExtension { get; set; }
        public string LevelFileNameWithExtension { get; set; }
        public string SkewFileNameWithExtension { get; set; }
        public string ElevationFileNameWithExtension { get; set; }
        public string NIDBackFileNameWithExtension { get; set; }

        public CustomerReferenceTypeEnum CustomerReferenceType { get; set; }
        public string IssueNo { get; set; }			
        public string IssueType { get; set; }
        [Ignore]
        public string Assignee { get; set; }
        public string ReasonCategory { get; set; }
        public string ResponseCategory { get; set; }
        public string TempResolutionCategory { get; set; }
        public string FinalResolutionCategory { get; set; }
        [Ignore]
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        /// <summary>
        /// Returns null when StartDateTime is null or DateTime.MinValue, otherwise its default
        /// culture-dependent ToString text. Unlike EndTime below, it carries [Ignore].
        /// </summary>
        [Ignore]
        public string StartTime { get { return this.StartDateTime != null && this.StartDateTime != DateTime.MinValue ? this.StartDateTime.ToString() : null; } }
        public string EndTime { get { return this.EndDateTime != null && this.EndDateTime != DateTime.MinValue ? this.EndDateTime.ToString() : null; } }
        /// <summary>
        /// Only JobTypeID 1 gives "New Installation"; every other value, including 0 and unknown
        /// IDs, gives "Service Request". For example, 2 yields "Service Request".
        /// </summary>
        [Ignore]
        public string JobTypeName { get { return JobTypeID != 1 ? "Service Request" : "New Installation"; } }
        public DateTime? AssignedTime { get; set; }
        /// <summary>
        /// Formats with the custom pattern "MM/dd/yyyy", where "/" becomes the current culture's
        /// date separator, so 5 March 2024 shows as 03/05/2024 under a culture that uses slashes.
        /// It returns null when AssignedTime has no value or holds DateTime.MinValue.
        /// </summary>
        public string AssignedTimeCheck { get { return this.AssignedTime.HasValue && this.AssignedTime.Value != DateTime.MinValue ? this.AssignedTime.Value.ToString("MM/dd/yyyy") : null; } }
        /// <summary>
        /// Needs both StartDateTime and EndDateTime set and neither equal to DateTime.MinValue,
        /// otherwise it returns null. The start part uses the default DateTime text, while the end
        /// part shows only the 12-hour time with an AM/PM marker, e.g. "...-05:30:00 PM".
        /// </summary>
        [Ignore]
        public string ScheduleTime { get { return this.StartDateTime != null && StartDateTime != DateTime.MinValue && EndDateTime != null && EndDateTime != DateTime.MinValue ? this.StartDateTime + "-" + this.EndDateTime.Value.ToString("hh:mm:ss tt") : null; } }
        [Ignore]
        public string ScheduleTimeString {get;set;}
        public bool IsInstallerBehaviour { get; set; }
        public bool IsSTBRemoteControl { get; set; }
        public bool IsFineProduct { get; set; }
        public bool IsPictureQuality { get; set; }
        /// <summary>
        /// Two properties differ only in letter case: QRCode is ignored by SQLite, while QrCode
        /// below is a stored column. They are independent and do not copy each other.
        /// </summary>
        [Ignore]
        public string QRCode { get; set; }
        public string QrCode { get; set; }
        public long? ThanaID { get; set; }
        public string ThanaName { get; set; }
        public long? DistrictId { get; set; }
        public ClassificationEnum Classification { get; set; }
        public JobReference ReferenceType { get; set; }
        public long? ReferenceID { get;set;}
        public string TicketNumber { get; set; }
        public bool? IsWarrentyAvailable { get; set; }
        public string SubscriptionNumber { get; set; }
        public string STBType { get; set; }
    }

    /// <summary>
    /// Assignment of a job to a field force member. It has no primary key attribute of its own, but
    /// its [Ignore] marks leave ScheduleDate and the two name/code strings out of any table built
    /// from it.
    /// </summary>
    public class JobAssignment
    {
        public long JobID { get; set; }
        public long AssignedFromFFID { get; set; }
        public long AssignedFFID { get; set; }
        public DateTime AssignedTime { get; set; }
        /// <summary>
        /// Maps the default DateTime.MinValue, which AssignedTime holds when never set, to null,
        /// and returns any other time unchanged.
        /// </summary>
        [Ignore]
        public DateTime? AssignedTimeMinValue { get {  return this.AssignedTime != DateTime.MinValue ? this.AssignedTime : (DateTime?)null; } } 
        public EnumJobAssignmentStatus Status { get; set; }
        public DateTime StatusTime { get; set; }
        public string Remarks { get; set; }
        public long CustomerRemarksID { get; set; }
        [Ignore]
        public DateTime ScheduleDate { get; set; }
        /// <summary>
        /// FromSlot and ToSlot are plain integers with no range check here.
        /// </summary>
        public int FromSlot { get; set; }
        public int ToSlot { get; set; }
        [Ignore]
        public string AssignedFFName { get; set; }
        [Ignore]
        public string AssignedFFCode { get; set; }
        public int IsSent { get; set; }
        public DateTime SentDate { get; set; }
    }
    /// <summary>
    /// Flat pairing of a job with an employee's ID, login and name; it has no SQLite attributes.
    /// </summary>
    public class JobAssignmentDTO
    {
        public long JobID { get; set; }
        public long EmployeeID { get; set; }
        public string LoginID { get; set; }
        public string Name { get; set; }
    }
    /// <summary>
    /// Pairs a job ID with a scanned code string.
    /// </summary>
    public class QRCodeScanInfo
    {
        public long JobID { get; set; }
        public string QRCode { get; set; }
    }
    /// <summary>
    /// Read-only style summary row joining job, subscriber and installer details; JobTypeID here is
    /// an enum, unlike the long JobTypeID on MyJob.
    /// </summary>
    public class InstalltionMonitoring
    {
        public long JobID { get; set; }
        public string JobNo { get; set; }
        public DateTime SalesDate { get; set; }
        public string subscriberID { get; set; }
        public string Stbnumber { get; set; }
        public string CustomerName { get; set; }
        public string InstallerName { get; set; }
        public string MobileNo { get; set; }
        public JobTypeEnum JobTypeID { get; set; }
    }

    /// <summary>
    /// A timestamped remark on a job, stored as its own SQLite table with an auto-increment local
    /// ID. JobID is the link to the job, but no foreign-key attribute enforces it.
    /// </summary>
    public class MyJobUpdate
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public long PKID { get; set; }
        public long UpdateByFFID { get; set; }
        public long JobID { get; set; }
        public DateTime UpdateTime { get; set; }
        public string Remarks { get; set; }
        public string Name { get; set; }
        public long RemarksID { get; set; }

        /// <summary>
        /// Coordinates are held as decimal rather than double, so values written here keep their
        /// exact decimal digits.
        /// </summary>
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
        public string Location { get; set; }
        public long? CategoryID { get; set; }

        /// <summary>
        /// Declared as long, not bool, so any non-zero number is possible; nothing in this class
        /// limits it to 0 or 1.
        /// </summary>
        public long IsJobChanged { get; set; }
        public int IsSent { get; set; }
        public DateTime SentDate { get; set; }
    }
    /// <summary>
    /// A notification as shown in a list; isRead and ListColor are display state alongside the
    /// notification's own fields.
    /// </summary>
    public class PushNotification
    {
        public long NotificationId { get; set; }
        public string Code { get; set; }
        public string ShortDescription { get; set; }
        public string NotificationDes { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string Name { get; set; }
        public bool isRead { get; set; }
        /// <summary>
        /// Uses System.Drawing.Color, whose default value is Color.Empty rather than a visible
        /// colour.
        /// </summary>
        public System.Drawing.Color ListColor{ get; set; }

    }
    /// <summary>
    /// Optional date range; either bound may be null, and nothing here checks that FromDate is
    /// before ToDate.
    /// </summary>
    public class NotificationSearchOption
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
    /// <summary>
    /// A sales challan with its money totals and line items. The totals are plain stored values;
    /// nothing here recomputes them from Items, so they must be kept consistent by whoever fills
    /// the object.
    /// </summary>
    public class SalesChallan
    {
        /// <summary>
        /// Initializes a new instance of the SalesChallan class.
        /// </summary>
        public SalesChallan()
        {
            // Starting with an empty collection lets callers add items straight away without a
            // null check, and observers can bind to it before any item exists.
            this.Items = new ObservableCollection<SalesChallanItem>();
        }

        public long PKID { get; set; }
        public bool IsNew { get; set; }
        public long CreatedBy { get; set; } 
        public string ChallanNo { get; set; }
        public DateTime ChallanDate { get; set; }
        public string InvoiceNo { get; set; }
        public string TruckNo { get; set; }
        public string DriverName { get; set; }
        public string DeliveryLocation { get; set; }
        public string GatePassNo { get; set; }
        public long FromStoreID { get; set; }
        public long? ToStoreID { get; set; }
        public string StoreName { get; set; }
        public long ReferenceID { get; set; }
        public ChallanTypeEnum ChallanType { get; set; }
        public SalesTypeEnum SalesChannel { get; set; }
        public SalesChallanStatusEnum ChallanStatus { get; set; }
        public long SalesEmployeeID { get; set; }
        public string SalesEmployeeName { get; set; }
        public long StockTranID { get; set; }
        public string DeliveryOrderNo { get; set; }
        public string WorkOrderNo { get; set; }
        public BusinessPartner BusinessPartner { get; set; }
        public long CustomerID { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress { get; set; }
        public string CreatedByName { get; set; }
        public decimal SpecialDiscountPercent { get; set; }
        public decimal SpecialDiscount { get; set; }
        public decimal LineItemDiscount { get; set; }
        public decimal PromotionalDiscount { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal CommissionAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalVat { get; set; }
        public decimal TotalAmountWODiscount { get; set; }
        public decimal AdditionalExpenseAmt { get; set; }
        public decimal NetPayable { get; set; }
        public decimal ReceiveAmount { get; set; }
        public DealerTypeEnum DealerType { get; set; }
        public BPCategoryEnum BPCategory { get; set; }

        public long? JobID { get; set; }
        public ObservableCollection<SalesChallanItem> Items { get; set; }

        /// <summary>
        /// TransactionDate and TransactionNo are aliases with no storage of their own: reading or
        /// writing either one reads or writes ChallanDate or ChallanNo.
        /// </summary>
        public DateTime TransactionDate { get { return ChallanDate; } set { ChallanDate = value; } }
        public string TransactionNo { get { return ChallanNo; } set { ChallanNo = value; } }

        public long FromStockID { get; set; }
        public long ToStockID { get; set; }

        public long HistoryID { get; set; }
        public string ExecutedBy { get; set; }
        public string CheckedBy { get; set; }
        public string ApprovedBy { get; set; }

    }
    /// <summary>
    /// Quantity of one SKU consumed on a job; ConsumedQty is decimal, so fractional amounts are
    /// allowed.
    /// </summary>
    public class ConsumeProduct
    {
        /// <summary>
        /// Initializes a new instance of the ConsumeProduct class.
        /// </summary>
        public ConsumeProduct()
        {
        }

        public long JobID { get; set; }
        public string SKUName { get; set; }
        public string SKUCode { get; set; }
        public long SKUID { get; set; }
        public decimal ConsumedQty { get; set; }
    }
    /// <summary>
    /// One line of a challan. Quantity, VAT and discount amounts are independent settable values;
    /// none is derived from another inside this class.
    /// </summary>
    public class SalesChallanItem
    {
        /// <summary>
        /// Initializes a new instance of the SalesChallanItem class.
        /// </summary>
        public SalesChallanItem()
        {
            // As with SalesChallan.Items, the serial list starts empty so serials can be added
            // without a null check.
            this.ChallanSerials = new ObservableCollection<SalesChallanItemSerial>();
        }

        public long ChallanID { get; set; }
        public long ReferenceID { get; set; }
        public LineItemTypeEnum LineItemType { get; set; }

        public long ParentSKUID { get; set; }
        public long SKUID { get; set; }
        public string SKUCode { get; set; }
        public string SKUName { get; set; }

        public long UnitID { get; set; }
        public string UnitName { get; set; }
        public bool IsCombinationProduct { get; set; }

        public bool IsSKUBatchEnabled { get; set; }
        public bool IsIndividualIDRequired { get; set; }
        public long SKUBatchID { get; set; }
        public string SKUBatchNo { get; set; }
        public string SerialNo { get; set; }

        /// <summary>
        /// WorkOrderQty, ChallanQty and RemainingQty are set independently; nothing here checks
        /// that RemainingQty equals WorkOrderQty minus ChallanQty.
        /// </summary>
        public decimal RateInBDT { get; set; }
        public decimal WorkOrderQty { get; set; }
        public decimal ChallanQty { get; set; }
        public decimal RemainingQty { get; set; }

        public decimal TotalAmount { get; set; }

        //Vat Section

        public decimal VatPercent { get; set; }
        public decimal VatAmount { get; set; }
        public decimal VatRate { get; set; }

        //Discount Section
        public decimal DiscountPercent { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal PromotionalDiscount { get; set; }
        public decimal SpecialDiscount { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal DiscountRate { get; set; }
        public decimal CommissionAmount { get; set; }
        public decimal NetAmount {
            get;set;
        }

        public string Specification { get; set; }
        public string Remarks { get; set; }

        public string Serials { get; set; }

        public string AdditionalItems { get; set; }

        /// <summary>
        /// Nullable, unlike NetAmount, so a line with no value set can be told apart from one whose
        /// amount is zero.
        /// </summary>
        public decimal? WONetAmount { get; set; }

        public ObservableCollection<SalesChallanItemSerial> ChallanSerials { get; set; }

        public long ItemHistoryID { get; set; }

    }
    /// <summary>
    /// One serial or batch entry under a challan item. SerialID is nullable, so an entry may carry
    /// only SerialNo text or a batch with a Quantity and no serial record.
    /// </summary>
    public class SalesChallanItemSerial
    {

        public long ChallanID { get; set; }
        public long ChallanItemID { get; set; }
        public long? SerialID { get; set; }
        public string SerialNo { get; set; }
        public long SKUBatchID { get; set; }
        public string SKUBatchNo { get; set; }
        public decimal Quantity { get; set; }

        public bool IsReturned { get; set; }
    }
}
