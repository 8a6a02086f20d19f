// Stand-in for Prism.Forms (not served here): BindableBase and the view-model locator.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Gives a page its view model: the one registered for it, else the Views→ViewModels
    /// namespace convention with the "ViewModel" suffix. The view model gets the page's own
    /// navigation service.
    /// </summary>
    public static class ViewModelLocator
    {
        private static readonly Dictionary<Type, Type> _registered = new Dictionary<Type, Type>();

        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool), typeof(ViewModelLocator), false,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    if ((bool)newValue && bindable is Page page)
                        AutowireViewModel(page);
                });

        public static bool GetAutowireViewModel(BindableObject bindable) => (bool)bindable.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject bindable, bool value) => bindable.SetValue(AutowireViewModelProperty, value);

        public static void Register(Type viewType, Type viewModelType) => _registered[viewType] = viewModelType;

        internal static void AutowireViewModel(Page page)
        {
            var viewType = page.GetType();
            // Always appends "ViewModel" and looks only in the view's own assembly, where Prism
            // appends just "Model" to a name already ending in "View".
            if (!_registered.TryGetValue(viewType, out var viewModelType))
                viewModelType = viewType.Assembly.GetType(viewType.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel");
            if (viewModelType != null)
                page.BindingContext = ContainerLocator.Container.Resolve(viewModelType, new PageNavigationService(page));
        }
    }
}
