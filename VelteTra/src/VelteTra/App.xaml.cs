/*
 * Starts the Prism application on Xamarin.Forms. The constructor passes the platform initializer
 * to the base class, and RegisterTypes fills the container with service implementations and pages
 * that can be navigated to. OnInitialized then loads the XAML and opens the login page. Prism
 * calls RegisterTypes before OnInitialized, so the login page is already registered when
 * navigation asks for it by name.
 */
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
using ZalleDor.Services;
using ZalleDor.Services.Concrete;
using ZalleDor.ViewModels;
using ZalleDor.Views;
using VelteTra.ViewModels;
using VelteTra.Views;
using VelteTra.Views.Commission;
using VelteTra.Views.Promotion;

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
            // Loads the resources declared in App.xaml before any page is created, so pages opened
            // afterwards can use them.
            InitializeComponent();

            // Because the method is async void, an exception from this navigation is not returned
            // to Prism.
            await NavigateToLogInPage();
        }

        /// <summary>
        /// The services the view models and pages take, and the pages navigated to by name (the
        /// server's menu names them by class name). A view model is named here where it does not
        /// pair with its page by the Views→ViewModels convention.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Register is transient in Prism: each resolution builds a new service instance, so no
            // state is shared between view models through these services.
            containerRegistry.Register<IUserService, UserService>();
            containerRegistry.Register<IMenuService, MenuService>();
            containerRegistry.Register<IThisSystemService, ThisSystemService>();
            containerRegistry.Register<ITargetService, TargetService>();
            containerRegistry.Register<IBusinessPartnerServcice, BusinessPartnerService>();
            containerRegistry.Register<IDealerService, DealerService>();
            containerRegistry.Register<IEmployeeService, EmployeeService>();
            containerRegistry.Register<IStockTranService, StockTranService>();
            containerRegistry.Register<ICommissionService, CommissionService>();
            containerRegistry.Register<IDistrictService, DistrictService>();
            containerRegistry.Register<IThanaService, ThanaService>();
            containerRegistry.Register<IServicePackageService, ServicePackageService>();
            containerRegistry.Register<IManifestService, ManifestService>();
            containerRegistry.Register<IBillingService, BillingService>();
            containerRegistry.Register<IMyJobService, MyJobService>();
            containerRegistry.Register<ISkuService, SkuService>();

            // NavigationPage is registered so navigation paths can wrap a page in it by name.
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<LogInPage>();
            containerRegistry.RegisterForNavigation<MainPage>();
            containerRegistry.RegisterForNavigation<NotificationPage>();
            containerRegistry.RegisterForNavigation<ResetPassword, ResetPasswordViewModel>();
            containerRegistry.RegisterForNavigation<StockPage, StockPageViewModel>();
            containerRegistry.RegisterForNavigation<STBSalesConfirmPage, STBSalesConfirmPageViewModel>();
            containerRegistry.RegisterForNavigation<CommissionPage, CommissionPageViewModel>();
            containerRegistry.RegisterForNavigation<PromotionPage, PromotionPageViewModel>();
            // With no view model given, the picker pages and the pages above rely on the naming
            // convention to find theirs.
            containerRegistry.RegisterForNavigation<DistrictPickerPage>();
            containerRegistry.RegisterForNavigation<ThanaPickerPage>();
            containerRegistry.RegisterForNavigation<DealerProductSerialsPage>();
        }

        private void TaskScheduler_UnobservedTaskException(
            object sender, 
            UnobservedTaskExceptionEventArgs e)
        {
            // Calls SetObserved only when the exception has not been marked observed already.
            if(e.Observed == false)
            {
                e.SetObserved();
            }
        }

        private async Task NavigateToLogInPage()
        {
            // The key is the class name, which matches the default key RegisterForNavigation used
            // for LogInPage, so a rename stays consistent.
            await NavigationService.NavigateAsync($"{nameof(LogInPage)}");
        }

        /// <summary>
        /// Because it is declared inside App, code outside the class refers to it as
        /// App.ISimCardService.
        /// </summary>
        public interface ISimCardService
        {
            string GetSimCardNumber();
        }

    }
}
