/*
 * Shows whether users connect by code, as a single switch in a modal dialog. OnAppearing loads the
 * value from SettingsService, and the toggle command is the only step that writes it back. The
 * dialog closes through Callback, with true from GoBackwardCommand and false from the back-button
 * override.
 */
using JalvoVan.Services.Dependency;
using JalvoVan.ViewModels.Base;
using System.Windows.Input;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Modal page to display Connection settings
    /// </summary>
    public class UserConnectionSettingsDialogViewModel : DialogViewModelBase<UserConnectionSettingsDialogViewModel>
    {
        private readonly IDependencyService _dependencyService;

        #region Fields

        bool _IsCarrePAY;

        bool _IsUserConnectionByCode;

        #endregion

        /// <summary>
        /// Event triggered when the Back button is pressed.
        /// </summary>
        public override void OnBackButtonPressed()
        {
            // False marks leaving through the back button. Nothing happens if no Callback is
            // assigned.
            Callback?.Invoke(false, this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public UserConnectionSettingsDialogViewModel(IDependencyService dependencyService)
        {
            _dependencyService = dependencyService;
            Title = "Configuration";
        }

        #region Properties

        /// <summary>
        /// IsCarrePAY
        /// </summary>
        public bool IsCarrePAY
        {
            get { return _IsCarrePAY; }
            set { SetProperty(ref _IsCarrePAY, value); }
        }

        public override void OnAppearing()
        {
            IsCarrePAY = SettingsService.IsCarrePAY;

            // Reloaded on each appearance, replacing any value that the toggle command did not
            // store.
            IsUserConnectionByCode = SettingsService.IsUserConnectionByCode;
        }

        /// <summary>
        /// IsUserConnectionByCode
        /// </summary>
        public bool IsUserConnectionByCode
        {
            get { return _IsUserConnectionByCode; }
            set { SetProperty(ref _IsUserConnectionByCode, value); }
        }

        /// <summary>
        /// ToggleIsUserConnectionByCodeCommand
        /// </summary>
        public ICommand ToggleIsUserConnectionByCodeCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Copies the property as it stands when the command runs, so the switch must
                    // update it first.
                    SettingsService.IsUserConnectionByCode = IsUserConnectionByCode;
                });
            }
        }

        public override void OnDisappearing()
        {
            // Only the base handler runs, so IsUserConnectionByCode is not saved on close.
            base.OnDisappearing();

        }

        /// <summary>
        /// Go to secondary menu interface
        /// </summary>
        public ICommand GoBackwardCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // True marks leaving through this command rather than the back button.
                    Callback?.Invoke(true, this);
                });
            }
        }

        #endregion

    }
}
