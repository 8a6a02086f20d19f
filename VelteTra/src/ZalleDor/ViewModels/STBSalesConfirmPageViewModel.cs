/*
 * Drives a page where a dealer records a set-top-box sale for a customer, from phone verification
 * through to submitting the sale. The mobile number is checked and the number of subscriptions
 * already tied to it is fetched. Below three, a four-digit code is generated and sent, and typing
 * it back within 300 seconds unlocks the other fields through IsOtherFieldsEnable and
 * IsOtherFieldsEnableGlobal. District, thana and product arrive as navigation parameters that
 * Initialize reads when the page is shown again. Saving runs an ordered chain of checks, verifies
 * and locks an optional coupon, builds a SalesInvoice with a nested billing subscription and posts
 * it; Save_Completed then uses the response status to consume or unlock the coupon.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using ZalleDor.Components;
using ZalleDor.Models;
using ZalleDor.Services;
using VelteTra.ViewModels;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json;
using System.Threading;

namespace ZalleDor.ViewModels
{
    /// <summary>
    /// Holds the form state bound by the page and the workflow state shared between the code check
    /// and saving. Most remote calls go through the base InvokeAndReturnAsync, each paired with a
    /// matching *_Completed handler.
    /// </summary>
    class STBSalesConfirmPageViewModel : ViewModelBase
    {
        #region Private Attributes
        /// <summary>
        /// Services are set once in the constructor. Calls into them go through
        /// InvokeAndReturnAsync, except the code-sending call, which runs through Task.Run.
        /// </summary>
        IManifestService _manifestService;
        IServicePackageService _packageService;
        IBillingService _billingService;
        IMyJobService _jobService;
        ISkuService _skuService;
        IDealerService _dealerService;
        SalesInvoice sc = new SalesInvoice();
        /// <summary>
        /// Backing lists for the gender and CPE pickers. They are built lazily from enum names, so
        /// a chosen string can later be parsed back with Enum.Parse.
        /// </summary>
        protected List<string> _genderType;
        protected List<string> _cpeType;
        #endregion
        #region Private Variable Properties
        protected string _selectedCpe;
        protected string _selectedGender;
        /// <summary>
        /// Starts at today's date, so the billing date of birth has a value even when the user
        /// never changes it.
        /// </summary>
        DateTime? _dateOfBirth = DateTime.Today;
        private District _selectedDistrict;
        private Thana _selectedThana;
        protected string _mobileNoColor;
        #region Validate Mobile no
        private string _customerMobileNo;
        #endregion

        #region  validate OTP
        /// <summary>
        /// GeneratedOTP holds the four-digit code last created in ContactNoValidation_Completed.
        /// OTP holds what the user types and is compared against it on every change.
        /// </summary>
        private string _GeneratedOTP;
        private string _OTP;
        #endregion

        #region FirstName
        private string _FirstNameColor;
        private string _firstName;
        #endregion

        #region Last Name
        private string _LastNameColor;
        private string _lastName;
        #endregion

        #region Customer name
        private string _customerName;
        #endregion

        #region national ID
        private string _nationalId;
        #endregion

        #region gender
        private string _gender;
        #endregion

        #region RoadNo
        private string _RoadNoColor;
        private string _roadNo;
        #endregion
        #region House No
        private string _HouseNoColor;
        private string _houseNo;
        #endregion

        #region House No
        private string _LandMarkColor;
        private string _landMark;
        #region Alternat Address
        private string _AddressColor;
        private string _address;
        #endregion
        #endregion
        #region CouponCodeColor
        private string _CouponCodeColor;
        private string _couponCode;
        #endregion

        /// <summary>
        /// Results of the coupon calls made in ExecuteSaveSalesOrder: existence and PKID come from
        /// verification, lock state from the lock call, and the message is the server text shown
        /// when either check fails.
        /// </summary>
        protected bool _IsCouponCodeExist;
        protected bool _IsCouponCodeLock;
        protected string _CouponVerifyMessage;
        protected long _CouponPKID;

        /// <summary>
        /// Product chosen on the serial picker page; its serial number seeds StbSl in Initialize.
        /// </summary>
        private SKUBatchStockSerial _selectedProduct;
        private string _stbSl;
        public ObservableCollection<ServicePackage> _servicePackageList;

        #region Private Images
        /// <summary>
        /// Image names and bytes are bound here, but the saved invoice sets its image names empty
        /// and its image data null, so these values are not sent with the sale.
        /// </summary>
        private string _ImgNIDFileNameWithExtension;
        private string _ImgPhotoFileNameWithExtension;
        private string _ImgNIDBackFileNameWithExtension;
        private string _AcknowledgementFileNameWithExtension;
        private byte[] _nidFileByBytes, _photoFileByBytes, _nidBackFileByBytes, _acknowledgementFileByBytes;
        #endregion
        /// <summary>
        /// Stock value for the selected CPE as returned by the stock service; a value of zero
        /// blocks saving.
        /// </summary>
        private decimal _stockType;
        protected ServicePackage _selectedPackage;
        /// <summary>
        /// Per-image size error texts; setting any of them to non-blank text raises the size alert.
        /// </summary>
        private string _photofileErrorMessage;
        private string _nidfileErrorMessage;
        private string _nidbackfileErrorMessage;
        private string _acknowledgementFileErrorMessage;
        #endregion
        #region Properties
        /// <summary>
        /// Built from the GenderTypeEnum names on first read, so every entry parses back in
        /// ExecuteSaveSalesOrder; a set replaces the list and notifies the view.
        /// </summary>
        public List<string> GenderType
        {
            get
            {
                if (_genderType == null)
                {
                    _genderType = Enum.GetNames(typeof(GenderTypeEnum)).ToList();

                }
                return _genderType;
            }
            set
            {
                SetProperty(ref _genderType, value);
            }
        }
        /// <summary>
        /// Built from the CPEEnum names on first read, so a picked entry parses back with
        /// Enum.Parse when the invoice is built.
        /// </summary>
        public List<string> CPEType
        {
            get
            {
                if (_cpeType == null)
                {
                    _cpeType = Enum.GetNames(typeof(CPEEnum)).ToList();

                }
                return _cpeType;
            }
            set
            {
                SetProperty(ref _cpeType, value);

            }
        }
        /// <summary>
        /// A null assignment is ignored, which leaves the previous choice and its stock value in
        /// place. Each non-null choice starts a stock lookup for that CPE without awaiting it, so
        /// StockType changes later, when getStockByUserID_Completed runs.
        /// </summary>
        public string SelectedCPE
        {
            get { return _selectedCpe; }
            set
            {
                if (value != null)
                {
                    _selectedCpe = value;
                    RaisePropertyChanged("SelectedCPE");
                    GetStockType();
                }
            }
        }
        public string SelectedGender
        {
            get { return _selectedGender; }
            set
            {
                SetProperty(ref _selectedGender, value);
                RaisePropertyChanged("SelectedGender");
            }
        }
        /// <summary>
        /// Empty until a district is picked; the billing address uses this text as its district.
        /// </summary>
        public string DistrictName
        {
            get
            {
                if (_selectedDistrict == null)
                {
                    return String.Empty;
                }
                return _selectedDistrict.Name;
            }
        }
        /// <summary>
        /// Also raises DistrictName, so labels bound to the derived name refresh together with the
        /// object.
        /// </summary>
        public District SelectedDistrict
        {
            get { return _selectedDistrict; }
            set
            {
                _selectedDistrict = value;
                RaisePropertyChanged("SelectedDistrict");
                RaisePropertyChanged("DistrictName");
            }
        }
        /// <summary>
        /// Empty until a thana is picked; the billing address uses this text as its area.
        /// </summary>
        public string ThanaName
        {
            get
            {
                if (_selectedThana == null)
                {
                    return String.Empty;
                }
                return _selectedThana.Name;
            }
        }
        /// <summary>
        /// Also raises ThanaName, so the shown name follows the selected object.
        /// </summary>
        public Thana SelectedThana
        {
            get { return _selectedThana; }
            set
            {
                _selectedThana = value;
                RaisePropertyChanged("SelectedThana");
                RaisePropertyChanged("ThanaName");
            }
        }
        /// <summary>
        /// Text colour of the mobile field. It stays red while the number fails the prefix and
        /// length test in CustomerMobileNo.
        /// </summary>
        public string MobileNoColor
        {
            get { return _mobileNoColor; }
            set
            {
                SetProperty(ref _mobileNoColor, value);
                RaisePropertyChanged("MobileNoColor");
            }
        }
        /// <summary>
        /// Every change first resets the colour to red. It turns to #00000 only when the trimmed
        /// number starts with 013 through 019 and has exactly 11 characters: ' 01712345678 '
        /// passes, while '0121234567' stays red because of its 012 prefix. This only colours the
        /// field; the send and save steps check the number again.
        /// </summary>
        public string CustomerMobileNo
        {
            get { return _customerMobileNo; }
            set
            {
                SetProperty(ref _customerMobileNo, value);
                RaisePropertyChanged("CustomerMobileNo");
                MobileNoColor = "#EC6464";
                if (string.IsNullOrEmpty(_customerMobileNo))
                {
                    MobileNoColor = "#EC6464";
                }
                if (!string.IsNullOrEmpty(_customerMobileNo))
                {
                    // The three-character guard keeps Substring(0, 3) from throwing on one- or
                    // two-character input.
                    if ((_customerMobileNo.Trim().Length >= 3))
                    {
                        if ((_customerMobileNo.Trim().Substring(0, 3) == "013") || (_customerMobileNo.Trim().Substring(0, 3) == "014") || (_customerMobileNo.Trim().Substring(0, 3) == "015") || (_customerMobileNo.Trim().Substring(0, 3) == "016") || (_customerMobileNo.Trim().Substring(0, 3) == "017") || (_customerMobileNo.Trim().Substring(0, 3) == "018") || (_customerMobileNo.Trim().Substring(0, 3) == "019"))
                        {
                            if (_customerMobileNo.Trim().Length == 11)
                            {
                                MobileNoColor = "#00000";
                            }

                        }
                    }
                }
                RaisePropertyChanged("MobileNoColor");
            }
        }
        public string GeneratedOTP
        {
            get { return _GeneratedOTP; }
            set
            {
                SetProperty(ref _GeneratedOTP, value);
                RaisePropertyChanged("GeneratedOTP");
            }
        }
        /// <summary>
        /// Checks the typed code on each change. Four trimmed characters that equal GeneratedOTP
        /// and have a known send time either unlock the form or, after more than 300000 ms, report
        /// expiry. Any other input of four or more characters is treated as a mismatch.
        /// </summary>
        public string OTP
        {
            get { return _OTP; }
            set
            {
                SetProperty(ref _OTP, value);
                RaisePropertyChanged("OTP");
                if (!string.IsNullOrEmpty(OTP))
                {
                    if (OTP.Trim().Length == 4)
                    {
                        if (OTP.Trim() == GeneratedOTP)
                        {
                            // A null send time means no code was sent successfully, so a match
                            // here skips this branch and nothing is unlocked.
                            // ContactNoValidation_Completed clears this time before every send and
                            // sets it only on an OK response.
                            if (OTPCreatedDateTime != null)
                            {
                                // 300000 ms is five minutes. A code sent at 10:00:00 and entered
                                // at 10:06:12 gives 372000 ms, which counts as expired, and the
                                // alert shows 6m 12s.
                                if ((DateTime.Now.Subtract((DateTime)OTPCreatedDateTime).TotalMilliseconds) > 300000)
                                {
                                    // Expired: the fields stay locked and the mobile field reopens
                                    // so a new code can be requested.
                                    IsOtherFieldsEnable = false;
                                    IsMobileNoFieldEnable = true;

                                    var ts = DateTime.Now.Subtract((DateTime)OTPCreatedDateTime);

                                    string digitalTimer = String.Format("{0}m {1}s", ts.Minutes, ts.Seconds);

                                    // The alert is not awaited, so the setter finishes while the
                                    // alert is still showing.
                                    _pageDialogService.DisplayAlertAsync("Info", "Registration Code expired. Time spend: " + digitalTimer, "Ok");
                                }
                                else
                                {
                                    // Both the current and the global unlock flags are set.
                                    // Initialize reads the global one to re-enable the fields when
                                    // the page is returned to from a picker.
                                    IsOtherFieldsEnable = true;
                                    IsOtherFieldsEnableGlobal = true;
                                    IsMobileNoFieldEnable = false;
                                    _pageDialogService.DisplayAlertAsync("Info", "Registration Code matched", "Ok");
                                }

                                // Clearing OTP runs this setter again with an empty string, which
                                // the IsNullOrEmpty test ignores. The entry is hidden whether the
                                // code matched or expired.
                                IsOTPVisible = false;
                                OTP = string.Empty;
                                RaisePropertiesChanged("IsOtherFieldsEnable", "IsOTPVisible", "OTP", "IsOtherFieldsEnableGlobal");
                                return;
                            }

                        }

                    }
                    // Reached by any input of four or more characters that did not unlock,
                    // including five-character input, which can never equal a four-digit code. A
                    // correct code with no send time also reaches here but raises nothing, because
                    // it equals GeneratedOTP.
                    if (OTP.Trim().Length >= 4)
                    {
                        if (OTP.Trim() != GeneratedOTP)
                        {
                            IsOtherFieldsEnable = false;
                            // The wrong text is not cleared and the entry stays visible, so each
                            // further keystroke of that length repeats this alert.
                            IsOTPVisible = true;
                            RaisePropertiesChanged("IsOtherFieldsEnable", "IsOTPVisible");
                            _pageDialogService.DisplayAlertAsync("Info", "Registration Code doesn't match. Please try again.", "Ok");
                        }


                    }

                }
            }
        }

        public string FirstNameColor
        {
            get { return _FirstNameColor; }
            set
            {
                SetProperty(ref _FirstNameColor, value);
                RaisePropertyChanged("FirstNameColor");
            }
        }
        /// <summary>
        /// The colour goes red on each change and returns to #00000 only for non-empty text made of
        /// letters, digits, whitespace, dots and hyphens. 'Anne-Marie' passes, while 'O'Neil' fails
        /// on the apostrophe. ExecuteSaveSalesOrder applies the same pattern before saving.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                SetProperty(ref _firstName, value);
                RaisePropertyChanged("FirstName");

                FirstNameColor = "#EC6464";
                if (!string.IsNullOrEmpty(_firstName))
                {
                    if (Regex.Match(_firstName, "^[a-zA-Z0-9\\s\\.-]*$").Success == true)
                    {
                        FirstNameColor = "#00000";
                    }


                }
                RaisePropertyChanged("FirstNameColor");
            }
        }
        public string LastNameColor
        {
            get { return _LastNameColor; }
            set
            {
                SetProperty(ref _LastNameColor, value);
                RaisePropertyChanged("LastNameColor");
            }
        }
        /// <summary>
        /// Same colour rule and character pattern as FirstName, and the save checks it again with
        /// the same pattern.
        /// </summary>
        public string LastName
        {
            get { return _lastName; }
            set
            {
                SetProperty(ref _lastName, value);
                RaisePropertyChanged("LastName");

                LastNameColor = "#EC6464";
                if (!string.IsNullOrEmpty(_lastName))
                {
                    if (Regex.Match(_lastName, "^[a-zA-Z0-9\\s\\.-]*$").Success == true)
                    {
                        LastNameColor = "#00000";
                    }


                }
                RaisePropertyChanged("LastNameColor");
            }
        }
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                SetProperty(ref _customerName, value);
                RaisePropertyChanged("CustomerName");
            }
        }
        public string NationalID
        {
            get { return _nationalId; }
            set
            {
                SetProperty(ref _nationalId, value);
                RaisePropertyChanged("NationalID");
            }
        }
        public DateTime? DateOfBirth
        {
            get { return _dateOfBirth; }
            set
            {
                SetProperty(ref _dateOfBirth, value);
                RaisePropertyChanged("DateOfBirth");
            }
        }
        public string Gender
        {
            get { return _gender; }
            set
            {
                SetProperty(ref _gender, value);
                RaisePropertyChanged("Gender");
            }
        }

        public string RoadNoColor
        {
            get { return _RoadNoColor; }
            set
            {
                SetProperty(ref _RoadNoColor, value);
                RaisePropertyChanged("RoadNoColor");
            }
        }
        /// <summary>
        /// Accepts letters, digits, whitespace and the characters / , ; # . - with a trimmed length
        /// of at most 23. 'House 12/B, Rd#5' passes, while text containing '@' or 24 trimmed
        /// characters stays red.
        /// </summary>
        public string RoadNo
        {
            get { return _roadNo; }
            set
            {
                SetProperty(ref _roadNo, value);
                RaisePropertyChanged("RoadNo");
                RoadNoColor = "#EC6464";
                if (!string.IsNullOrEmpty(_roadNo))
                {
                    if (Regex.Match(_roadNo, @"^[a-zA-Z0-9\s\/,;#.-]*$").Success == true && _roadNo.Trim().Length <= 23)
                    {
                        RoadNoColor = "#00000";
                    }
                }
                RaisePropertyChanged("RoadNoColor");
            }
        }
        public string HouseNoColor
        {
            get { return _HouseNoColor; }
            set
            {
                SetProperty(ref _HouseNoColor, value);
                RaisePropertyChanged("HouseNoColor");
            }
        }
        /// <summary>
        /// Same character set and 23-character trimmed limit as RoadNo.
        /// </summary>
        public string HouseNo
        {
            get { return _houseNo; }
            set
            {
                SetProperty(ref _houseNo, value);
                RaisePropertyChanged("HouseNo");
                HouseNoColor = "#EC6464";
                if (!string.IsNullOrEmpty(_houseNo))
                {
                    if (Regex.Match(_houseNo, @"^[a-zA-Z0-9\s\/,;#.-]*$").Success == true && _houseNo.Trim().Length <= 23)
                    {
                        HouseNoColor = "#00000";
                    }
                }
                RaisePropertyChanged("HouseNoColor");
            }
        }
        public string LandMarkColor
        {
            get { return _LandMarkColor; }
            set
            {
                SetProperty(ref _LandMarkColor, value);
                RaisePropertyChanged("LandMarkColor");
            }
        }
        /// <summary>
        /// Same character set and 23-character trimmed limit as RoadNo; the billing address sends
        /// this value as its municipality.
        /// </summary>
        public string LandMark
        {
            get { return _landMark; }
            set
            {
                SetProperty(ref _landMark, value);
                RaisePropertyChanged("LandMark");
                LandMarkColor = "#EC6464";
                if (!string.IsNullOrEmpty(_landMark))
                {
                    if (Regex.Match(_landMark, @"^[a-zA-Z0-9\s\/,;#.-]*$").Success == true && _landMark.Trim().Length <= 23)
                    {
                        LandMarkColor = "#00000";
                    }
                }
                RaisePropertyChanged("LandMarkColor");
            }
        }

        public string AddressColor
        {
            get { return _AddressColor; }
            set
            {
                SetProperty(ref _AddressColor, value);
                RaisePropertyChanged("AddressColor");
            }
        }
        /// <summary>
        /// Same characters as the other address fields, but up to 256 trimmed characters are
        /// allowed.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set
            {
                SetProperty(ref _address, value);
                RaisePropertyChanged("Address");
                AddressColor = "#EC6464";
                if (!string.IsNullOrEmpty(_address))
                {
                    if (Regex.Match(_address, @"^[a-zA-Z0-9\s\/,;#.-]*$").Success == true && _address.Trim().Length <= 256)
                    {
                        AddressColor = "#00000";
                    }
                }
                RaisePropertyChanged("AddressColor");
            }
        }
        public string CouponCodeColor
        {
            get { return _CouponCodeColor; }
            set
            {
                SetProperty(ref _CouponCodeColor, value);
                RaisePropertyChanged("CouponCodeColor");
            }
        }
        public string CouponCode
        {
            get { return _couponCode; }
            set
            {
                SetProperty(ref _couponCode, value);
                RaisePropertyChanged("CouponCode");
                // An id found for an earlier code is stale; Save verifies the new code again.
                CouponPKID = 0;
                CouponCodeColor = "#EC6464";
                RaisePropertyChanged("CouponCodeColor");
            }
        }
        public bool IsCouponCodeExist
        {
            get { return _IsCouponCodeExist; }
            set
            {
                SetProperty(ref _IsCouponCodeExist, value);
            }
        }
        public bool IsCouponCodeLock
        {
            get { return _IsCouponCodeLock; }
            set
            {
                SetProperty(ref _IsCouponCodeLock, value);
            }
        }
        public string CouponVerifyMessage
        {
            get { return _CouponVerifyMessage; }
            set
            {
                SetProperty(ref _CouponVerifyMessage, value);
            }
        }
        /// <summary>
        /// Server id of the verified coupon. It is sent with the lock call and the invoice, and a
        /// value above zero later decides whether Save_Completed consumes or unlocks the coupon.
        /// </summary>
        public long CouponPKID
        {
            get { return _CouponPKID; }
            set
            {
                SetProperty(ref _CouponPKID, value);
            }
        }
        /// <summary>
        /// Shows the serial of the picked product, or empty text before one is picked.
        /// </summary>
        public string ProductName
        {
            get
            {
                if (_selectedProduct == null)
                {
                    return String.Empty;
                }
                return _selectedProduct.SKUSerialNo;
            }
        }
        /// <summary>
        /// Also raises StbSl; Initialize copies the serial value itself from the product.
        /// </summary>
        public SKUBatchStockSerial SelectedProduct
        {
            get { return _selectedProduct; }
            set
            {
                _selectedProduct = value;
                RaisePropertyChanged("SelectedProduct");
                RaisePropertyChanged("ProductName");
                RaisePropertyChanged("StbSl");
            }
        }

        /// <summary>
        /// Serial number of the set-top box. ExecuteSaveSalesOrder trims it, turning null into
        /// empty text, and sends it both as the line-item serial and as the billing installed-item
        /// serial.
        /// </summary>
        public string StbSl
        {
            get { return _stbSl; }
            set
            {
                SetProperty(ref _stbSl, value);
                RaisePropertyChanged("StbSl");
            }
        }
        /// <summary>
        /// Filled by ServicePackages_Completed on a new navigation. The assignment replaces the
        /// whole collection and notifies, rather than changing its items in place.
        /// </summary>
        public ObservableCollection<ServicePackage> ServicePackageList
        {
            get { return _servicePackageList; }
            set
            {

                _servicePackageList = value;
                RaisePropertyChanged("ServicePackageList");
            }
        }

        #region Image Properties
        public string ImgNIDFileNameWithExtension
        {
            get { return _ImgNIDFileNameWithExtension; }
            set
            {
                SetProperty(ref _ImgNIDFileNameWithExtension, value);
            }
        }
        public string ImgPhotoFileNameWithExtension
        {
            get { return _ImgPhotoFileNameWithExtension; }
            set
            {
                SetProperty(ref _ImgPhotoFileNameWithExtension, value);
            }
        }
        public string ImgNIDBackFileNameWithExtension
        {
            get { return _ImgNIDBackFileNameWithExtension; }
            set
            {
                SetProperty(ref _ImgNIDBackFileNameWithExtension, value);
            }
        }
        public string AcknowledgementFileNameWithExtension
        {
            get { return _AcknowledgementFileNameWithExtension; }
            set
            {
                SetProperty(ref _AcknowledgementFileNameWithExtension, value);
            }
        }
        public byte[] NIDFileByBytes
        {
            get { return _nidFileByBytes; }
            set
            {
                SetProperty(ref _nidFileByBytes, value);
            }
        }
        public byte[] PhotoFileByBytes
        {
            get { return _photoFileByBytes; }
            set
            {
                SetProperty(ref _photoFileByBytes, value);
            }
        }
        public byte[] NIDbackFileByBytes
        {
            get { return _nidBackFileByBytes; }
            set
            {
                SetProperty(ref _nidBackFileByBytes, value);
            }
        }
        public byte[] AcknowledgementFileByBytes
        {
            get { return _acknowledgementFileByBytes; }
            set
            {
                SetProperty(ref _acknowledgementFileByBytes, value);
            }
        }
        #endregion
        public decimal StockType
        {
            get { return _stockType; }
            set
            {
                SetProperty(ref _stockType, value);
                RaisePropertyChanged("_stockType");
            }
        }
        /// <summary>
        /// Plan chosen on the picker page. Saving needs a PKID above zero and sends the package
        /// Name as the billing service code.
        /// </summary>
        public ServicePackage SelectedPackage
        {
            get { return _selectedPackage; }
            set
            {
                SetProperty(ref _selectedPackage, value);
                RaisePropertyChanged("SelectedPackage");
            }
        }
        /// <summary>
        /// Setting non-blank text starts ShowMessageError without awaiting it, so the setter
        /// returns before the alert closes; blank text only clears the message.
        /// </summary>
        public string PhotoFileErrorMessage
        {
            get { return _photofileErrorMessage; }
            set
            {
                SetProperty(ref _photofileErrorMessage, value);
                if (!string.IsNullOrWhiteSpace(_photofileErrorMessage))
                {
                    ShowMessageError();
                }
            }
        }
        /// <summary>
        /// Same alert rule as PhotoFileErrorMessage, for the front of the national ID.
        /// </summary>
        public string NIDFileErrorMessage
        {
            get { return _nidfileErrorMessage; }
            set
            {
                SetProperty(ref _nidfileErrorMessage, value);
                if (!string.IsNullOrWhiteSpace(_nidfileErrorMessage))
                {
                    ShowMessageError();
                }
            }
        }
        /// <summary>
        /// Same alert rule as PhotoFileErrorMessage, for the back of the national ID.
        /// </summary>
        public string NIDbackErrorMessage
        {
            get { return _nidbackfileErrorMessage; }
            set
            {
                SetProperty(ref _nidbackfileErrorMessage, value);
                if (!string.IsNullOrWhiteSpace(_nidbackfileErrorMessage))
                {
                    ShowMessageError();
                }
            }
        }
        /// <summary>
        /// Same alert rule as PhotoFileErrorMessage, for the acknowledgement image.
        /// </summary>
        public string AcknowledgementErrorMessage
        {
            get { return _acknowledgementFileErrorMessage; }
            set
            {
                SetProperty(ref _acknowledgementFileErrorMessage, value);
                if (!string.IsNullOrWhiteSpace(_acknowledgementFileErrorMessage))
                {
                    ShowMessageError();
                }
            }
        }
        #region Event Properties
        /// <summary>
        /// Shows the code entry. It becomes true after a send returns OK or after a mismatch, and
        /// false after a match, an expiry or a failed send.
        /// </summary>
        protected bool _IsOTPVisible;
        public bool IsOTPVisible
        {
            get { return _IsOTPVisible; }
            set
            {
                SetProperty(ref _IsOTPVisible, value);
            }
        }
        /// <summary>
        /// False while a sent code is pending. The per-second countdown in ContactNoValidation
        /// keeps the resend button and the mobile field disabled only while this is false.
        /// </summary>
        protected bool _OTPButtonEnable;
        public bool OTPButtonEnable
        {
            get { return _OTPButtonEnable; }
            set
            {
                SetProperty(ref _OTPButtonEnable, value);
            }
        }
        /// <summary>
        /// Enabled state of the resend button. It starts true in Initialize, and after that the
        /// countdown ticks set it rather than the send results.
        /// </summary>
        protected bool _isOTPButtonEnable;
        public bool IsOTPButtonEnable
        {
            get { return _isOTPButtonEnable; }
            set
            {
                SetProperty(ref _isOTPButtonEnable, value);
            }
        }
        /// <summary>
        /// Enables the customer fields; it stays false until a code matches within the time limit.
        /// </summary>
        protected bool _IsOtherFieldsEnable;
        public bool IsOtherFieldsEnable
        {
            get { return _IsOtherFieldsEnable; }
            set
            {
                SetProperty(ref _IsOtherFieldsEnable, value);
            }
        }
        /// <summary>
        /// Lets the mobile number be edited. It closes once a code is sent and reopens on expiry,
        /// on a rejected number or on a failed send.
        /// </summary>
        protected bool _IsMobileNoFieldEnable;
        public bool IsMobileNoFieldEnable
        {
            get { return _IsMobileNoFieldEnable; }
            set
            {
                SetProperty(ref _IsMobileNoFieldEnable, value);
            }
        }
        /// <summary>
        /// Becomes true once a code has matched, and nothing in this class sets it back to false,
        /// so the fields re-enable on every later Initialize.
        /// </summary>
        protected bool _IsOtherFieldsEnableGlobal;
        public bool IsOtherFieldsEnableGlobal
        {
            get { return _IsOtherFieldsEnableGlobal; }
            set
            {
                SetProperty(ref _IsOtherFieldsEnableGlobal, value);
            }
        }
        /// <summary>
        /// Send time of the current code; null means no code is live, which blocks the match branch
        /// in OTP.
        /// </summary>
        protected DateTime? _OTPCreatedDateTime;
        public DateTime? OTPCreatedDateTime
        {
            get { return _OTPCreatedDateTime; }
            set
            {
                SetProperty(ref _OTPCreatedDateTime, value);
            }
        }
        #endregion
        #region Command Property
        /// <summary>
        /// Each read of these getters returns a new DelegateCommand whose async lambda runs the
        /// named method; none of them has a can-execute check.
        /// </summary>
        public DelegateCommand SelectDistrictCommand => new DelegateCommand(async () => await ExecuteDistrictPicking());
        public DelegateCommand SelectThanaCommand => new DelegateCommand(async () => await ExecuteThanaPicking());
        public DelegateCommand SelectCPECommand => new DelegateCommand(async () => await ExecuteCPEPicking());
        public DelegateCommand SelectSTBSLCommand => new DelegateCommand(async () => await ExecuteSTBSLPicking());
        public DelegateCommand SelectPlanNameCommand => new DelegateCommand(async () => await ExecutePlanPicking());
        public DelegateCommand SelectPaymentModeCommand => new DelegateCommand(async () => await ExecutePaymentModePicking());
        public DelegateCommand SaveSalesOrderCommand => new DelegateCommand(async () => await ExecuteSaveSalesOrder());
        public DelegateCommand ValidateContactCommand => new DelegateCommand(async () => await ContactNoValidation());
        public DelegateCommand ResendOTPCommand => new DelegateCommand(async () => await ResendOTP());
        public DelegateCommand SelectProductSerialCommand => new DelegateCommand(async () => await ExecuteProductSerialPicking());
        /// <summary>
        /// Shows one size alert per call. It checks the four messages in the order photo, NID
        /// front, NID back, acknowledgement and stops at the first non-blank one. All four branches
        /// show the same text, so a stale earlier message still triggers the alert when a later one
        /// is set.
        /// </summary>
        private async Task ShowMessageError()
        {
            if (!string.IsNullOrWhiteSpace(PhotoFileErrorMessage))
            {
                await _pageDialogService.DisplayAlertAsync("Max File size exceeded", "File size can't exceed .5 MB, please upload a file of valid size", "Ok");
            }
            else if (!string.IsNullOrWhiteSpace(NIDFileErrorMessage))
            {
                await _pageDialogService.DisplayAlertAsync("Max File size exceeded", "File size can't exceed .5 MB, please upload a file of valid size", "Ok");
            }
            else if (!string.IsNullOrWhiteSpace(NIDbackErrorMessage))
            {
                await _pageDialogService.DisplayAlertAsync("Max File size exceeded", "File size can't exceed .5 MB, please upload a file of valid size", "Ok");
            }
            else if (!string.IsNullOrWhiteSpace(AcknowledgementErrorMessage))
            {
                await _pageDialogService.DisplayAlertAsync("Max File size exceeded", "File size can't exceed .5 MB, please upload a file of valid size", "Ok");
            }
        }
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// Only stores the services; no data loads until Initialize runs.
        /// </summary>
        public STBSalesConfirmPageViewModel(IPageDialogService pageDialogService,
            INavigationService navigationService, IManifestService manifestService,
            IServicePackageService packageService,
            IBillingService billingService,
            IMyJobService jobService, ISkuService skuService, IDealerService dealerService)
            : base(pageDialogService, navigationService)
        {
            _manifestService = manifestService;
            _packageService = packageService;
            _billingService = billingService;
            _jobService = jobService;
            _skuService = skuService;
            _dealerService = dealerService;

        }

        #endregion
        #region Override Method
        /// <summary>
        /// Runs on each arrival at the page, including returns from the picker pages, so it resets
        /// the enable flags and then reads whichever picked values came back.
        /// </summary>
        protected override async Task Initialize(NavigationParameters parameters)
        {
            // Resets to the locked state with the mobile field open. OTPButtonEnable false means a
            // running countdown keeps the resend button disabled.
            IsOtherFieldsEnable = false;
            IsMobileNoFieldEnable = true;
            IsOTPButtonEnable = true;
            OTPButtonEnable = false;
            // After an earlier code match, the global flag restores the unlocked form, although
            // the mobile field was still re-enabled above.
            if (IsOtherFieldsEnableGlobal)
            {
                IsOtherFieldsEnable = true;
            }
            RaisePropertyChanged("IsOtherFieldsEnable");

            // Packages load only on a fresh navigation, not when coming back from a picker, so the
            // list and the chosen package survive the round trip.
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                await InvokeAndReturnAsync(() => _packageService.GetServicePackages(), ServicePackages_Completed);
            }
            // Picker pages hand back District, Thana and SkuBatchStockSerial; each cast throws if
            // its key holds another type.
            if (parameters.ContainsKey("District"))
            {
                SelectedDistrict = (District)parameters["District"];
            }
            if (parameters.ContainsKey("Thana"))
            {
                SelectedThana = (Thana)parameters["Thana"];
            }
            if (parameters.ContainsKey("SkuBatchStockSerial"))
            {
                SelectedProduct = (SKUBatchStockSerial)parameters["SkuBatchStockSerial"];
                // StbSl is copied only when a product came back, so a null entry leaves the typed
                // serial as it was.
                if (SelectedProduct != null)
                {
                    StbSl = SelectedProduct.SKUSerialNo;
                }
            }
        }
        #endregion
        #region Private Method

        /// <summary>
        /// The four CommonPickerPage commands differ only in the PickerType they pass: Payment,
        /// Plan, STBSL or CPE.
        /// </summary>
        private async Task ExecutePaymentModePicking()
        {
            var parameters = new NavigationParameters();
            parameters.Add("PickerType", "Payment");
            await NavigateToUriAsync("CommonPickerPage", parameters);
        }
        private async Task ExecutePlanPicking()
        {
            var parameters = new NavigationParameters();
            parameters.Add("PickerType", "Plan");
            await NavigateToUriAsync("CommonPickerPage", parameters);
        }
        private async Task ExecuteSTBSLPicking()
        {
            var parameters = new NavigationParameters();
            parameters.Add("PickerType", "STBSL");
            await NavigateToUriAsync("CommonPickerPage", parameters);
        }
        private async Task ExecuteCPEPicking()
        {

            var parameters = new NavigationParameters();
            parameters.Add("PickerType", "CPE");
            await NavigateToUriAsync("CommonPickerPage", parameters);
        }
        /// <summary>
        /// Opens the district list with no parameters; Initialize reads a District key when this
        /// page is shown again.
        /// </summary>
        private async Task ExecuteDistrictPicking()
        {
            await base.NavigateToUriAsync("DistrictPickerPage");
        }
        private async Task ExecuteProductSerialPicking()
        {
            await base.NavigateToUriAsync("DealerProductSerialsPage");
        }
        /// <summary>
        /// A district is required first because it is passed to the thana picker under the District
        /// key.
        /// </summary>
        private async Task ExecuteThanaPicking()
        {
            if (SelectedDistrict == null)
            {
                await _pageDialogService.DisplayAlertAsync("Info", "Please choose a district", "Ok");
            }
            else
            {
                var parameters = new NavigationParameters();
                parameters.Add("District", SelectedDistrict);
                await NavigateToUriAsync("ThanaPickerPage", parameters);
            }
        }

        /// <summary>
        /// Called from the SelectedCPE setter without await; the stock value for that CPE arrives
        /// in getStockByUserID_Completed.
        /// </summary>
        private async Task GetStockType()
        {
            await InvokeAndReturnAsync(() => _skuService.getStockByUserID(SelectedCPE), getStockByUserID_Completed);
        }
        /// <summary>
        /// Asks for confirmation, then repeats the whole send path, including a new subscription
        /// count check and a fresh countdown; choosing Cancel does nothing.
        /// </summary>
        async Task ResendOTP()
        {
            if (await _pageDialogService.DisplayAlertAsync("Info", "Are you sure about resending Registration Code? ", "Ok", "Cancel"))
            {

                await ContactNoValidation();

            }
        }

        /// <summary>
        /// Starts a 300-second countdown, checks the number, and only for a valid number asks the
        /// job service how many subscriptions already use it. The countdown starts before the
        /// checks, so it also runs after a number is rejected.
        /// </summary>
        private async Task ContactNoValidation()
        {
            // A resend stops the countdowns of the code before it.
            _codeTimersCancel?.Cancel();
            // Both countdowns share this token, and the source is kept in _codeTimersCancel so the
            // next send can stop both together.
            var cancel = _codeTimersCancel = new CancellationTokenSource();

            // The TimeElapsed values of the Timer model feed ValueOfTimer, which drives the
            // Resend(n) text.
            ZalleDor.Models.Timer newtimer = new ZalleDor.Models.Timer(300);
            {
                newtimer.TimeElapsed += (s, t) => { this.ValueOfTimer = t; };
                newtimer.StartAsync(cancel.Token);
            }

            int countSeconds = 300;

            
            // Ticks once a second while countSeconds goes 299, 298 and so on. While the count is
            // above zero and OTPButtonEnable is false, the resend button and mobile field stay
            // disabled; otherwise the button is enabled. Returning Convert.ToBoolean(countSeconds)
            // keeps the timer running until the count reaches 0, so the last tick enables the
            // button and stops.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (cancel.IsCancellationRequested)
                    return false;
                countSeconds--;
                if (countSeconds > 0 && OTPButtonEnable == false)
                {
                    IsOTPButtonEnable = false;
                    IsMobileNoFieldEnable = false;
                }
                else
                {
                    IsOTPButtonEnable = true;
                }
                return Convert.ToBoolean(countSeconds);
            });


            // Each rejection sets OTPButtonEnable to true, so the next countdown tick re-enables
            // the resend button straight away.
            if (string.IsNullOrEmpty(CustomerMobileNo))
            {
                OTPButtonEnable = true;
                IsMobileNoFieldEnable = true;
                await _pageDialogService.DisplayAlertAsync("Info", "Input valid Mobile Number: " + CustomerMobileNo, "Ok");
            }
            else if (!System.Text.RegularExpressions.Regex.Match(CustomerMobileNo.Trim(), @"^\d+$").Success)
            {
                // Digits only: '01712-345678' and '+8801712345678' stop here because of the hyphen
                // or the plus sign.
                OTPButtonEnable = true;
                IsMobileNoFieldEnable = true;
                await _pageDialogService.DisplayAlertAsync("Info", "Invalid Mobile Number: " + CustomerMobileNo.Trim(), "Ok");
            }
            else if (!System.Text.RegularExpressions.Regex.Match(CustomerMobileNo.Trim(), @"^(?:\+88|0088)?01(?:\d{9})$").Success)
            {
                // The pattern needs 01 followed by nine digits, optionally led by 0088.
                // '01712345678' passes, '0171234567' with ten digits fails here, and
                // '008801712345678' also passes.
                OTPButtonEnable = true;
                IsMobileNoFieldEnable = true;
                await _pageDialogService.DisplayAlertAsync("Info", "Please input valid 11 digit number :" + CustomerMobileNo.Trim(), "Ok");
            }
            else
            {
                // The count of existing subscriptions for the trimmed number goes to
                // ContactNoValidation_Completed, which decides whether a code is sent.
                BusyStatus = "Loading...";
                await InvokeAndReturnAsync(() => _jobService.GetNumOfSUBIDExistByCustomerMobile(CustomerMobileNo.Trim()), ContactNoValidation_Completed);
            }
        }

        /// <summary>
        /// Draws four random bytes from the system cryptographic generator, reads them as an
        /// unsigned 32-bit number, takes it modulo 9000 and adds 1000. The code is therefore 1000
        /// to 9999 and always four digits, which the length test in the OTP setter relies on. For
        /// example, 4294967295 % 9000 is 5295, giving 6295.
        /// </summary>
        public int GenerateOTP()
        {
            using (var rng = RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[4];
                rng.GetBytes(bytes);
                int myRandomNo = 1000 + (int)(BitConverter.ToUInt32(bytes, 0) % 9000);
                return myRandomNo;
            }

        }

         /// <summary>
         /// Last value reported by the Timer model; it starts at 0.
         /// </summary>
         int _valueOfTimer = 0;
        /// <summary>
        /// Cancels both countdowns of the previous code when a new send begins.
        /// </summary>
        CancellationTokenSource _codeTimersCancel;
        /// <summary>
        /// A value of -1 gives empty text; any other value n shows Resend(n), so the starting 0
        /// shows Resend(0).
        /// </summary>
        public string ValueOfTimerText
        {
            get
            {
                if (_valueOfTimer == -1)
                    return string.Empty;
                else return "Resend(" + _valueOfTimer.ToString() + ")";
            }
        }
        /// <summary>
        /// The setter raises both names so the text label updates together with the number.
        /// </summary>
        public int ValueOfTimer
        {
            get
            {
                return _valueOfTimer;
            }
            set
            {
                _valueOfTimer = value;
                RaisePropertiesChanged("ValueOfTimer", "ValueOfTimerText");
            }
        }

        /// <summary>
        /// The checks run in a fixed order and only the first failure is reported, one alert per
        /// tap. After them comes the optional coupon check, and only when that leaves chkFlag false
        /// is the invoice built and posted.
        /// </summary>
        private async Task ExecuteSaveSalesOrder()
        {
            // These are the same patterns the name and address setters use for their colours.
            string nameRegex = "^[a-zA-Z0-9\\s\\.-]*$";
            string specialChar = @"^[a-zA-Z0-9\s\/,;#.-]*$";
            if (_selectedDistrict == null || SelectedThana == null)
            {
                await _pageDialogService.DisplayAlertAsync("Info", "Please select district and Thana", "Ok");
            }
            else if (string.IsNullOrEmpty(CustomerMobileNo) || (CustomerMobileNo.Trim().Length != 11))
            {
                // The trimmed length must be exactly 11, which also guarantees the Substring(0, 3)
                // calls in the next test have enough characters.
                await _pageDialogService.DisplayAlertAsync("Invalid Mobile No.", "Mobile number has to have 11 digits", "Ok");
            }
            else if (!string.IsNullOrEmpty(CustomerMobileNo) && (CustomerMobileNo.Trim().Substring(0, 3) != "013") && (CustomerMobileNo.Trim().Substring(0, 3) != "014") && (CustomerMobileNo.Trim().Substring(0, 3) != "015") && (CustomerMobileNo.Trim().Substring(0, 3) != "016") && (CustomerMobileNo.Trim().Substring(0, 3) != "017") && (CustomerMobileNo.Trim().Substring(0, 3) != "018") && (CustomerMobileNo.Trim().Substring(0, 3) != "019"))
            {
                // Only the prefixes 013 through 019 are accepted; '01212345678' has 11 characters
                // but fails here.
                await _pageDialogService.DisplayAlertAsync("Invalid Mobile No.", "Mobile number is not correct", "Ok");
            }
            else if (string.IsNullOrEmpty(FirstName))
            {
                await _pageDialogService.DisplayAlertAsync("Invalid First Name.", "Please input customer first Name", "Ok");
            }
            else if (!Regex.Match(FirstName, nameRegex).Success)
            {
                await _pageDialogService.DisplayAlertAsync("Invalid First Name.", "Please input valid character in first name", "Ok");
            }
            else if (string.IsNullOrEmpty(LastName))
            {
                await _pageDialogService.DisplayAlertAsync("Invalid Last Name.", "Please input customer last Name", "Ok");
            }
            else if (!Regex.Match(LastName, nameRegex).Success)
            {
                await _pageDialogService.DisplayAlertAsync("Invalid Last Name.", "Please input valid character in last name", "Ok");
            }
            else if (StockType == 0)
            {
                // StockType stays 0 until a CPE lookup returns, so with no CPE picked this alert
                // comes before the CPE alert below.
                await _pageDialogService.DisplayAlertAsync("Info", "You don't have enough balance", "Ok");
            }

            else if (string.IsNullOrEmpty(_landMark))
            {
                // Each address field is checked for presence and then for characters, in the order
                // landmark, road, house.
                await _pageDialogService.DisplayAlertAsync("Info", "Please Insert LandMark", "Ok");
            }
            else if (!Regex.Match(LandMark, specialChar).Success)
            {
                await _pageDialogService.DisplayAlertAsync("Invalid Character", "Please input valid character in Landmark field", "Ok");
            }
            else if (string.IsNullOrEmpty(_roadNo))
            {
                await _pageDialogService.DisplayAlertAsync("Info", "Please Insert Road No", "Ok");
            }
            else if (!Regex.Match(RoadNo, specialChar).Success)
            {
                await _pageDialogService.DisplayAlertAsync("Invalid Character", "Please input valid character in Road field", "Ok");
            }
            else if (string.IsNullOrEmpty(_houseNo))
            {
                await _pageDialogService.DisplayAlertAsync("Info", "Please Insert HouseNo", "Ok");
            }
            else if (!Regex.Match(HouseNo, specialChar).Success)
            {
                await _pageDialogService.DisplayAlertAsync("Invalid Character", "Please input valid character in House field", "Ok");
            }
            else if (RoadNo.Length > 23 || HouseNo.Length > 23 || LandMark.Length > 23)
            {
                // The limit of 23 applies to the untrimmed text of all three fields.
                await _pageDialogService.DisplayAlertAsync("Info", "Road No/ House No or LandMark is too long", "Ok");
            }
            else if (string.IsNullOrEmpty(SelectedGender))
            {
                await _pageDialogService.DisplayAlertAsync("Info", "Please select gender", "Ok");
            }
            else if (string.IsNullOrEmpty(SelectedCPE))
            {
                await _pageDialogService.DisplayAlertAsync("Info", "Please select CPE", "Ok");
            }

            else if (SelectedPackage == null || SelectedPackage.PKID<= 0)
            {
                // A package with a PKID of zero or below counts as no plan.
                await _pageDialogService.DisplayAlertAsync("Info", "Please select Plan", "Ok");
            }
           
            else
            {
                // Any coupon failure sets chkFlag, which stops the save below; with no coupon it
                // stays false.
                bool chkFlag = false;
                #region Coupon section
                if (!string.IsNullOrEmpty(CouponCode))
                {
                    bool isSpace = false;

                    // Any space, even a trailing one, rejects the code before a server call; other
                    // whitespace such as a tab passes this loop.
                    for (int i = 0; i < CouponCode.Length; i++)
                    {
                        if (CouponCode[i] == ' ')
                        {
                            isSpace = true;
                            break;
                        }
                    }
                    if (isSpace)
                    {
                        chkFlag = true;
                        await _pageDialogService.DisplayAlertAsync("Info", "Coupon code should not contain space", "Ok");
                    }
                    else
                    {
                        // Verification stores existence, CouponPKID and the message through
                        // GetCouponVerificationStatus_Completed, and the branches below read those
                        // fields after the await returns.
                        await InvokeAndReturnAsync(() => _dealerService.GetCouponVerificationStatus(CustomerMobileNo.Trim(), CouponCode), GetCouponVerificationStatus_Completed);
                        if (IsCouponCodeExist == true)
                        {
                            // Locks the coupon against this number using the PKID from
                            // verification; a failed lock stops the save and shows the server
                            // message.
                            await InvokeAndReturnAsync(() => _dealerService.GetLockCouponCodeStatus(CustomerMobileNo.Trim(), CouponCode, CouponPKID), GetLockCouponCodeStatus_Completed);
                            if (IsCouponCodeLock == false)
                            {
                                chkFlag = true;
                                await _pageDialogService.DisplayAlertAsync("Info", CouponVerifyMessage, "Ok");
                            }
                        }
                        else if (IsCouponCodeExist == false)
                        {
                            // For an unknown coupon, the server message is shown and nothing is
                            // saved.
                            chkFlag = true;
                            await _pageDialogService.DisplayAlertAsync("Info", CouponVerifyMessage, "Ok");
                        }

                    }
                }
                #endregion
               
                if (chkFlag == false)
                {
                    BusyStatus = "Saving data...";
                    SalesInvoice item = new SalesInvoice();
                    // Enum.Parse needs SelectedGender to be a GenderTypeEnum name; the GenderType
                    // list offers exactly those names.
                    item.Gender = (GenderTypeEnum)Enum.Parse(typeof(GenderTypeEnum), SelectedGender);

                    // No image is sent: all four image names are empty and their data is null.
                    item.ImgNIDFileNameWithExtension = string.Empty;
                    item.ImgNID = null;
                    item.ImgNIDBackFileNameWithExtension = string.Empty;
                    item.ImgNIDBack = null;
                    item.ImgPhotoFileNameWithExtension = string.Empty;
                    item.ImgPhoto = null;
                    item.ImgAcknowledgementFileNameWithExtension = string.Empty;
                    item.ImgAcknowledgement = null;

                    // Writing the ToTitleCase results back runs the FirstName and LastName setters
                    // again, and the billing contact below uses these updated values; the invoice
                    // name joins them with one space.
                    FirstName = FirstName.ToTitleCase();
                    LastName = LastName.ToTitleCase();
                    item.CustomerName = FirstName +" "+ LastName;

                    item.CustomerMobileNo = CustomerMobileNo.Trim();
                    item.NationalID = NationalID;
                    item.DateOfBirth = DateOfBirth;
                    item.DistrictID = SelectedDistrict.PKID;
                    item.ThanaID = SelectedThana.PKID;
                    item.HouseNo = HouseNo;
                    item.RoadNo = RoadNo;
                    // The showroom and the creator come from the DistributorID and PKID of the
                    // signed-in user.
                    item.ShowroomID = User.CurrentUser.DistributorID;
                    item.LandMark = LandMark;
                    item.PackageId = SelectedPackage.PKID;
                    item.CreatedBy = User.CurrentUser.PKID;

                    // Same Enum.Parse rule as gender, against CPEEnum.
                    item.CPE = (CPEEnum)Enum.Parse(typeof(CPEEnum), SelectedCPE);
                    item.CouponCode = CouponCode;
                    // CouponPKID is 0 when no coupon was entered or the code was edited after a
                    // verification, because the CouponCode setter resets it.
                    item.CouponPKID = CouponPKID;

                    // Reads the last known location three times. Each non-null result overwrites
                    // both coordinates, so the last one found is kept, and they stay unset if
                    // every read returns null.
                    for (int i = 0; i < 3; i++)
                    {
                        var location = await Geolocation.GetLastKnownLocationAsync();
                        if (location != null)
                        {
                            item.Longitude = (decimal?)location.Longitude;
                            item.Latitude = (decimal?)location.Latitude;
                        }
                    }

                    item.InvoiceLineItems = new ObservableCollection<InvoiceLineItem>();


                    #region Line Item
                    // A single placeholder line item with zero SKU, quantity and unit carries the
                    // box serial. The collection holds a reference, so serials added after Add
                    // still reach the invoice.
                    InvoiceLineItem lineItem = new InvoiceLineItem();

                    lineItem.SKUID = 0;
                    lineItem.InvoiceQty = 0;
                    lineItem.UnitID = 0;

                    item.InvoiceLineItems.Add(lineItem);

                    lineItem.InvoiceLineItemSerials = new ObservableCollection<InvoiceLineItemSerial>();
                    InvoiceLineItemSerial itemSerial = new InvoiceLineItemSerial();
                    // Trimming writes the result back to StbSl, and a null serial becomes empty
                    // text rather than throwing.
                    StbSl = (StbSl ?? string.Empty).Trim();
                    itemSerial.SerialNo = StbSl;
                    lineItem.InvoiceLineItemSerials.Add(itemSerial);
                    #endregion

                    TokenRquest token = new TokenRquest();
                    token.username = "retailer_test";
                    token.password = "<password>";
                    token.organisation = "LORRAVAN";

                    item.token = token;

                    // The billing object nests a draft subscription. It holds accounts receivable
                    // with the contact, billing address and presentment preferences, then billing
                    // terms, a subscription address, the installed box serial and the chosen
                    // service.
                    Billing b = new Billing();
                    b.token = string.Empty;
                    b.business_classification_code = "CREATE_DRAFT_SUBSCRIPTION";

                    Models.Billing.Subscription s = new Billing.Subscription();

                    Models.Billing.TypeIdentifier t = new Models.Billing.TypeIdentifier();
                    t.alternative_code = "P";
                    s.type_identifier = t;

                    Models.Billing.AccountsReceivable ar = new Billing.AccountsReceivable();
                    ar.action = "NEW";

                    s.accounts_receivable = ar;

                    Models.Billing.ContactInformation c = new Billing.ContactInformation();
                    c.action = "NEW";

                    c.type = "PERSON";
                    c.type = "PERSON";
                    c.first_name = FirstName;
                    c.last_name = LastName;
                    Models.Billing.Demographics de = new Models.Billing.Demographics();
                    // SelectedGender is sent upper-cased, so a value 'Abc' becomes 'ABC'.
                    de.gender = SelectedGender.ToUpper();

                    // The date of birth is split into day, month and year numbers. DateOfBirth
                    // starts at today, so an untouched picker sends today's date.
                    Models.Billing.DateOfBirth db = new Billing.DateOfBirth();
                    db.day = DateOfBirth.Value.Day;
                    db.month = DateOfBirth.Value.Month;
                    db.year = DateOfBirth.Value.Year;

                    de.date_of_birth = db;

                    c.demographics = de;

                    c.address_set = new ObservableCollection<Billing.AddressSet>();
                    // The single home address is marked primary. It uses HouseNo for both
                    // apartment and street number, the thana name as area, the district name as
                    // district and the landmark as municipality; district and thana were required
                    // above.
                    Models.Billing.AddressSet asset = new Billing.AddressSet();
                    asset.apartment_number = HouseNo;
                    asset.area = this.ThanaName;
                    asset.floor = 1;
                    asset.postal_code = " ";
                    asset.street_name = "Street Name";
                    asset.street_number = HouseNo;
                    asset.district = this.DistrictName;
                    asset.town_city = " ";
                    asset.type = "HOME";
                    asset.municipality = LandMark;
                    asset.is_primary = true;
                    c.address_set.Add(asset);

                    c.phone_set = new ObservableCollection<Billing.PhoneSet>();
                    // The trimmed customer mobile number is the only phone, and it is marked
                    // primary.
                    Models.Billing.PhoneSet pset = new Models.Billing.PhoneSet();
                    pset.action = "add";
                    pset.number = CustomerMobileNo.Trim();
                    pset.type = "MOBILE";
                    pset.is_primary = true;
                    c.phone_set.Add(pset);

                    c.email_set = new ObservableCollection<Billing.EmailSet>();
                    Models.Billing.EmailSet eset = new Models.Billing.EmailSet();
                    eset.action = "add";
                    eset.email_address = "test@test.example";
                    eset.type = "PERSONAL";
                    eset.is_primary = true;
                    c.email_set.Add(eset);

                    ar.contact_information = c;

                    Models.Billing.BillingAddress ba = new Billing.BillingAddress();
                    ba.type = "HOME";
                    ba.action = "EXISTING";

                    ar.billing_address = ba;

                    ar.presentment_preferences_set = new ObservableCollection<Billing.PresentmentPreferencesSet>();
                    Models.Billing.PresentmentPreferencesSet pset1 = new Billing.PresentmentPreferencesSet();
                    Models.Billing.PresentmentPreferenceIdentifier ppflag = new Billing.PresentmentPreferenceIdentifier();

                    ppflag.name = "Email";
                    pset1.presentment_preference_identifier = ppflag;
                    pset1.state = "ACTIVE";
                    Models.Billing.Email email = new Billing.Email();
                    email.action = "EXISTING";
                    email.type = "PERSONAL";
                    pset1.email = email;
                    ar.presentment_preferences_set.Add(pset1);

                    s.accounts_receivable = ar;

                    // The agreement date is the device's current time at the moment of saving.
                    Models.Billing.BillingTerms bt = new Models.Billing.BillingTerms();
                    bt.agreement_date = DateTime.Now;
                    Models.Billing.BillingTermSchemeIdentifier btsi = new Billing.BillingTermSchemeIdentifier();
                    btsi.code = "LorraVan Prepaid BT Scheme";
                    bt.billing_term_scheme_identifier = btsi;

                    s.billing_terms = bt;

                    Models.Billing.SubscriptionAddress saddress = new Billing.SubscriptionAddress();
                    saddress.action = "EXISTING";
                    saddress.type = "SAMEASBILLINGADDRESS";
                    s.subscription_address = saddress;
                    b.subscription = s;

                    b.installed_items_set = new ObservableCollection<Billing.InstalledItemsSet>();
                    // The box serial appears here as well as on the invoice line item, so both
                    // carry the same trimmed StbSl.
                    Models.Billing.InstalledItemsSet itemset = new Billing.InstalledItemsSet();
                    Models.Billing.InstalledItemIdentifier inet = new Billing.InstalledItemIdentifier();
                    inet.serial_number = StbSl;
                    itemset.installed_item_identifier = inet;
                    b.installed_items_set.Add(itemset);

                    b.services_set = new ObservableCollection<Billing.ServicesSet>();
                    Models.Billing.ServicesSet servicesset = new Billing.ServicesSet();
                    Models.Billing.ServiceIdentifier Serviceid = new Billing.ServiceIdentifier();

                    // The billing service code is the package Name, while the invoice carries the
                    // package PKID.
                    Serviceid.code = SelectedPackage.Name;
                    servicesset.service_identifier = Serviceid;
                    servicesset.services_distribution_set = new ObservableCollection<Billing.ServicesDistributionSet>();
                    Models.Billing.ServicesDistributionSet sds = new Billing.ServicesDistributionSet();
                    Models.Billing.ProvisioningDistributorIdentifier pdi = new Billing.ProvisioningDistributorIdentifier();
                    pdi.alternative_code = "I";
                    sds.provisioning_distributor_identifier = pdi;
                    servicesset.services_distribution_set.Add(sds);
                    b.services_set.Add(servicesset);

                    item.billing = b;
                    sc = item;
                    // The invoice and its billing object go out in one RetailSaleSave call;
                    // Save_Completed handles the response and the coupon follow-up.
                    await InvokeAndReturnAsync(() => _manifestService.RetailSaleSave(item), Save_Completed);
                }
            }
        }
        private async Task GetToken()
        {
            TokenRquest tr = new TokenRquest();
            tr.username = User.CurrentUser.LoginID;
            tr.password = "##";
            tr.organisation = "LORRAVAN";
            await InvokeAndReturnAsync(() => _billingService.GetToken(tr), GetToken_Completed);
        }
        #endregion
        #region Events
        private async Task getStockByUserID_Completed(decimal stType)
        {
            StockType = stType;
        }

        /// <summary>
        /// Receives the count of subscriptions already on the number. Any previous code and send
        /// time are cleared first, so an old code cannot match after a new request. Three or more
        /// subscriptions reject the number; otherwise a new code is created and sent through the
        /// dealer service.
        /// </summary>
        private async Task ContactNoValidation_Completed(long total)
        {
            GeneratedOTP = OTP = string.Empty;
            OTPCreatedDateTime = null;
            RaisePropertiesChanged("GeneratedOTP", "OTP");
            // A count of 2 sends a code, while a count of 3 asks for another number.
            if (total >= 3)
            {
                OTPButtonEnable = true;
                IsMobileNoFieldEnable = true;
                await _pageDialogService.DisplayAlertAsync("Info", "Please provide another Mobile No!!", "Ok");
            }
            else
            {
                // The assignment inside the initializer stores the new code in GeneratedOTP and
                // puts the same text into the request.
                var item = new DealerAPIRequest
                {
                    DealerId = User.CurrentUser.PKID,
                    DealerLoginId = User.CurrentUser.LoginID,
                    MobileNo = CustomerMobileNo.Trim(),
                    OTP = (GeneratedOTP = GenerateOTP().ToString()),
                    CreatedBy = User.CurrentUser.PKID,
                    CreatedDate = DateTime.Now
                };
                BusyStatus = "Loading...";
                // The send runs through Task.Run rather than InvokeAndReturnAsync, and its HTTP
                // status is handled inline below.
                HttpResponseMessage result = await System.Threading.Tasks.Task.Run(() => _dealerService.CallAPIforDealer(item));

                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // Only an OK status starts the five-minute window, by setting
                    // OTPCreatedDateTime. OTPButtonEnable false makes the running countdown hold
                    // the resend button and mobile field disabled.
                    IsOTPVisible = true;
                    OTPButtonEnable = false;
                    OTPCreatedDateTime = DateTime.Now;
                    IsMobileNoFieldEnable = false;

                    await _pageDialogService.DisplayAlertAsync("Info", "Mobile Verification Code has been sent to the customer", "Ok");
                }
                else if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    // On any failure the entry is hidden and the number can be edited again.
                    // GeneratedOTP keeps the unsent code, but with no send time the OTP setter
                    // will not accept it.
                    IsOTPVisible = false;
                    OTPButtonEnable = true;
                    IsMobileNoFieldEnable = true;
                    
                    await _pageDialogService.DisplayAlertAsync("Not found", "Service Not Available", "Ok");
                }
                else if (result.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    IsOTPVisible = false;
                    OTPButtonEnable = true;
                    IsMobileNoFieldEnable = true;
                    await _pageDialogService.DisplayAlertAsync("Info", "Something went wrong. Contact with System administrator.", "Ok");
                }
                else
                {
                    IsOTPVisible = false;
                    OTPButtonEnable = true;
                    IsMobileNoFieldEnable = true;
                    await _pageDialogService.DisplayAlertAsync("Info", "Server error or Internet Connectivity Problem. Please try again.", "Ok");
                }

            }
            // Raised together at the end so the bindings refresh whichever branch ran.
            RaisePropertiesChanged("IsOTPVisible", "GeneratedOTP", "OTPCreatedDateTime", "IsMobileNoFieldEnable");
        }

        /// <summary>
        /// Replaces the package list with the service result.
        /// </summary>
        private async Task ServicePackages_Completed(ObservableCollection<ServicePackage> objs)
        {
            ServicePackageList = objs;

        }
        private async Task SaveJob_Completed()
        {
            await _pageDialogService.DisplayAlertAsync("Success", "Save Successful", "Ok");
            await base.NavigateBack();
        }

        /// <summary>
        /// Reports the save result and settles the coupon. On OK the coupon is marked as used
        /// against the number and the page goes back; on any other status it is unlocked and the
        /// page stays open so the user can retry.
        /// </summary>
        private async Task Save_Completed(HttpResponseMessage response)
        {
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                await _pageDialogService.DisplayAlertAsync("Success", "Save Successful", "Ok");
                #region Coupon Part
                // CouponPKID above zero means verification found the coupon, and the locked coupon
                // is then recorded as used for this number and code.
                if (CouponPKID > 0 && CouponCode != null)
                {
                    await InvokeAndReturnAsync(() => _dealerService.GetPurchaseUsingCouponStatus(CustomerMobileNo.Trim(), CouponCode, CouponPKID));
                }
                #endregion
                await base.NavigateBack();
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                await _pageDialogService.DisplayAlertAsync("Not found", "Service Not Available", "Ok");
                #region Coupon Part
                if (CouponPKID > 0 && CouponCode != null)
                {
                    // Unlocking lets the same coupon be verified and locked again on the next save
                    // attempt.
                    await InvokeAndReturnAsync(() => _dealerService.GetUnlockCouponCodeStatus(CouponCode, CouponPKID));
                }
                #endregion
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
            {
                // The error body is read as a JSON string, so a body of "abc" with its quotes
                // shows abc in the alert.
                string responseBody = await response.Content.ReadAsStringAsync();
                var error = JsonConvert.DeserializeObject<String>(responseBody);
                await _pageDialogService.DisplayAlertAsync("Error", error, "Ok");
                #region Coupon Part
                if (CouponPKID > 0 && CouponCode != null)
                {
                    await InvokeAndReturnAsync(() => _dealerService.GetUnlockCouponCodeStatus(CouponCode, CouponPKID));
                }
                #endregion
            }
            else
            {
                // Any other status shows its enum name in the message; a 401, for example, shows
                // Type: Unauthorized.
                await _pageDialogService.DisplayAlertAsync("Error", $"Type: {response.StatusCode}, Server error or Internet Connectivity Problem. Please contact with System Administrator.", "Ok");
                #region Coupon Part
                if (CouponPKID > 0 && CouponCode != null)
                {
                    await InvokeAndReturnAsync(() => _dealerService.GetUnlockCouponCodeStatus(CouponCode, CouponPKID));
                }
                #endregion
            }
        }
        private async Task GetToken_Completed(Token token)
        {
            var accessToken = token.data.token;
        }

        #region Coupon
        /// <summary>
        /// A response of true means the coupon exists. The PKID and message are stored either way,
        /// and the PKID feeds the lock call and the invoice.
        /// </summary>
        private async Task GetCouponVerificationStatus_Completed(CouponMessage cpm)
        {
            if (cpm.response == true)
            {
                IsCouponCodeExist = true;
            }
            else
            {
                IsCouponCodeExist = false;
            }
            CouponPKID = cpm.CouponPKID;
            CouponVerifyMessage = cpm.responseMessage;
        }
        /// <summary>
        /// A response of true means the lock succeeded. The message replaces the verification
        /// message and is what the user sees when the lock fails.
        /// </summary>
        private async Task GetLockCouponCodeStatus_Completed(CouponMessage cpm)
        {
            if (cpm.response == true)
            {
                IsCouponCodeLock = true;
            }
            else
            {
                IsCouponCodeLock = false;
            }

            CouponVerifyMessage = cpm.responseMessage;
        }


        #endregion
        #endregion
    }
}
