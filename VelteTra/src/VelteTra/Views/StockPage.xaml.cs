using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleDor.Models;
using ZalleDor.Services;
using System.Collections.ObjectModel;

namespace VelteTra.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StockPage : ContentPage
	{
		IStockTranService _stockTranService;
		IEmployeeService _empService;
		/// <summary>
		/// Holds the full load so each search filters all serials, not the last result.
		/// </summary>
		ObservableCollection<SKUBatchStockSerial> SerialItem;
		public StockPage(IEmployeeService employeeService, IStockTranService stockTranService)
		{
			_empService = employeeService;
			_stockTranService = stockTranService;
			InitializeComponent();
			getViewModelData();
		}
		/// <summary>
		/// Runs unawaited from the constructor; the list fills only once both lookups finish. A
		/// failed load is shown, not thrown out of this async void method.
		/// </summary>
		public async void getViewModelData()
		{
			try
			{
				var storeId = await _empService.GetDealerStoreIdByEmployeeId(User.CurrentUser.EmployeeID);
				SerialItem = await _stockTranService.GetSkuBatchStockSerialsByStoreId(storeId, ZalleDor.Components.StockTypeEnum.Sound);
				lstMultiple.ItemsSource = SerialItem;
			}
			catch (Exception ex)
			{
				await DisplayAlert("Error", ex.GetBaseException().Message, "Ok");
			}
		}

		void Searchbar_Textchange(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
		{
			// SerialItem stays null until the load has finished, so text typed before then filters
			// nothing.
			if (SerialItem == null)
				return;
			// Lowercasing both sides makes matching case-insensitive; empty text matches every
			// serial.
			lstMultiple.ItemsSource = SerialItem.Where(s => s.SKUSerialNo.ToLowerInvariant().Contains(e.NewTextValue.ToLowerInvariant()));
		}
	}
}
