/*
 * Shows the serials held in the current user's dealer store and returns the one the user picks to
 * the page that opened this one. On a new navigation, Initialize asks for the store id of the
 * current employee. Its completion callback stores that id and starts a second request for the
 * store's serials of stock type Sound. That request's callback fills Items and Count. Tapping a
 * row navigates back with the chosen serial, and arriving here by back navigation passes straight
 * back again.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ZalleDor.Components;
using ZalleDor.Models;
using ZalleDor.Services;
using VelteTra.ViewModels;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace ZalleDor.ViewModels
{
    class DealerProductSerialsPageViewModel : ViewModelBase
    {
        #region Services
        private IStockTranService _stockTranService;
        private IEmployeeService _empService;
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="pageDialogService">pageDialogService</param>
        /// <param name="navigationService">navigationService</param>
        /// <param name="employeeService">employeeService</param>
        /// <param name="stockTranService">stockTranService</param>
        public DealerProductSerialsPageViewModel(IPageDialogService pageDialogService, INavigationService navigationService,
            IEmployeeService employeeService,
            IStockTranService stockTranService) : base(pageDialogService, navigationService)
        {
            _empService = employeeService;
            _stockTranService = stockTranService;
        }
        #endregion Services

        protected override async Task Initialize(NavigationParameters parameters)
        {
            // Only a new navigation loads data. Back mode is handled below, and any other
            // navigation mode does nothing.
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                PageTitle = "Serials In Hand";

                BusyStatus = "Please Wait..";
                // The two requests are chained through callbacks, so the serial list is requested
                // only after GetDealerStoreIdByEmployeeId_Completed has received a store id.
                await InvokeAndReturnAsync
                (
                    () => _empService.GetDealerStoreIdByEmployeeId(Models.User.CurrentUser.EmployeeID),
                    GetDealerStoreIdByEmployeeId_Completed,
                    null, showDialog: EnumShowDialog.Yes
                );
            }
            else if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                // Reaching this page again by going back from a page above it does not show the
                // list again. Control goes straight on to the previous page, with no parameters.
                await NavigateBack();
                return;
            }
        }

        #region -- Public properties --
        public string _pageTitle;
        /// <summary>
        /// Page title
        /// </summary>
        public string PageTitle
        {
            get => _pageTitle;
            set
            {
                SetProperty(ref _pageTitle, value);
                RaisePropertyChanged(nameof(PageTitle));
            }
        }

        public long _storeId;
        /// <summary>
        /// storeId
        /// </summary>
        public long StoreId
        {
            get => _storeId;
            set
            {
                SetProperty(ref _storeId, value);
                RaisePropertyChanged(nameof(StoreId));
            }
        }

        private ObservableCollection<SKUBatchStockSerial> _itemLists;
        /// <summary>
        /// Item lists
        /// </summary>
        public ObservableCollection<SKUBatchStockSerial> Items
        {
            get => _itemLists;
            set
            {
                // There is no equality check, so every assignment raises the change notification,
                // even when the same instance is assigned again.
                _itemLists = value;
                RaisePropertyChanged(nameof(Items));
            }
        }

        /// <summary>
        /// Holds the size of the last non-empty load. It stays 0 when the store has no serials.
        /// </summary>
        public int _count;
        /// <summary>
        /// Count
        /// </summary>
        public int Count
        {
            get { return _count; }
            set
            {
                SetProperty(ref _count, value);
                RaisePropertyChanged(nameof(Count));
            }
        }

        #endregion Public properties

        #region Tap command
        /// <summary>
        /// ItemTapCommand
        /// </summary>
        public DelegateCommand<SKUBatchStockSerial> TapItemCommand =>
            new DelegateCommand<SKUBatchStockSerial>(async tappedItem => { await ItemTapped(tappedItem); });

        /// <summary>
        /// ItemTapped
        /// </summary>
        /// <param name="selectedItem">selectedItem</param>
        async Task ItemTapped(SKUBatchStockSerial selectedItem)
        {
            // The receiving page must read the serial under this exact key, "SkuBatchStockSerial".
            var p = new NavigationParameters();
            p.Add("SkuBatchStockSerial", selectedItem);

            await NavigateBack(p);
        }
        #endregion Tap command

        #region -- Private helpers --

        private async Task GetDealerStoreIdByEmployeeId_Completed(long storeId)
        {
            // The id is kept on the view model before the second request starts, so the UI can
            // bind to it while the serials are still loading.
            StoreId = storeId;
            BusyStatus = "Please Wait..";
            // The stock type argument limits the request to serials of type Sound in this store.
            await InvokeAndReturnAsync<ObservableCollection<SKUBatchStockSerial>>(() => _stockTranService.GetSkuBatchStockSerialsByStoreId(storeId, StockTypeEnum.Sound),
                                GetSkuBatchStockSerials_Completed, null, showDialog: EnumShowDialog.Yes);
        }

        private async Task GetSkuBatchStockSerials_Completed(ObservableCollection<SKUBatchStockSerial> items)
        {
            // An empty result leaves Items and Count as they were: null and 0 on the first load.
            // For example, a store with no Sound serials shows an empty list and a count of 0.
            if (items.Count != 0)
            {
                Items = items.ToObservableCollection();
                Count = items.Count;
            }
        }

        #endregion -- Private helpers --
    }
}
