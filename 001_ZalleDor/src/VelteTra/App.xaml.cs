using Prism;
using Prism.Ioc;
using Prism.Unity;
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using VelteTra;
using Xamarin.Essentials;
using ZalleDor.Components;

namespace VelteTra
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// The first thing to be executed when the application starts
        /// </summary>
        public App(IPlatformInitializer initializer)
            : base(initializer)
        {
        }

        protected async override void OnInitialized()
        {
            // Loads the styles and fonts from App.xaml. It must run before navigating, or the
            // login page's StaticResource lookups would fail.
            InitializeComponent();

            await NavigateToMainPage();
        }

        private void TaskScheduler_UnobservedTaskException(
            object sender, 
            UnobservedTaskExceptionEventArgs e)
        {
            if(e.Observed == false)
            {
                e.SetObserved();
            }
        }

        private async Task NavigateToMainPage()
        {
            // nameof keeps this route in step if LogInPage is renamed.
            await NavigationService.NavigateAsync($"{nameof(LogInPage)}");
        }

        public interface ISimCardService
        {
            string GetSimCardNumber();
        }

    }
}
