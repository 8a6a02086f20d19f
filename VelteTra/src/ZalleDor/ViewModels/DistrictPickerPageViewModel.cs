/*
 * Loads the active districts when the page is first opened and returns the district the user taps
 * to the previous page. Initialize starts the request, and GetDistricts_Completed assigns the
 * result to DistrictList. The DistrictList setter also raises the change for DistrictCount, which
 * is computed from the same list.
 */
using System;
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
    class DistrictPickerPageViewModel : ViewModelBase
    {
        #region Services
        private IDistrictService _districtService;
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="pageDialogService">pageDialogService</param>
        /// <param name="navigationService">navigationService</param>
        /// <param name="districtService">districtService</param>
        public DistrictPickerPageViewModel(IPageDialogService pageDialogService, INavigationService navigationService,
            IDistrictService districtService) : base(pageDialogService, navigationService)
        {
            _districtService = districtService;
        }
        #endregion Services

        protected override async Task Initialize(NavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.New)
            {
                // The load runs only on a new navigation. Coming back to this page by back
                // navigation keeps the list already loaded.
                await InvokeAndReturnAsync<ObservableCollection<District>>(() => _districtService.GetDistricts(string.Empty, string.Empty, StatusEnum.Active),
                                    GetDistricts_Completed, null, showDialog: EnumShowDialog.Yes);
            }
        }

        ObservableCollection<District> _districtLists;

        /// <summary>
        /// DistrictCount has no field of its own. It reads the list each time and returns 0 while
        /// the list is null, for example before the request completes.
        /// </summary>
        public int DistrictCount
        {
            get
            {
                if (_districtLists == null)
                    return 0;

                return _districtLists.Count;
            }
        }

        public ObservableCollection<District> DistrictList
        {
            get => _districtLists;
            set
            {
                _districtLists = value;
                RaisePropertyChanged(nameof(DistrictList));
                // DistrictCount is derived from the list, so its change must be raised here, or a
                // view bound to the count would keep showing the old value.
                RaisePropertyChanged(nameof(DistrictCount));
            }
        }
        #region Tap command
        /// <summary>
        /// ItemTapCommand
        /// </summary>
        public DelegateCommand<District> TapItemCommand =>
            new DelegateCommand<District>(async tappedItem => { await ItemTapped(tappedItem); });

        /// <summary>
        /// ItemTapped
        /// </summary>
        /// <param name="selectedItem">selectedItem</param>
        async Task ItemTapped(District selectedItem)
        {
            // The district is passed under the key "District", and the page that opened this
            // picker must read it under that key.
            var p = new NavigationParameters
            {
                { "District", selectedItem }
            };

            await NavigateBack(p);
        }
        #endregion Tap command

        private async Task GetDistricts_Completed(ObservableCollection<District> dist)
        {
            // Unlike the dealer serials page, there is no empty check here. An empty result
            // replaces the list, and DistrictCount becomes 0.
            DistrictList = dist.ToObservableCollection();
        }
    }
}
