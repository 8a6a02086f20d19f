/*
 * Code-behind for a content page whose XAML is compiled at build time; its constructor only builds
 * the page from that markup.
 */
using Prism;
using Prism.Ioc;
using VelteTra.ViewModels;
using Prism.Navigation;
using Prism.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Unity;
using VelteTra;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Xamarin.Essentials;
using System.Net.Http;

namespace VelteTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class STBSalesConfirmPage : ContentPage
    {
        public STBSalesConfirmPage()
        {
            // Creates the controls declared in the XAML, so any code added to this constructor
            // must come after this call.
            InitializeComponent();
        }
    }
}
