/*
 * Shows the stock serials for the current employee's dealer store. On a new navigation, Initialize
 * fetches the store id; its callback stores that id and requests the store's Sound-type stock, and
 * the second callback publishes the items and their count. Each step hands off through
 * InvokeAndReturnAsync, so the order is fixed and StoreId is set before the stock request. On back
 * navigation the page navigates back again instead of reloading.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using ZalleDor.Services;
using VelteTra.Components;
using VelteTra.ViewModels;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;

namespace ZalleDor.ViewModels
{
    internal class StockPageViewModel : ViewModelBase
    {
        #region Private Variable
        private IStockTranService _stockTranService;
        private IEmployeeService _empService;
        #endregion
        public StockPageViewModel(IPageDialogService pageDialogService, INavigationService navigationService, IEmployeeService employeeService, IStockTranService stockTranService) : base(pageDialogService, navigationService)

        {
            _empService = employeeService;
            _stockTranService = stockTranService;
        }
        #region Fields
        public string _pageTitle;
        public long _storeId;

        private int _totalCount;
        private ObservableCollection<SKUBatchStockSerial> _itemLists;
        public int _count;
        #endregion

        #region Properties
        /// <summary>
        /// SetProperty already notifies when the value changes; the extra RaisePropertyChanged
        /// notifies even when the value is unchanged.
        /// </summary>
        public string PageTitle { get => _pageTitle; set { SetProperty(ref _pageTitle, value); RaisePropertyChanged(nameof(PageTitle)); } }
        public long StoreId { get => _storeId; set { SetProperty(ref _storeId, value); RaisePropertyChanged(nameof(StoreId)); } }

        public int TotalCount
        {
            get => _totalCount;
            set
            {
                SetProperty(ref _totalCount, value);
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Assigns the value without an equality check and always notifies.
        /// </summary>
        public ObservableCollection<SKUBatchStockSerial> Items { get => _itemLists; set { _itemLists = value; RaisePropertyChanged(); } }

        public int Count { get => _count; set { SetProperty(ref _count, value); RaisePropertyChanged(nameof(Count)); } }
        #endregion

        #region Commands & Parameters
        public DelegateCommand<SKUBatchStockSerial> TapItemCommand => new DelegateCommand<SKUBatchStockSerial>(async (tappedItem) => await ItemTapped(tappedItem));



        #endregion

        #region Methods

        protected override async Task Initialize(NavigationParameters parameters)
        {
            // Only the New and Back modes are handled; any other mode does nothing.
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                PageTitle = "Stock";
                BusyStatus = "Please Wait..";
                await InvokeAndReturnAsync(() => _empService.GetDealerStoreIdByEmployeeId(User.CurrentUser.EmployeeID), GetDealerStoreIdByEmployeeId_Completed);

            }
            else if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                // Arriving here by going back leaves the page at once, so it is never shown again
                // after a later page is popped.
                await NavigateBack();
            }
        }

        private async Task ItemTapped(SKUBatchStockSerial selectedItem)
        {
            
        }

        #region Call Backs
        private async Task GetDealerStoreIdByEmployeeId_Completed(long storeId)
        {
            StoreId = storeId;
            BusyStatus = "Please Wait..";
            // The request uses the storeId argument rather than the StoreId property, and the
            // stock type is fixed to Sound.
            await InvokeAndReturnAsync(() => _stockTranService.GetSkuBatchStockSerialsByStoreId(storeId, StockTypeEnum.Sound), GetSkuBatchStockSerials_Completed);
        }

        private async Task GetSkuBatchStockSerials_Completed(ObservableCollection<SKUBatchStockSerial> items)
        {
            // An empty result leaves Items and Count as they were, which on a fresh page means
            // null and 0.
            if (items.Count != 0)
            {
                this.Items = items.ToObservableCollection();
                this.Count = items.Count;
            }
            
        }
        #endregion
        #endregion
    }
}
