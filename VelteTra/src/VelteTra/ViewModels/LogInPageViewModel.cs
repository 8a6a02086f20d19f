/*
 * Backs the login page. It holds the typed credentials, signs the user in through the user service
 * and sends the user to the next page. After a successful login, IsValidated checks the installed
 * app version, then whether a password change is required, then whether GPS is enabled. Only then
 * does it open the main page, store the credentials in secure storage and send the device location
 * to the server. The constructor also hands the navigation service to the shared idle-session
 * tracker, and Initialize offers to close the app when the page is reached by back navigation.
 */
using System;
using System.Threading.Tasks;
using ZalleDor.Components;
using ZalleDor.Models;
using ZalleDor.Services;
using VelteTra.Components;
using VelteTra.Models;
using VelteTra.Services.Interface;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Prism.Unity;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace VelteTra.ViewModels
{
    public class LogInPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Display strings for the version labels shown on the login page.
        /// </summary>
        private string dsrVersion = "For Debugging";
        private string retailerVersion = "Live_17_12_2023";
        private string askVersion = "Only For STB";
        private string wfmsVersion = "Only For STB";

        private IUserService _userService;
        private UpdateChecker _updateChecker;


        public LogInPageViewModel(
            IPageDialogService pageDialogService,
            INavigationService navigationService,
            IUserService userService
            ) : base(pageDialogService, navigationService)
        {
            _userService = userService;

            IsDefaultLangugageVisible = true;
            IsBanglaLangugageVisible = false;

            // Runs after the base constructor, so the navigation service passed to the base is
            // already available to the idle-session tracker.
            NavigateToViewFromIdleSessionManager();

            _updateChecker = new UpdateChecker(Android.App.Application.Context);


        }

        /// <summary>
        /// Back navigation here means the user has returned to the login page. Confirming the
        /// dialog closes the app through the platform-specific ICloseApplication service.
        /// </summary>
        protected override async Task Initialize(NavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                if (await _pageDialogService.DisplayAlertAsync("Logged Out!", "Do you want to close the app?", "Ok",
                    "Cancel"))
                {
                    DependencyService.Get<ICloseApplication>().closeApplication();
                }
            }
            await Task.Delay(3);
        }


        public bool IsDefaultLangugageVisible { get; set; }

        public bool IsBanglaLangugageVisible { get; set; }

        public string DSRVersion
        {
            get => dsrVersion;
            // Each string setter calls Trim on the incoming value, so setting any of these
            // properties to null throws a NullReferenceException.
            set => SetProperty(ref dsrVersion, value.Trim(), nameof(DSRVersion));
        }

        public string RetailerVersion
        {
            get => retailerVersion;
            set => SetProperty(ref retailerVersion, value.Trim(), nameof(RetailerVersion));
        }

        public string ASKVersion
        {
            get => askVersion;
            set => SetProperty(ref askVersion, value.Trim(), nameof(ASKVersion));
        }

        public string WFMSVersion
        {
            get => wfmsVersion;
            set => SetProperty(ref wfmsVersion, value.Trim(), nameof(WFMSVersion));
        }


        private string userName;
        public string UserName
        {
            get => userName;
            set => SetProperty(ref userName, value.Trim(), nameof(UserName));
        }

        private string password;
        public string Password
        {
            get => password;
            set => SetProperty(ref password, value.Trim(), nameof(Password));
        }

        private long _employeeId;

        public long EmployeeId
        {
            get { return _employeeId; }
            set
            {
                SetProperty(ref _employeeId, value, nameof(EmployeeId));
                RaisePropertyChanged(nameof(_employeeId));
            }
        }

        private string _deviceId;

        public string DeviceId
        {
            get { return _deviceId; }
            set { SetProperty(ref _deviceId, value.Trim(), nameof(DeviceId)); }
        }

        /// <summary>
        /// The command is created again on each read. Its CanExecute follows IsEnabled, so the
        /// login button is disabled whenever IsEnabled is false.
        /// </summary>
        public DelegateCommand LoginCommand => new DelegateCommand(async () => { await Login(); })
            .ObservesCanExecute(() => IsEnabled);

        private async Task Login()
        {
            BusyStatus = "Authenticating";
            // Login returns a bool, which is passed to IsValidated as the valid argument.
            await InvokeAndReturnAsync(() => _userService.Login(UserName, Password), IsValidated);
        }

        /// <summary>
        /// Each check stops the flow with a dialog or a redirect, so the main page is reached only
        /// when the version check passes, no password change is pending and GPS is on.
        /// </summary>
        private async Task IsValidated(bool valid)
        {
            if (valid)
            {
                // A true result from the update checker means the installed version does not
                // match, and login goes no further.
                if (await _updateChecker.CheckForLatestAppWork())
                {
                    await _pageDialogService.DisplayAlertAsync("Error",
                        "App does not match with current version", "Ok");
                }
                else
                {
                    bool resultChangePassword = await _userService.GetChangePasswordStatus(UserName);

                    if (resultChangePassword)
                    {
                        await NavigationService.NavigateAsync("NavigationPage/ResetPassword");
                    }
                    else
                    {
                        LocationService locationService = new LocationService(Android.App.Application.Context);


                        if (!locationService.IsGPsLocationEnabled())
                        {
                            await _pageDialogService.DisplayAlertAsync("Error", "Please enable your GPS location",
                                "Ok");
                        }
                        else
                        {
                            // Navigation happens before the credentials are stored and the
                            // location is read, so the main page opens even if those later steps
                            // take time.
                            await NavigationService.NavigateAsync("NavigationPage/MainPage");

                            await SecureStorage.SetAsync("StoreUserName", UserName);
                            await SecureStorage.SetAsync("StorePassword", Password);

                            DayStart dayStart = await locationService.LocationData();

                            // A null location result skips the upload. Otherwise the record is
                            // stamped with the logged-in employee's ID before it is saved.
                            if (dayStart != null)
                            {
                                dayStart.EmployeeID = User.CurrentUser.EmployeeID;
                                _userService.SaveLongitudeAndLatitude(dayStart);
                            }
                        }
                    }
                }
            }
            else
            {
                await _pageDialogService.DisplayAlertAsync("Error", "User cannot be authenticated", "Ok");
            }
        }


        /// <summary>
        /// Writes the backing fields directly, so no property-change notification is raised for
        /// EmployeeId or DeviceId.
        /// </summary>
        private async Task GetDeviceIdInfo_Completed(DeviceIdInfo deviceInfo)
        {
            _employeeId = deviceInfo.EmployeeId;
            _deviceId = deviceInfo.DeviceId;
        }

        #region idle timeout mechanism

        public void NavigateToViewFromIdleSessionManager()
        {
            // IdleSessionManager is a shared singleton, so this replaces the navigation service
            // used by any earlier tracking.
            IdleSessionManager.Instance.NavigationService = NavigationService; // set this from the constructor ;
            IdleSessionManager.Instance.StartTrackSessionAsync();
        }

        #endregion idle timeout mechanism
    }
}
