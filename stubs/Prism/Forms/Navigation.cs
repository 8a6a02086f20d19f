// Stand-in for Prism.Forms (not served here): navigation by page names, with parameters and modes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    /// <summary>
    /// Only Back and New exist here, where Prism also has Forward and Refresh.
    /// </summary>
    public enum NavigationMode
    {
        Back,
        New
    }

    public class NavigationParameters : Dictionary<string, object>
    {
        internal NavigationMode Mode { get; set; } = NavigationMode.New;
    }

    public static class NavigationParametersExtensions
    {
        public static NavigationMode GetNavigationMode(this NavigationParameters parameters) => parameters.Mode;
    }

    public interface INavigationAware
    {
        void OnNavigatedFrom(NavigationParameters parameters);

        void OnNavigatedTo(NavigationParameters parameters);
    }

    public interface INavigationService
    {
        Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
    }

    /// <summary>
    /// The navigation service of one page (null: the application's, which sets the main page).
    /// Names push onto the page's NavigationPage, or modally where the page is in none or modal is
    /// asked. Going back pops the page's NavigationPage, else the top modal page.
    /// </summary>
    public class PageNavigationService : INavigationService
    {
        private static readonly Dictionary<string, Type> _pages = new Dictionary<string, Type>();
        private static NavigationParameters _backParameters;
        private readonly Page _page;

        public PageNavigationService(Page page)
        {
            _page = page;
        }

        public static void RegisterPage(string name, Type pageType) => _pages[name] = pageType;

        /// <summary>The page the user sees: the top modal page, or the main page, inside its NavigationPage.</summary>
        private static Page CurrentPage
        {
            get
            {
                var main = Application.Current?.MainPage;
                var page = main?.Navigation.ModalStack.LastOrDefault() ?? main;
                while (page is NavigationPage navigationPage)
                    page = navigationPage.CurrentPage;
                return page;
            }
        }

        public async Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            parameters = parameters ?? new NavigationParameters();
            parameters.Mode = NavigationMode.New;
            // Query strings are not parsed, so a name with one finds no page, and a leading slash
            // is dropped, so an absolute name from a page's service is pushed modally rather than
            // replacing the main page as in Prism.
            var pages = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(CreatePage).ToList();
            for (int i = 1; i < pages.Count; i++)
                await ((NavigationPage)pages[i - 1]).PushAsync(pages[i], false);
            var root = pages[0];
            var target = pages[pages.Count - 1];

            if (_page == null)
                Application.Current.MainPage = root;
            else if (useModalNavigation == true || root is NavigationPage || !(_page.Parent is NavigationPage navigationPage))
                await Application.Current.MainPage.Navigation.PushModalAsync(root, animated);
            else
                await navigationPage.PushAsync(root, animated);

            (_page?.BindingContext as INavigationAware)?.OnNavigatedFrom(parameters);
            (target.BindingContext as INavigationAware)?.OnNavigatedTo(parameters);
        }

        public async Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            parameters = parameters ?? new NavigationParameters();
            parameters.Mode = NavigationMode.Back;
            if (useModalNavigation != true && _page?.Parent is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.Count > 1)
            {
                _backParameters = parameters;
                await navigationPage.PopAsync(animated);
                return true;
            }
            if (Application.Current.MainPage.Navigation.ModalStack.Count == 0)
                return false;
            await Application.Current.MainPage.Navigation.PopModalAsync(animated);
            (_page?.BindingContext as INavigationAware)?.OnNavigatedFrom(parameters);
            (CurrentPage?.BindingContext as INavigationAware)?.OnNavigatedTo(parameters);
            return true;
        }

        private static Page CreatePage(string name)
        {
            if (!_pages.TryGetValue(name, out var pageType))
                throw new InvalidOperationException($"No page is registered for navigation under the name '{name}'.");
            if (typeof(NavigationPage).IsAssignableFrom(pageType))
            {
                var navigationPage = (NavigationPage)Activator.CreateInstance(pageType);
                navigationPage.Popped += OnPopped;
                return navigationPage;
            }
            var page = (Page)ContainerLocator.Container.Resolve(pageType);
            if (page.BindingContext == null)
                ViewModelLocator.AutowireViewModel(page);
            return page;
        }

        /// <summary>A pop, from GoBackAsync or the navigation bar's back arrow, reaches both view models.</summary>
        private static void OnPopped(object sender, NavigationEventArgs e)
        {
            var parameters = _backParameters ?? new NavigationParameters { Mode = NavigationMode.Back };
            _backParameters = null;
            (e.Page.BindingContext as INavigationAware)?.OnNavigatedFrom(parameters);
            (((NavigationPage)sender).CurrentPage.BindingContext as INavigationAware)?.OnNavigatedTo(parameters);
        }
    }
}
