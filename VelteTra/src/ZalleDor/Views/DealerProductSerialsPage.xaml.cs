/*
 * Loads the sound-type batch stock serials for the dealer store of the current user's employee,
 * binds them to the list, and narrows that list by serial number as search text changes. The
 * constructor starts the load without waiting for it, so the stored collection stays null until
 * the load ends and search does nothing before then.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using ZalleDor.Services;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleDor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealerProductSerialsPage : ContentPage
    {
        IStockTranService _stockTranService;
        IEmployeeService _empService;
        ObservableCollection<SKUBatchStockSerial> SerialItem;

        public DealerProductSerialsPage(IEmployeeService employeeService, IStockTranService stockTranService)
        {
            _empService = employeeService;
            _stockTranService = stockTranService;
            InitializeComponent();
            getData();
        }

        public async void getData()
        {
            // A failed load is shown, not thrown out of this async void method.
            try
            {
                var storeId = await _empService.GetDealerStoreIdByEmployeeId(User.CurrentUser.EmployeeID);
                SerialItem = await _stockTranService.GetSkuBatchStockSerialsByStoreId(storeId, StockTypeEnum.Sound);
                // The full collection stays in SerialItem, so each search filters the whole set
                // rather than the previous result.
                lstMultiple.ItemsSource = SerialItem;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.GetBaseException().Message, "Ok");
            }
        }

        private void Searchbar_Textchange(object sender, TextChangedEventArgs e)
        {
            if (SerialItem == null)
                return;
            // This is a case-insensitive substring match, so "ab" matches "XAB12", and empty text
            // matches every item.
            lstMultiple.ItemsSource = SerialItem.Where(s => s.SKUSerialNo.ToLowerInvariant().Contains(e.NewTextValue.ToLowerInvariant()));
        }
    }
}
