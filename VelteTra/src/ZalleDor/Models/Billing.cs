/*
 * Models a nested billing record as one tree of plain property classes. The root holds a token, a
 * business classification code, one Subscription, and lists of installed items and services.
 * Subscription holds the accounts-receivable contact details, the billing terms and a subscription
 * address, and each service lists its distributors. No constructor creates any of the
 * ObservableCollection properties, so each one stays null until it is assigned. Property names are
 * lower snake case, so a name-based serializer or mapper sees exactly these names, and renaming
 * one changes that name.
 */
using System;
using System.Collections.ObjectModel;

namespace ZalleDor.Models
{
    /// <summary>
    /// The nested classes are only shapes. The root's own state is the last five properties, and
    /// none of them is set by default.
    /// </summary>
    public class Billing
    {
        public class TypeIdentifier
        {
            public string alternative_code { get; set; }
        }

        /// <summary>
        /// Nothing here checks the ranges of day, month and year, and unset fields stay 0, so an
        /// unset date reads as 0/0/0 rather than as null.
        /// </summary>
        public class DateOfBirth
        {
            public int day { get; set; }
            public int month { get; set; }
            public int year { get; set; }
        }

        public class Demographics
        {
            public string gender { get; set; }
            public DateOfBirth date_of_birth { get; set; }
        }

        /// <summary>
        /// floor is an int, so an unset floor reads as 0 and can't be told apart from an explicit
        /// 0. Nothing here stops several addresses from setting is_primary.
        /// </summary>
        public class AddressSet
        {
            public string type { get; set; }
            public string street_name { get; set; }
            public string street_number { get; set; }
            public string area { get; set; }
            public string district { get; set; }
            public int floor { get; set; }
            public string apartment_number { get; set; }
            public string town_city { get; set; }
            public string postal_code { get; set; }
            public string municipality { get; set; }
            public bool is_primary { get; set; }
        }

        /// <summary>
        /// The same action, type and is_primary shape as EmailSet. No code here keeps one phone
        /// marked primary.
        /// </summary>
        public class PhoneSet
        {
            public string action { get; set; }
            public string type { get; set; }
            public string number { get; set; }
            public bool is_primary { get; set; }
        }

        public class EmailSet
        {
            public string action { get; set; }
            public string type { get; set; }
            public string email_address { get; set; }
            public bool is_primary { get; set; }
        }

        /// <summary>
        /// Each of address_set, phone_set and email_set is null until assigned, and so is
        /// demographics, so callers must create them before adding entries.
        /// </summary>
        public class ContactInformation
        {
            public string action { get; set; }
            public string type { get; set; }
            public string first_name { get; set; }
            public string last_name { get; set; }
            public Demographics demographics { get; set; }
            public ObservableCollection<AddressSet> address_set { get; set; }
            public ObservableCollection<PhoneSet> phone_set { get; set; }
            public ObservableCollection<EmailSet> email_set { get; set; }
        }

        public class BillingAddress
        {
            public string action { get; set; }
            public string type { get; set; }
        }

        public class PresentmentPreferenceIdentifier
        {
            public string name { get; set; }
        }

        public class Email
        {
            public string action { get; set; }
            public string type { get; set; }
        }

        public class PresentmentPreferencesSet
        {
            public PresentmentPreferenceIdentifier presentment_preference_identifier { get; set; }
            public string state { get; set; }
            public Email email { get; set; }
        }

        /// <summary>
        /// contact_information, billing_address and presentment_preferences_set are independent
        /// references, and any of them may be null.
        /// </summary>
        public class AccountsReceivable
        {
            public string action { get; set; }
            public ContactInformation contact_information { get; set; }
            public BillingAddress billing_address { get; set; }
            public ObservableCollection<PresentmentPreferencesSet> presentment_preferences_set { get; set; }
        }

        public class BillingTermSchemeIdentifier
        {
            public string code { get; set; }
        }

        public class BillingTerms
        {
            public BillingTermSchemeIdentifier billing_term_scheme_identifier { get; set; }
            /// <summary>
            /// A non-nullable DateTime, so an unset agreement_date is DateTime.MinValue rather than
            /// null.
            /// </summary>
            public DateTime agreement_date { get; set; }
        }

        public class SubscriptionAddress
        {
            public string action { get; set; }
            public string type { get; set; }
        }

        public class Subscription
        {
            public TypeIdentifier type_identifier { get; set; }
            public AccountsReceivable accounts_receivable { get; set; }
            public BillingTerms billing_terms { get; set; }
            public SubscriptionAddress subscription_address { get; set; }
        }

        public class InstalledItemIdentifier
        {
            public string serial_number { get; set; }
        }

        public class InstalledItemsSet
        {
            public InstalledItemIdentifier installed_item_identifier { get; set; }
        }

        public class ServiceIdentifier
        {
            public string code { get; set; }
        }

        public class ProvisioningDistributorIdentifier
        {
            public string alternative_code { get; set; }
        }

        public class ServicesDistributionSet
        {
            public ProvisioningDistributorIdentifier provisioning_distributor_identifier { get; set; }
        }

        public class ServicesSet
        {
            public ServiceIdentifier service_identifier { get; set; }
            public ObservableCollection<ServicesDistributionSet> services_distribution_set { get; set; }
        }

        public string token { get; set; }
        public string business_classification_code { get; set; }
        public Subscription subscription { get; set; }
        /// <summary>
        /// installed_items_set and services_set start null. An empty list and a missing list are
        /// different values.
        /// </summary>
        public ObservableCollection<InstalledItemsSet> installed_items_set { get; set; }
        public ObservableCollection<ServicesSet> services_set { get; set; }
    }
}
