/*
 * Holds one business partner's profile, credit, balance, address, contact, bank and route data as
 * settable properties, with no logic. Non-nullable numbers and dates default to 0 or
 * DateTime.MinValue when unset. The nullable ones use null for unset.
 */
using ZalleDor.Components;

using System;

namespace ZalleDor.Models
{
    public class BusinessPartner
    {
        public DateTime EnlistmentDate { get; set; }
        public decimal CreditLimit { get; set; }
        public bool IsLocal { get; set; }
        public long AITCategoryID { get; set; }
        public string TIN { get; set; }
        public string VRegNo { get; set; }
        public string FathersName { get; set; }
        public string MothersName { get; set; }
        public string CompanyName { get; set; }
        public string EmployeeID { get; set; }
        public string ContactPerson { get; set; }
        public string CPMobileNo { get; set; }
        public string BPAddress1 { get; set; }
        public long BPAddressID { get; set; }
        public long BPEContactID { get; set; }
        public long RcvLocationID { get; set; }
        public long DelLocationID { get; set; }
        public long BankID { get; set; }
        public long BranchID { get; set; }
        public decimal NetPaidAmount { get; set; }
        public decimal PaidAITAmount { get; set; }
        /// <summary>
        /// Balance is stored rather than derived, and nothing here keeps it consistent with
        /// CreditLimit, NetPaidAmount or PaidAITAmount.
        /// </summary>
        public decimal Balance { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string NationalID { get; set; }
        /// <summary>
        /// MarketHierarchyID, RouteID, DistributorID and DeliveryStoreId are nullable, so null
        /// means unset. The long IDs above read 0 when unset.
        /// </summary>
        public long? MarketHierarchyID { get; set; }
        public string MarketHierarchyName { get; set; }
        public string MobileNo { get; set; }
        public DealerTypeEnum? DealerType { get; set; }
        public long? DeliveryStoreId { get; set; }
        public string Color { get; set; }
        public long? RouteID { get; set; }
        public long? DistributorID { get; set; }
        public string RouteName { get; set; }
        public string Name { get; set; }
        public string Code1 { get; set; }        
        public long PKID { get; set; }
        public bool IsNew { get; set; }
        public string AddressLine1 { get; set; }
        /// <summary>
        /// WorkOrderNumber is nullable, so a partner without one carries null rather than 0.
        /// </summary>
        public long? WorkOrderNumber { get; set; }       
    }
}
