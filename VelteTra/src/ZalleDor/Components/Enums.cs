/*
 * Defines the coded values that models and services pass around: statuses, types, categories,
 * modes and icons. Every enum but IconEnum sets its numbers explicitly, so a number cast to one of
 * these enums maps to the same member as long as the numbers stay unchanged. PaymentMethodEnum and
 * SalesInvoiceTypeEnum are int-based, and all the others use short. Many enums start at 1 with no
 * zero member, so their default value, 0, has no name and Enum.IsDefined returns false for it.
 */
using System.Runtime.CompilerServices;

namespace ZalleDor.Components
{
    public enum StatusEnum : short
    {
        Active = 1,
        Inactive = 2
    }

    public enum USBBranchTypeEnum : short
    {
        None = 0,
        Branch = 1,
        Hub = 2
    }

    public enum SectorTypeEnum : short
    {
        Import = 1,
        Export = 2
    }

    public enum SerialEntryTypeEnum : short
    {
        None = 0,
        FixedAsset = 1,
        LoanRegister = 2
    }

    public enum SerialStatusEnum : short
    {
        /// <summary>
        /// Any is -1, below the 0 to 12 span of the other members, so it cannot clash with any of
        /// them or with members added after Receive = 12.
        /// </summary>
        Any = -1,
        /// <summary>
        /// Ready is 0, so a SerialStatusEnum left at its default reads as Ready rather than as
        /// unset.
        /// </summary>
        Ready = 0,
        Sold = 1,
        Repair = 2,
        Damage = 3,
        Scratch = 4,
        InOperation = 5,
        Issued = 6,
        Transfer = 7,
        Decreased = 8,
        Consumed = 9,
        ReturnToSupplier = 10,
        WaitingForApproval = 11,
        Receive = 12
    }

    public enum TranApprovalStatusEnum : short
    {
        InOperation = 1,
        Suspend = 2,
        Finished = 3
    }

    public enum TranApprovalActionStatusEnum : short
    {
        /// <summary>
        /// WaitingForAction is 0, so a new or unset value already reads as waiting.
        /// </summary>
        WaitingForAction = 0,
        ActedByOwn = 1,
        ActedByOther = 2
    }

    public enum ScanOrCodeTypeEnum : short
    {
        None = 0,
        Logical = 1,
        Physical = 2
    }

    public enum SKUSerialActionStatusEnum : short
    {
        None = 0,
        Finished = 1,
        Skip = 2
    }


    public enum SalesChallanStatusEnum : short
    {
        None = 0,
        Submitted = 1,
        Approved = 2,
        Returned = 3,
        Rejected = 4,
        Cancelled = 5,
        PartiallyReturned = 6,
        FullyReturned = 7
    }

    /// <summary>
    /// The numbers do not run in one sequence (FullyExecuted is 2, Submitted 3 and
    /// PartiallyExecuted 8), so test members by equality rather than by a range such as status
    /// &gt;= Submitted.
    /// </summary>
    public enum POStatusEnum : short
    {
        None = 0,
        Draft = 1,
        FullyExecuted = 2,
        Submitted = 3,
        Approved = 4,
        Return = 5,
        Reject = 6,
        Cancel = 7,
        PartiallyExecuted = 8,
        Freeze = 9
    }

    public enum LineItemTypeEnum : short
    {
        Regular = 1,
        Combination = 2,
        Gift = 3,
        Promotion = 4,
        AdditionalItem = 5,
        AdditionalDOItem = 6,
        FreeItem = 7
    }

    public enum TransportTouchPointTypeEnum : short
    {
        None = 0,
        Branch = 1,
        Sector = 2,
        Zone = 3
    }

    /// <summary>
    /// SlotOne is 1, so slot number n casts straight to its member: 3 gives SlotThree, and 0 or 8
    /// gives an unnamed value.
    /// </summary>
    public enum SlotTypeEnum : short
    {
        SlotOne = 1,
        SlotTwo = 2,
        SlotThree = 3,
        SlotFour = 4,
        SlotFive = 5,
        SlotSix = 6,
        SlotSeven = 7
    }

    public enum SKUCategoryEnum : short
    {
        None = 0,
        STB = 1,
        LNB = 2,
        Connector = 3,
        Cable = 4,
        PSU = 5,
        RCU = 6,
        Dish = 7,
       Dish_Accessories = 8,
       /// <summary>
       /// STB is 1 here and in SalesInvoiceTypeEnum, but ASK is 9 here and 2 there, so casting ASK
       /// across by number gives 9, which is not a SalesInvoiceTypeEnum member; map these by name.
       /// </summary>
       ASK = 9
        
    }

    public enum SalesTypeEnum : short
    {
        None = 0,
        Retail = 1,
        Dealer = 2,
        CorporateOrPrivate = 3,
        /// <summary>
        /// No member has the value 4, so a 4 cast to SalesTypeEnum is unnamed and its ToString
        /// gives "4".
        /// </summary>
        Project = 5,
        Distributor = 6,
        CreditSale = 7,
        Strategic = 8,
        ServiceStore = 9,
        CorporateEmployee = 10,
        ServiceSale = 11
    }

    public enum OperationTypeEnum : short
    {
        None = 0,
        Domestic = 1,
        Foreign = 2,
        Both = 3
    }

    public enum WeightForEnum : short
    {
        None = 0,
        BU = 1,
        SecondUnit = 2,
        Others = 3
    }

    public enum PaymentTypeEnum : short
    {
        None = 0,
        LC_Supplier = 1,
        Bill = 2,
        LC_Customs_VAT = 3,
        LC_CnF_Commission = 4,
        LC_Commission = 5,
        LC_PSI = 6,
        LC_Insurance = 7,
        HirePurchase = 8,
        HPEarlySettlement = 9,
        FinancialRequisition = 10,
        ReceiverPay = 11,
        SenderPay = 12
    }

    public enum StockTypeEnum : short
    {
        Sound = 1,
        Damage = 2,
        Quarantine = 3,
        Floor = 4,
        WIP = 5,
        Pipeline = 6,
        Defect = 7,
        Reject = 8,
        Wastage = 9,
        StageWIP = 10,
        Transit = 11,
        Sample = 12,
        Delivery = 13
    }

    public enum PaymentForTypeEnum : short
    {
        None = 0,
        Invoice = 1
    }

    public enum PaymentModeEnum : short
    {
        None = 0,
        Cash = 1,
        BKash = 2,
        CreditCard = 3,
        DebitCard = 4,
        Cheque = 5,
        DD = 6,
        TT = 7,
        MT = 8,
        EasyBuy = 9,
        MobileBanking = 10
    }


    public enum UploaderModuleEnum : short
    {
        None = 0,
        BillOrAdvanceReceive = 1,
        BillOrAdvanceProcess = 2,
        BillPaymentApproval = 3,
        Payment = 4,
        Tender = 5,
        LC = 6,
        Project = 7,
        ProjectActivity = 8,
        SKU = 9,
        BOM = 10,
        PO = 11,
        SPO = 12,
        ISTR = 13,
        WO = 14,
        Sales_Invoice = 15,
        BOQHierarchy = 16,
        HirePurchase = 17,
        PurchaseRequisition = 18,
        FinancialRequisition = 19,
        OpeningBalance = 20,
        SalesWorkOrder = 21,
        SalesDeliveryOrder = 22,
        ProjectBudget = 23,
        ProjectDeliveryOrder = 24,
        DAF = 23,
        Job = 24,
        Deposit = 25,
        WorkOrderBillReceive = 26,
        BalanceAdjustment = 27,
        WorkOrderBillSubmit = 28,
        MobileFileUploadsForJob = 29,
        ServiceRequisition = 30,
        DSR = 31,
        Dealer = 32
    }

    public enum PaymentStatusEnum : short
    {
        None = 0,
        Processed = 1,
        Paid = 2,
        Received = 3
    }

    /// <summary>
    /// Cash is 1 in both, but DebitCard is 2 here and 4 in PaymentModeEnum, so the two enums cannot
    /// be converted by casting.
    /// </summary>
    public enum PaymentMethodEnum
    {
        Cash = 1,
        DebitCard = 2,
        OnlinePayment = 3
    }

    public enum SalesWOStatusEnum : short
    {
        /// <summary>
        /// All takes the zero slot that other status enums give to None, so a default value reads
        /// as All.
        /// </summary>
        All = 0,
        Submit = 1,
        Approved = 2,
        PartiallyCompleted = 3,
        Completed = 4,
        Cancelled = 5,
        Rejected = 6,
        Returned = 7,
        Amended = 8
    }

    public enum SalesInvoiceTypeEnum
    {
        /// <summary>
        /// General is 0, so an unset value reads as General.
        /// </summary>
        General = 0,
        STB = 1,
        ASK = 2
    }

    /// <summary>
    /// Yes is 1 and No is 2, so the default 0 answers neither, and a test for == Yes treats it the
    /// same as No.
    /// </summary>
    public enum EnumShowDialog : short
    {
        Yes = 1,
        No = 2
    }

    /// <summary>
    /// FontAwesome 5 icons; ToIcon gives each one's glyph for the FontAwesome styles of App.xaml.
    /// </summary>
    public enum IconEnum : short
    {
        /// <summary>
        /// With no explicit numbers, members take 0 to 7 in declaration order (Cubes 0, Truck 6,
        /// UserCircle 7), so inserting a member shifts every later value.
        /// </summary>
        Cubes,
        Customer,
        Inbox,
        List,
        Notification,
        Stock,
        Truck,
        UserCircle
    }

    public enum CommissionAndIncentiveTypeEnum : short
    {
        Commission = 1,
        Incentive = 2,
        LDPCommission = 3
    }

    public enum DealerTargetTypeEnum : short
    {
        Secondary = 1,
        Tertiary = 2,
        LDP = 3
    }

    /// <summary>
    /// The sale form's gender picker lists these names.
    /// </summary>
    public enum GenderTypeEnum : short
    {
        Male = 1,
        Female = 2
    }

    /// <summary>
    /// The sale form's CPE picker lists these names, and the dealer's balance is kept per name.
    /// </summary>
    public enum CPEEnum : short
    {
        HD = 1,
        SD = 2
    }

    public enum InvoiceStatusEnum : short
    {
        None = 0,
        Approved = 1
    }

    public enum InvoiceGeneratedFromTypeEnum : short
    {
        None = 0,
        Challan = 1
    }

    public enum AvailabilityEnum : short
    {
        None = 0,
        Local = 1
    }

    /// <summary>
    /// This enum and those from DealerTypeEnum on declare only None = 0, so every nonzero value
    /// cast to them is unnamed and prints as its number.
    /// </summary>
    public enum ConversionBetweenEnum : short
    {
        None = 0
    }

    public enum ItemTypeEnum : short
    {
        None = 0,
        NonInventory = 1
    }

    public enum DealerTypeEnum : short { None = 0 }

    public enum InvoiceItemStatusEnum : short { None = 0 }

    public enum CreditCardPaymentTypeEnum : short { None = 0 }

    public enum EnumJobAssignmentStatus : short { None = 0 }

    public enum CustomerReferenceTypeEnum : short { None = 0 }

    public enum ClassificationEnum : short { None = 0 }

    public enum JobTypeEnum : short { None = 0 }

    public enum ChallanTypeEnum : short { None = 0 }

    public enum BPCategoryEnum : short { None = 0 }

    public enum EnumJobPriority : short { None = 0 }

    public enum EnumJobStatus : short { None = 0 }

    public enum EnumCustomerType : short { None = 0 }

    public enum IssueToTypeEnum : short { None = 0 }

    public enum HPStatusEnum : short { None = 0 }

    public enum HPSchemeTypeEnum : short { None = 0 }

    public enum BoxTypeEnum : short { None = 0 }

    public enum CustomerTypeEnum : short { None = 0 }

    public enum EnumConsignmentItemStatus : short { None = 0 }
}
