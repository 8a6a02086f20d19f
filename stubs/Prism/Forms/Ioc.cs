// Stand-in for Prism.Forms (not served here): the container abstractions the app registers with.
using System;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(Ioc.IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;
    }

    /// <summary>Builds a type with constructor injection; a view model gets its page's navigation service.</summary>
    public interface IContainerProvider
    {
        object Resolve(Type type, INavigationService navigationService = null);
    }

    public static class ContainerLocator
    {
        public static IContainerProvider Container { get; set; }
    }

    public static class ContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) where TView : Page
        {
            PageNavigationService.RegisterPage(name ?? typeof(TView).Name, typeof(TView));
            return registry;
        }

        public static IContainerRegistry RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TView : Page
        {
            ViewModelLocator.Register(typeof(TView), typeof(TViewModel));
            return registry.RegisterForNavigation<TView>(name);
        }
    }
}
