using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using JalvoVan.Services;
using JalvoVan.Services.Dialog;
using JalvoVan.Services.Navigation;
using JalvoVan.Services.Settings;

namespace JalvoVan.ViewModels.Base
{
    /// <summary>
    /// Base of every view model and workflow step: the services, the busy/sync flags, the title
    /// and property change notification.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private bool _IsBusy;
        private bool _IsSync;
        private string _Title = string.Empty;

        public ViewModelBase()
        {
            SettingsService = ViewModelLocator.Resolve<ISettingsService>();
            DialogService = ViewModelLocator.Resolve<IDialogService>();
            NavigationService = ViewModelLocator.Resolve<INavigationService>();
            ConfigDataStore = ViewModelLocator.Resolve<IConfigDataStore>();
        }

        public ISettingsService SettingsService { get; }
        public IDialogService DialogService { get; }
        public INavigationService NavigationService { get; }
        public IConfigDataStore ConfigDataStore { get; }

        /// <summary>
        /// The application state singleton, as an instance property so bindings and derived view
        /// models can write Appx.X.
        /// </summary>
        public Models.Appx Appx => Models.Appx.Instance;

        /// <summary>
        /// True when the connected user has the admin role.
        /// </summary>
        public bool IsAdmin => Models.Appx.Instance.CurrentUser?.IsAdmin ?? false;

        public bool IsBusy
        {
            get { return _IsBusy; }
            set { SetProperty(ref _IsBusy, value); }
        }

        /// <summary>
        /// Set by the sync steps while an order is being sent to the server.
        /// </summary>
        public bool IsSync
        {
            get { return _IsSync; }
            set { SetProperty(ref _IsSync, value); }
        }

        public string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value); }
        }

        /// <summary>
        /// Called by the navigation service with the parameter given to NavigateToAsync or
        /// ShowDialogAsync, before the page is shown.
        /// </summary>
        public virtual Task InitializeAsync(object navigationData)
        {
            return Task.FromResult(false);
        }

        public virtual void OnAppearing()
        {
        }

        public virtual void OnDisappearing()
        {
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var name = (property.Body as MemberExpression)?.Member.Name;
            OnPropertyChanged(name);
        }

        #endregion
    }
}
