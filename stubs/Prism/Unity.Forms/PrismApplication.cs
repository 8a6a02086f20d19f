// Stand-in for Prism.Unity.Forms (not served here): the application base on the Unity container.
using System;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            var container = new UnityContainerExtension(new UnityContainer());
            ContainerLocator.Container = container;
            // Only the page dialog service is registered here, while Prism itself also registers
            // its navigation, event aggregator and other required services before RegisterTypes.
            container.Register<IPageDialogService, PageDialogService>();
            NavigationService = new PageNavigationService(null);
            initializer?.RegisterTypes(container);
            RegisterTypes(container);
            OnInitialized();
        }

        protected INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }

    public class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        private readonly IUnityContainer _container;

        public UnityContainerExtension(IUnityContainer container)
        {
            _container = container;
        }

        public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom
        {
            _container.RegisterType<TFrom, TTo>();
            return this;
        }

        public object Resolve(Type type, INavigationService navigationService = null) =>
            navigationService == null
                ? _container.Resolve(type)
                : _container.Resolve(type, new DependencyOverride(typeof(INavigationService), navigationService));
    }
}
