/*
 * Code-behind for a XAML content page; its constructor only loads the compiled markup, and it
 * defines no other behaviour.
 */
using ZalleDor.Components;
using VelteTra.Controls;
using Newtonsoft.Json;
using Prism.Navigation;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleDor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ThanaPickerPage : ContentPage
	{
		public ThanaPickerPage()
		{
			// Builds the page's controls from its XAML; elements named in the markup are null
			// until this runs.
			InitializeComponent();
		}
	}
}
