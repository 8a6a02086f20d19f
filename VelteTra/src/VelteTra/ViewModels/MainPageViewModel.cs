/*
 * Drives the main dashboard for the signed-in user, which is held in the static User.CurrentUser.
 * Initialize records the screen width, publishes the current user, then fetches system info, the
 * menu tiles, the monthly target-versus-achievement figures, the unread notification count and the
 * date of the last sale. Each fetch is awaited in turn, and each is paired with a Completed or
 * Received handler that turns the result into bindable properties. Loading the menu first checks
 * for an app update; that check can send the user to the login page or the store instead of
 * filling the tiles. The remaining commands handle tile taps, notifications, password reset and
 * logout.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using ZalleDor.Services;
using VelteTra.Components;
using VelteTra.ViewModels;
using VelteTra.Models;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace VelteTra.ViewModels
{
    /// <summary>
    /// Every service is injected once through the constructor, while the user-specific IDs are read
    /// from User.CurrentUser at each call, so the current user must be set before any load runs.
    /// </summary>
    public class MainPageViewModel : ViewModelBase
    {
        IMenuService _menuService;
        IThisSystemService _sysService;
        IUserService _userService;
        ITargetService _targetService;
        IBusinessPartnerServcice _businessPartnerService;
        IDealerService _dealerService;

        /// <summary>
        /// Built with the Android application context, so this view model only runs on Android.
        /// </summary>
        UpdateChecker _updateChecker = null;
        private ThisSystem _thisSystem;
        public ThisSystem ThisSystem
        {
            get { return _thisSystem; }
            set { SetProperty(ref _thisSystem, value); }
        }

        /// <summary>
        /// Has no backing field; the UserVM setter raises its change notification whenever the user
        /// is replaced.
        /// </summary>
        public string ServiceType
        {
            get
            {
                if (_userVM.ServiceType == null)
                {
                    return "Please Day Start";
                }
                else
                {
                    return "Day Started";
                }
            }
        }

        private User _userVM;
        /// <summary>
        /// The setter reads ServiceTypeText from the new value, so it must never be given null.
        /// </summary>
        public User UserVM
        {
            get { return _userVM; }
            set
            {
                SetProperty(ref _userVM, value);
                DayStartText = UserVM.ServiceTypeText;
                RaisePropertyChanged(nameof(ServiceType));
            }
        }
        private double _width;
        /// <summary>
        /// Set in Initialize from the main display's width, which Xamarin.Essentials reports in
        /// pixels.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }
        public string UserIcon => IconEnum.UserCircle.ToIcon();

        private ObservableCollection<MenuItem> tileItems;
        public ObservableCollection<MenuItem> TileItems
        {
            get { return tileItems; }
            set { SetProperty(ref tileItems, value);}
        }

        private ObservableCollection<TargetVsAchievement> _currentMonthTargetVsAchievement;

        /// <summary>
        /// These setters assign and notify without an equality check, so every assignment raises
        /// PropertyChanged, even when the value is unchanged.
        /// </summary>
        public ObservableCollection<TargetVsAchievement> CurrentMonthTargetVsAchievements
        {
            get { return _currentMonthTargetVsAchievement; }
            set { _currentMonthTargetVsAchievement = value; 
                RaisePropertyChanged(nameof(CurrentMonthTargetVsAchievements));
            }
        }
        private KPIData _tertiary;
        public KPIData Tertiary
        {
            get { return _tertiary; }
            set { _tertiary = value;
                RaisePropertyChanged(nameof(Tertiary));
            }
        }
        private KPIData _secondary;
        public KPIData Secondary
        {
            get { return _secondary; }
            set { _secondary = value;
                RaisePropertyChanged(nameof(Secondary));
            }
        }
        private KPIData _ldp;
        public KPIData LDP
        {
            get { return _ldp; }
            set { _ldp = value; 
                RaisePropertyChanged(nameof(LDP));
            }
        }
        private long _unReadNotificationCount;
        public long UnReadNotificationCount
        {
            get { return _unReadNotificationCount; }
            set { SetProperty(ref _unReadNotificationCount,value);
                RaisePropertyChanged(nameof(UnReadNotificationCount));
            }
        }
        private int _daysTillLastSale;

        public int DaysTillLastSale
        {
            get { return _daysTillLastSale; }
            set { SetProperty(ref _daysTillLastSale, value);
                RaisePropertyChanged(nameof(DaysTillLastSale));
            }
        }

        public MainPageViewModel(IPageDialogService pageDialogService, INavigationService navigationService, 
            IMenuService menuService, IThisSystemService sysService, IUserService userService, 
            ITargetService targetService, IBusinessPartnerServcice businessPartnerService, IDealerService dealerService) : base(pageDialogService, navigationService)
        {
            _menuService = menuService;
            _sysService = sysService;
            _userService = userService;
            _targetService = targetService;
            _businessPartnerService = businessPartnerService;
            _dealerService = dealerService;
            // The default language is shown and Bangla is hidden; these are plain auto-properties
            // that raise no change notifications.
            IsDefaultLangugageVisible = true;
            IsBanglaLangugageVisible = false;
            _updateChecker = new UpdateChecker(Android.App.Application.Context);

        }
        public bool IsDefaultLangugageVisible { get; set; }

        public bool IsBanglaLangugageVisible { get; set; }

        string retailerVersion = "Live_17_12_2023";
        string askVersion = "Only For STB";
        /// <summary>
        /// The setter trims the incoming value before storing it.
        /// </summary>
        public string RetailerVersion
        {
            get { return retailerVersion; }
            set { SetProperty(ref retailerVersion, value.Trim()); }
        }

        public string ASKVersion
        {
            get { return askVersion; }
            set { SetProperty(ref askVersion, value.Trim()); }
        }
        /// <summary>
        /// The current user is published before any fetch, so the service calls that follow read
        /// IDs from the same User.CurrentUser.
        /// </summary>
        protected override async Task Initialize(NavigationParameters parameters)
        {
            Width = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width;
            UserVM = User.CurrentUser;
            await this.InvokeAndReturnAsync(() =>
            {
                return _sysService.GetThisSystem();
            }, GetThisSystem_Completed);
            // ReloadMenu runs before the remaining fetches, so the update check in
            // MenuItem_Received finishes before the notification count and last-sale date are
            // loaded.
            await ReloadMenu();
            await this.InvokeAndReturnAsync(() =>
            {
                return _targetService.GetCurrentMonthTargeVsAchievement(User.CurrentUser.DistributorID);
            }, GetCurrentMonthTargetVsAchievement_Completed);
            await this.InvokeAndReturnAsync(() =>
            {
                return _businessPartnerService.GetUnreadNumberOfNotification(User.CurrentUser.DistributorID);
            }, GetUnreadNumberOfNotification_Completed);
            await this.InvokeAndReturnAsync(() =>
            {
                return _targetService.GetDaysTillLastSale(User.CurrentUser.DistributorID);
            }, GetDaysTillLastSale_Completed);
        }
        /// <summary>
        /// RefreshCommand also calls this, so a refresh reloads the tiles and the monthly targets
        /// but not the notification count or last-sale date.
        /// </summary>
        private async Task ReloadMenu()
        {
            BusyStatus = "Loading navigation elements";
            await this.InvokeAndReturnAsync(() =>
            {
                return _menuService.Get(User.CurrentUser.PKID);
            }, MenuItem_Received);
            await this.InvokeAndReturnAsync(() =>
            {
                return _targetService.GetCurrentMonthTargeVsAchievement(User.CurrentUser.DistributorID);
            }, GetCurrentMonthTargetVsAchievement_Completed);
        }

        /// <summary>
        /// Receives the menu fetched for the user's PKID; the update check runs before any tiles
        /// are shown.
        /// </summary>
        private async Task MenuItem_Received(ObservableCollection<MenuItem> objs)
        {
            var update = await _updateChecker.CheckForUpdatesAsync();
            if (update == true)
            {
                // The navigation is discarded rather than awaited, so the login page opens while
                // the update prompt is being shown.
                _ = NavigateToUriAsync("LogInPage", true);
                if (await _pageDialogService.DisplayAlertAsync("Info", "Please update your app to latest version?", "Ok", "Cancel"))
                {
                    var appPackageName = "com.velrizo.torvevancpeapp";
                    try
                    {
                        // Tries the store app's market scheme first; if no activity can handle it,
                        // the catch block opens the same listing as a web URL.
                        var uri = "market://details?id=" + appPackageName;
                        Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(uri));
                        // Starting an activity from the application context, rather than from an
                        // activity, needs the NewTask flag on Android.
                        intent.AddFlags(Android.Content.ActivityFlags.NewTask);
                        Android.App.Application.Context.StartActivity(intent);
                    }
                    catch (Android.Content.ActivityNotFoundException)
                    {
                        var url = "https://play.google.com/store/apps/details?id=" + appPackageName;
                        Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(url));
                        intent.AddFlags(Android.Content.ActivityFlags.NewTask);
                        Android.App.Application.Context.StartActivity(intent);
                    }

                    // After the store is opened the tiles stay empty; if the user taps Cancel, the
                    // method ends without loading them.
                    return;
                }
            }
            else
            {
                // Clearing the list first means the bound view sees it emptied before the new
                // collection is assigned; the new list is also saved as the user's menu.
                TileItems = null;
                TileItems = User.CurrentUser.UserMenu = objs.ToObservableCollection();
                // A user with DistributorID 0 keeps the saved menu but sees no tiles.
                if (User.CurrentUser.DistributorID == 0)
                {
                    TileItems = null;
                }
                else if (User.CurrentUser.EmployeeType == 9)
                {
                    // For EmployeeType 9, only tiles whose Id is 11, 14, 16 or 17 are kept, and
                    // the filtered list replaces the stored user menu too.
                    TileItems = User.CurrentUser.UserMenu = TileItems.Where(x => x.Id == 11 || x.Id == 14 || x.Id == 16 || x.Id==17).ToObservableCollection();
                }
                else
                {
                    // Any other employee type gets no tiles and is sent back to the login page
                    // under a new navigation page.
                    TileItems = null;
                    await NavigationService.NavigateAsync("NavigationPage/LogInPage");
                }
            }
            
        }

        async Task ItemTapped(MenuItem tappedItem)
        {
            // A null item or a blank Uri shows an error alert instead of navigating; IsBusy is set
            // only on the navigating path.
            if (tappedItem != null && !string.IsNullOrWhiteSpace(tappedItem.Uri))
            {
                IsBusy = true;
                BusyStatus = "Navigating";
                await NavigateToUriAsync(tappedItem.Uri);
            }
            else
            {
                await _pageDialogService.DisplayAlertAsync("Error", "Page not yet implemented", "Ok");
            }
        }
        async Task GoNotificationPage()
        {
            await NavigateToUriAsync("NotificationPage");
        }
        async Task Logout()
        {
            // Nothing happens unless the user confirms with Ok.
            if (await _pageDialogService.DisplayAlertAsync("Logout", "Sure you want to logout ?", "Ok", "Cancel") == true)
            {

                // The server is told of the logout only when the user is marked online-active;
                // either way the local user is reset before the login page opens.
                if (User.CurrentUser.IsOnlineActive)
                {
                    await _userService.LogOutUser(User.CurrentUser.PKID); 
                }
                User.ResetCurrentUser();
                await NavigateToUriAsync("LogInPage", true);
            }
        }
        async Task ResetPassword()
        {
            await NavigateToUriAsync("ResetPassword");
        }
        async Task GetThisSystem_Completed(ThisSystem thisSys)
        {
            ThisSystem = thisSys;
        }
        /// <summary>
        /// The incoming list is copied into a new collection, and the Tertiary, Secondary and LDP
        /// cards are built from matching entries; an empty list sets the collection to null.
        /// </summary>
        async Task GetCurrentMonthTargetVsAchievement_Completed(ObservableCollection<TargetVsAchievement> currentMonthTargetVsAchievement)
        {
            CurrentMonthTargetVsAchievements = currentMonthTargetVsAchievement.ToObservableCollection();
            if (currentMonthTargetVsAchievement.Count != 0)
            {
                CurrentMonthTargetVsAchievements = currentMonthTargetVsAchievement.ToObservableCollection();
                foreach (var target in CurrentMonthTargetVsAchievements)
                {

                    // If more than one entry has the same type, the last one processed wins,
                    // because each match overwrites the card property.
                    if (target.TargetType == DealerTargetTypeEnum.Tertiary)
                    {
                        KPIData tertiaryKpi = new KPIData();
                        tertiaryKpi.Target = target.Target;
                        tertiaryKpi.Achievement = target.Achievement;

                        // Average is a percentage rounded to two places; for example, achievement
                        // 45 against target 60 gives 75.00, and 1 against 3 gives 33.33. A target
                        // of zero or less skips the division and yields 0.
                        if (target.Target > 0)
                        {
                            decimal performance = ((decimal)target.Achievement / (decimal)target.Target) * 100;
                            tertiaryKpi.Average = Math.Round(performance, 2);
                        }
                        else
                        {
                            tertiaryKpi.Average = decimal.Zero;
                        }
                        Tertiary = tertiaryKpi;

                    }
                    if (target.TargetType == DealerTargetTypeEnum.Secondary)
                    {
                        KPIData secondaryKpi = new KPIData();
                        secondaryKpi.Target = target.Target;
                        secondaryKpi.Achievement = target.Achievement;

                        // Same calculation as the tertiary card, applied to the secondary entry.
                        if (target.Target > 0)
                        {
                            decimal performance = ((decimal)target.Achievement / (decimal)target.Target) * 100;
                            secondaryKpi.Average = Math.Round(performance, 2);
                        }
                        else
                        {
                            secondaryKpi.Average = decimal.Zero;
                        }
                        Secondary = secondaryKpi;

                    }
                    if (target.TargetType == DealerTargetTypeEnum.LDP)
                    {
                        KPIData ldpKpi = new KPIData();
                        ldpKpi.Target = target.Target;
                        ldpKpi.Achievement = target.Achievement;

                        // Same calculation again for the LDP entry, with the same zero-target
                        // guard.
                        if (target.Target > 0)
                        {
                            decimal performance = ((decimal)target.Achievement / (decimal)target.Target) * 100;
                            ldpKpi.Average = Math.Round(performance, 2);
                        }
                        else
                        {
                            ldpKpi.Average = decimal.Zero;
                        }
                        LDP = ldpKpi;
                    }


                }
            }
            else
            {
                // When the list is empty, the card properties keep whatever they held before; only
                // the collection is cleared.
                CurrentMonthTargetVsAchievements = null;
            }
            
        }
        async Task GetUnreadNumberOfNotification_Completed(long count)
        {
            UnReadNotificationCount = count;
        }
        /// <summary>
        /// Counts whole calendar days between the last sale and today in local time, ignoring time
        /// of day.
        /// </summary>
        async Task GetDaysTillLastSale_Completed(DateTime lastSaleDate)
        {
            DateTime currentDate = System.DateTime.Now;
            // For example, a sale at 23:59 yesterday and a check at 00:01 today give 1; a
            // last-sale date later than today gives a negative count.
            int days = (currentDate.Date - lastSaleDate.Date).Days;
            DaysTillLastSale = days;
        }
        /// <summary>
        /// Each command getter builds a new DelegateCommand on every read, so no command instance
        /// or CanExecute state is shared between reads.
        /// </summary>
        public DelegateCommand RefreshCommand
        {
            get
            {
                // Refreshing reloads only the menu and the monthly targets.
                return new DelegateCommand(async () =>
                {
                    await ReloadMenu();
                });
            }
        }
        public DelegateCommand LogoutCommand
        {
            get
            {
                // Logout itself asks for confirmation before anything is cleared.
                return new DelegateCommand(async () =>
                {
                    await Logout();
                });
            }
        }
        public DelegateCommand ResetPasswordCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await ResetPassword();
                });
            }
        }
        /// <summary>
        /// The tapped MenuItem comes in as the command parameter; ItemTapped handles null or a
        /// missing Uri.
        /// </summary>
        public DelegateCommand<MenuItem> TileItemTapCommand
        {
            get
            {
                return new DelegateCommand<MenuItem>(async (tappedItem) =>
                {
                    await ItemTapped(tappedItem);
                });
            }
        }
        public DelegateCommand NotificationCommand
        {
            get
            {
                // Opens the notification page without refreshing UnReadNotificationCount, which
                // updates only when Initialize runs again.
                return new DelegateCommand(async () =>
                {
                    await GoNotificationPage();
                });
            }
        }
    }
}
