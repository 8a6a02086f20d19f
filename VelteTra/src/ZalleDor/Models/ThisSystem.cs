/*
 * Holds the signed-in system's organisation details, password rules, operation dates and settings,
 * and keeps one process-wide current instance. SetCurrentSystem stores that instance in a static
 * field, and Default hands it back but throws until it has been set. SetCurrentSystem must
 * therefore run before anything reads Default. The constructor fills address and contact strings
 * with empty strings, zeroes the password and threshold numbers and nulls the dates. ShortName,
 * LogoFileSpec, RootDirectoryPath and the version and link strings stay null.
 */
using ZalleDor.Components;
using System;

namespace ZalleDor.Models
{
    public class ThisSystem
    {
        /// <summary>
        /// Shared by every caller in the process; replacing it through SetCurrentSystem changes
        /// what all later reads of Default return.
        /// </summary>
        private static ThisSystem _default;

        /// <summary>
        /// default constructor.
        /// initialize empty strings.
        /// </summary>
        public ThisSystem()
        {
            this.Address = string.Empty;
            this.City = string.Empty;
            this.PostCode = string.Empty;
            this.CountryName = string.Empty;
            this.PhoneNo = string.Empty;
            this.FaxNo = string.Empty;
            this.EmailAddress = string.Empty;
            this.Website = string.Empty;
            this.EnforceStrongPassword = false;
            this.DisallowLastPasswords = false;
            this.DisallowNoOfPasswords = 0;
            this.PasswordExireDays = 0;

            this.OperationDate = null;
            this.NextOperationDate = null;
            this.LastOperationDate = null;

            this.BillPaymentPrepareThreshold = 0;
            this.BillPaymentThreshold = 0;
            this.SystemDate = null;
        }

        /// <summary>
        /// set this from Sign-in Form
        /// </summary>
        public static void SetCurrentSystem(ThisSystem thisSystem)
        {
            // Passing null clears the current instance, after which Default throws again.
            _default = thisSystem;
        }

        public static ThisSystem Default
        {
            get
            {
                // Throws a plain Exception instead of returning null, so a read before sign-in
                // fails right where Default is accessed.
                if (_default == null)
                {
                    throw new Exception("You are not login in the system yet.");
                }
                return _default;
            }
        }

        public string ShortName { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string PostCode { get; set; }

        public string CountryName { get; set; }

        public string PhoneNo { get; set; }

        public string FaxNo { get; set; }

        public string EmailAddress { get; set; }

        public string Website { get; set; }

        public string LogoFileSpec { get; set; }

        public bool EnforceStrongPassword { get; set; }

        public bool DisallowLastPasswords { get; set; }

        public Int16 DisallowNoOfPasswords { get; set; }

        public Int16 PasswordExireDays { get; set; }

        public DateTime? OperationDate { get; set; }

        public DateTime? NextOperationDate { get; set; }

        public DateTime? LastOperationDate { get; set; }

        public DateTime? SystemDate { get; set; }

        public bool AllowForgetPassword { get; set; }

        public string RootDirectoryPath { get; set; }

        /// <summary>
        /// Used for discount commission report to decide whether report/display paid or comming soon invoices
        /// </summary>
        public int BillPaymentPrepareThreshold { get; set; }

        /// <summary>
        /// Used for discount commission report to decide whether report/display paid or comming soon invoices
        /// </summary>
        public int BillPaymentThreshold { get; set; }

        public bool AutoSoundRcv { get; set; }

        public bool AutoMRR { get; set; }

        public bool IsBackDateEntry { get; set; }

        public string FullAddress
        {
            get
            {
                // The {1} slot is used twice, giving address, newline, city-postcode, newline,
                // country. Address 12 Road, City Town, PostCode 1000 and CountryName Land give
                // three lines: 12 Road, Town-1000 and Land. On a fresh instance the result is just
                // a newline, a dash and a newline.
                return string.Format("{0}{1}{2}-{3}{1}{4}", this.Address, Environment.NewLine, this.City, this.PostCode, this.CountryName);
            }
        }

        public string DsrVersion { get; set; }

        public string RetailVersion { get; set; }

        public string ASKVersion { get; set; }

        public string WfmsVersion { get; set; }

        public string MobileAppLink { get; set; }
    }
}
