using Prism;
using Prism.Ioc;
using VelteTra.ViewModels;
using Prism.Navigation;
using Prism.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Enrich.Services;
using Prism.AppModel;
using Prism.Events;
using Prism.Unity;
using Enrich.Domain;
using Enrich.Helpers;
using Enrich.Events;
using Enrich.Services.SQLite;
using Enrich.Adapter.Adapters;
using Enrich.Adapter.Models;
using Enrich.Interface;
using VelteTra;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Enrich.Helpers.Const;
using Enrich.ConstDir;

using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Helpers;
using Mvvm = Enrich.Mvvm;
using Xamarin.Essentials;
using System.Net.Http;
using Velvozo.Mportal.Models.ResponseModel;
using Enrich.Utils;
using Mportal.Reporting.DTO;

namespace VelteTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class STBSalesConfirmPage : ContentPage
    {
        public STBSalesConfirmPage()
        {
            // Must run before any code touches controls named in the XAML, since those fields stay
            // null until it builds the layout; the compiled XAML is loaded here.
            InitializeComponent();
        }
    }
}
