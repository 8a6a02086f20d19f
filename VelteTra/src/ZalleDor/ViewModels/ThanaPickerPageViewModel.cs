/*
 * Lets the user pick a thana within a district passed in by the previous page. On a new navigation
 * with a non-null "District" parameter, Initialize loads that district's thanas by its PKID, and
 * the callback stores them in ThanaList. Tapping a thana navigates back with it under the "Thana"
 * key for the caller to read.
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

namespace ZalleDor.ViewModels
{
    internal class ThanaPickerPageViewModel : ViewModelBase
    {
        private IThanaService _thanaService;
        private District _selectedDistrict;
        private ObservableCollection<Thana> _thanaLists;
        public ThanaPickerPageViewModel(IPageDialogService pageDialogService, INavigationService navigationService, IThanaService thanaService) : base(pageDialogService, navigationService)
        {
            _thanaService = thanaService;
        }

        protected override async Task Initialize(NavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                // Without the "District" key, or with a null value, no request is made, so
                // ThanaList stays null and ThanaCount reads 0.
                if (parameters.ContainsKey("District"))
                {
                    // The cast throws InvalidCastException if the value under "District" is not a
                    // District.
                    SelectedDistrict = (District)parameters["District"];

                    if (SelectedDistrict != null)
                    {
                        await InvokeAndReturnAsync(() => _thanaService.GetThanaByDistrict(SelectedDistrict.PKID), GetThanaByDistrict_Completed);
                    }
                }
            }
        }

        #region Properties
        public District SelectedDistrict
        {
            get => _selectedDistrict;
            set { _selectedDistrict = value; RaisePropertyChanged(nameof(SelectedDistrict)); }
        }
        /// <summary>
        /// Computed from the list, and 0 while the list is null. It has no field of its own, so the
        /// ThanaList setter raises its change notification.
        /// </summary>
        public int ThanaCount
        {
            get
            {
                if (_thanaLists == null)
                    return 0;

                return _thanaLists.Count;
            }
        }

        public ObservableCollection<Thana> ThanaList { get => _thanaLists; set { _thanaLists = value; RaisePropertyChanged(nameof(ThanaList)); RaisePropertyChanged(nameof(ThanaCount)); } }
        #endregion

        #region Commands
        public DelegateCommand<Thana> TapItemCommand => new DelegateCommand<Thana>(async (tappedItem) => await ItemTapped(tappedItem));

        #endregion

        #region Methods
        private async Task ItemTapped(Thana selectedItem)
        {
            NavigationParameters nvP = new NavigationParameters();
            nvP.Add("Thana", selectedItem);
            await NavigateBack(nvP);
        }
        #endregion

        #region Callbacks
        private async Task GetThanaByDistrict_Completed(ObservableCollection<Thana> dist)
        {
            ThanaList = dist.ToObservableCollection();
        }
        #endregion
    }
}
