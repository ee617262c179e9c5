using System;
using System.Globalization;
using System.Reflection;
using JalvoVan.Services;
using JalvoVan.Services.Dependency;
using JalvoVan.Services.Dialog;
using JalvoVan.Services.Navigation;
using JalvoVan.Services.RequestProvider;
using JalvoVan.Services.Settings;
using TinyIoC;
using Xamarin.Forms;

namespace JalvoVan.ViewModels.Base
{
    /// <summary>
    /// Holds the IoC container. The services are registered in the static constructor, so they
    /// are there before the first Resolve (the AS* managers resolve theirs in their own static
    /// constructors). View models are concrete types and are built on demand by the container,
    /// with their constructor arguments (IDependencyService...) resolved.
    /// </summary>
    public static class ViewModelLocator
    {
        private static readonly TinyIoCContainer _container;

        public static readonly BindableProperty AutoWireViewModelProperty =
            BindableProperty.CreateAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), default(bool), propertyChanged: OnAutoWireViewModelChanged);

        public static bool GetAutoWireViewModel(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutoWireViewModelProperty);
        }

        public static void SetAutoWireViewModel(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutoWireViewModelProperty, value);
        }

        static ViewModelLocator()
        {
            _container = new TinyIoCContainer();

            // Services
            _container.Register<ISettingsService, PreferenceSettingsService>().AsSingleton();
            _container.Register<IRequestProvider, RequestProvider>().AsSingleton();
            _container.Register<IDialogService, DialogService>().AsSingleton();
            _container.Register<INavigationService, NavigationService>().AsSingleton();
            _container.Register<IDependencyService, FormsDependencyService>().AsSingleton();
            _container.Register<IOrderService, OrderService>().AsSingleton();
            _container.Register<IPosMachineService, PosMachineService>().AsSingleton();
            _container.Register<ICartService, CartService>().AsSingleton();
            _container.Register<IConfigDataStore, ConfigDataStore>().AsSingleton();
        }

        public static T Resolve<T>() where T : class
        {
            return _container.Resolve<T>();
        }

        public static object Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        /// <summary>
        /// JalvoVan.Views.XView gets JalvoVan.ViewModels.XViewModel as its BindingContext.
        /// </summary>
        private static void OnAutoWireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is Element view) || !(bool)newValue)
                return;

            var viewType = view.GetType();
            var viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            var viewAssemblyName = viewType.GetTypeInfo().Assembly.FullName;
            var viewModelName = string.Format(CultureInfo.InvariantCulture, "{0}Model, {1}", viewName, viewAssemblyName);

            var viewModelType = Type.GetType(viewModelName);
            if (viewModelType == null)
                return;

            // The XAML may already have built its view model through <x.BindingContext>.
            if (view.BindingContext != null && view.BindingContext.GetType() == viewModelType)
                return;

            view.BindingContext = _container.Resolve(viewModelType);
        }
    }
}
