/*
 * Mirrors fifteen boolean settings from SettingsService into bindable properties for a modal
 * dialog. OnAppearing reloads every value each time the page shows. Fourteen toggle commands each
 * copy one property back to SettingsService as soon as they run, and OnDisappearing writes three
 * of them again when the page goes away. The dialog is closed through Callback, with false from
 * the back-button override and true from GoBackwardCommand, passing this instance along with the
 * flag.
 */
using JalvoVan.Services.Dependency;
using JalvoVan.ViewModels.Base;
using System.Windows.Input;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Modal page to display middle settings
    /// </summary>
    public class UserActionSettingsDialogViewModel : DialogViewModelBase<UserActionSettingsDialogViewModel>
    {
        private readonly IDependencyService _dependencyService;

        #region Fields

        /// <summary>
        /// Filled from SettingsService in OnAppearing only; no command or OnDisappearing step in
        /// this class writes it back.
        /// </summary>
        bool _IsCarrePAY;
        /// <summary>
        /// Backing fields for the fourteen switch settings; each stays false until OnAppearing
        /// copies the stored value in.
        /// </summary>
        bool _IsSaniPasseEnabled;
        bool _IsClosedSalesEnabled;
        bool _IsBackOfficeEnabled;
        bool _IsDirEnabled;
        bool _IsLimEnabled;
        bool _IsLimPaymentEnabled;
        bool _IsCashInEnabled;
        bool _IsClaimEnabled;
        bool _IsCartManagementEnabled;
        bool _IsPrintNoteEnabled;
        bool _IsOrderEnabled;
        bool _IsAddNewSalesOrderVisible;
        bool _ShowMySalesOrdersFirst;
        bool _IsHeaderStateViewVisible;

        #endregion

        /// <summary>
        /// Event triggered when the Back button is pressed.
        /// </summary>
        public override void OnBackButtonPressed()
        {
            // False marks leaving through the back button, where GoBackwardCommand passes true.
            // With no Callback assigned, the null-conditional call does nothing and the dialog
            // gets no result.
            Callback?.Invoke(false, this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public UserActionSettingsDialogViewModel(IDependencyService dependencyService)
        {
            _dependencyService = dependencyService;
            // The same title is used by the other settings dialogs in this folder.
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

        /// <summary>
        /// Runs on every appearance, so any in-memory value left from a previous visit is replaced
        /// by what SettingsService holds now. For example, a switch turned on without its toggle
        /// command running shows as off again here if the stored value is still false.
        /// </summary>
        public override void OnAppearing()
        {
            IsCarrePAY = SettingsService.IsCarrePAY;

            IsDirEnabled = SettingsService.IsDirEnabled;
            IsLimEnabled = SettingsService.IsLimEnabled;
            IsLimPaymentEnabled = SettingsService.IsLimPaymentEnabled;
            IsCartManagementEnabled = SettingsService.IsCartManagementEnabled;

            IsSaniPasseEnabled = SettingsService.IsSaniPasseEnabled;
            IsClosedSalesEnabled = SettingsService.IsClosedSalesEnabled;
            IsBackOfficeEnabled = SettingsService.IsBackOfficeEnabled;
            IsCashInEnabled = SettingsService.IsCashInEnabled;
            IsClaimEnabled = SettingsService.IsClaimEnabled;
            IsPrintNoteEnabled = SettingsService.IsPrintNoteEnabled;

            // Order has no effect: each assignment touches only its own property.
            IsOrderEnabled = SettingsService.IsOrderEnabled;

            IsHeaderStateViewVisible = SettingsService.IsHeaderStateViewVisible;
            IsAddNewSalesOrderVisible = SettingsService.IsAddNewSalesOrderVisible;
            ShowMySalesOrdersFirst = SettingsService.ShowMySalesOrdersFirst;
        }
        /// <summary>
        /// IsSaniPasseEnabled
        /// </summary>
        public bool IsSaniPasseEnabled
        {
            get { return _IsSaniPasseEnabled; }
            // Setting the property alone does not persist it; ToggleIsSaniPasseEnabledCommand or
            // OnDisappearing copies it to SettingsService.
            set { SetProperty(ref _IsSaniPasseEnabled, value); }
        }
        /// <summary>
        /// IsClosedSalesEnabled
        /// </summary>
        public bool IsClosedSalesEnabled
        {
            get { return _IsClosedSalesEnabled; }
            set { SetProperty(ref _IsClosedSalesEnabled, value); }
        }
        /// <summary>
        /// IsBackOfficeEnabled
        /// </summary>
        public bool IsBackOfficeEnabled
        {
            get { return _IsBackOfficeEnabled; }
            set { SetProperty(ref _IsBackOfficeEnabled, value); }
        }
        /// <summary>
        /// IsDirEnabled
        /// </summary>
        public bool IsDirEnabled
        {
            get { return _IsDirEnabled; }
            // Persisted only through ToggleIsDirEnabledCommand, because OnDisappearing does not
            // write this one. A change made without the command running is overwritten on the next
            // OnAppearing.
            set { SetProperty(ref _IsDirEnabled, value); }
        }
        /// <summary>
        /// IsLimEnabled
        /// </summary>
        public bool IsLimEnabled
        {
            get { return _IsLimEnabled; }
            set { SetProperty(ref _IsLimEnabled, value); }
        }
        /// <summary>
        /// IsLimPaymentEnabled
        /// </summary>
        public bool IsLimPaymentEnabled
        {
            get { return _IsLimPaymentEnabled; }
            set { SetProperty(ref _IsLimPaymentEnabled, value); }
        }

        /// <summary>
        /// IsCashInEnabled
        /// </summary>
        public bool IsCashInEnabled
        {
            get { return _IsCashInEnabled; }
            set { SetProperty(ref _IsCashInEnabled, value); }
        }

        /// <summary>
        /// IsClaimEnabled
        /// </summary>
        public bool IsClaimEnabled
        {
            get { return _IsClaimEnabled; }
            set { SetProperty(ref _IsClaimEnabled, value); }
        }
        /// <summary>
        /// IsCartManagementEnabled
        /// </summary>
        public bool IsCartManagementEnabled
        {
            get { return _IsCartManagementEnabled; }
            set { SetProperty(ref _IsCartManagementEnabled, value); }
        }
        /// <summary>
        /// IsPrintNoteEnabled
        /// </summary>
        public bool IsPrintNoteEnabled
        {
            get { return _IsPrintNoteEnabled; }
            set { SetProperty(ref _IsPrintNoteEnabled, value); }
        }
        /// <summary>
        /// IsOrderEnabled
        /// </summary>
        public bool IsOrderEnabled
        {
            get { return _IsOrderEnabled; }
            set { SetProperty(ref _IsOrderEnabled, value); }
        }

        /// <summary>
        /// IsAddNewSalesOrderVisible
        /// </summary>
        public bool IsAddNewSalesOrderVisible
        {
            get { return _IsAddNewSalesOrderVisible; }
            set { SetProperty(ref _IsAddNewSalesOrderVisible, value); }
        }
        /// <summary>
        /// ShowMySalesOrdersFirst
        /// </summary>
        public bool ShowMySalesOrdersFirst
        {
            get { return _ShowMySalesOrdersFirst; }
            set { SetProperty(ref _ShowMySalesOrdersFirst, value); }
        }
        /// <summary>
        /// IsHeaderStateViewVisible
        /// </summary>
        public bool IsHeaderStateViewVisible
        {
            get { return _IsHeaderStateViewVisible; }
            set { SetProperty(ref _IsHeaderStateViewVisible, value); }
        }

        /// <summary>
        /// Toggle command for IsHeaderStateViewVisible
        /// </summary>
        public ICommand ToggleIsHeaderStateViewVisibleCommand
        {
            // A new Command is built on every read of the property, so each binding that reads it
            // gets its own instance.
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Copies whatever the property holds when the command runs. The property must
                    // already carry the new switch state, or the old value is stored again.
                    SettingsService.IsHeaderStateViewVisible = IsHeaderStateViewVisible;
                });
            }
        }
        /// <summary>
        /// Toggle command for IsAddNewSalesOrderVisible
        /// </summary>
        public ICommand ToggleIsAddNewSalesOrderVisibleCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    SettingsService.IsAddNewSalesOrderVisible = IsAddNewSalesOrderVisible;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings ShowMySalesOrdersFirst
        /// </summary>
        public ICommand ToggleShowMySalesOrdersFirstCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    SettingsService.ShowMySalesOrdersFirst = ShowMySalesOrdersFirst;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsDirEnabled
        /// </summary>
        public ICommand ToggleIsDirEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Without this immediate write the change would be lost, since OnDisappearing
                    // skips IsDirEnabled.
                    SettingsService.IsDirEnabled = IsDirEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsLimEnabled
        /// </summary>
        public ICommand ToggleIsLimEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    SettingsService.IsLimEnabled = IsLimEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsLimPaymentEnabled
        /// </summary>
        public ICommand ToggleIsLimPaymentEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Stored independently of IsLimEnabled; neither command reads or changes the
                    // other.
                    SettingsService.IsLimPaymentEnabled = IsLimPaymentEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsCashInEnabled
        /// </summary>
        public ICommand ToggleIsCashInEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Like the other toggles, this writes only one setting and leaves the rest of
                    // SettingsService untouched.
                    SettingsService.IsCashInEnabled = IsCashInEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsPrintNoteEnabled
        /// </summary>
        public ICommand ToggleIsPrintNoteEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    SettingsService.IsPrintNoteEnabled = IsPrintNoteEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsClaimEnabled
        /// </summary>
        public ICommand ToggleIsClaimEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    SettingsService.IsClaimEnabled = IsClaimEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings SaniPasse
        /// </summary>
        public ICommand ToggleIsSaniPasseEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Stores the value at once. OnDisappearing later writes the same property
                    // again, so the final stored value is whatever the property holds when the
                    // page closes.
                    SettingsService.IsSaniPasseEnabled = IsSaniPasseEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsClosedSalesEnabled
        /// </summary>
        public ICommand ToggleIsClosedSalesEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    SettingsService.IsClosedSalesEnabled = IsClosedSalesEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsBackOfficeEnabled
        /// </summary>
        public ICommand ToggleIsBackOfficeEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    SettingsService.IsBackOfficeEnabled = IsBackOfficeEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsCartManagementEnabled
        /// </summary>
        public ICommand ToggleIsCartManagementEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Only this command persists IsCartManagementEnabled; OnDisappearing leaves it
                    // out.
                    SettingsService.IsCartManagementEnabled = IsCartManagementEnabled;
                });
            }
        }

        /// <summary>
        /// Toggle command for UserActionSettings IsOrderEnabled
        /// </summary>
        public ICommand ToggleIsOrderEnabledCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Only this command persists IsOrderEnabled; OnDisappearing leaves it out.
                    SettingsService.IsOrderEnabled = IsOrderEnabled;
                });
            }
        }

        /// <summary>
        /// Only three of the fifteen properties are written here. The other switch settings depend
        /// on their toggle commands, and IsCarrePAY is never written.
        /// </summary>
        public override void OnDisappearing()
        {
            // The base handler runs first, before any settings are written.
            base.OnDisappearing();

            // These three are saved on close even if their toggle commands never ran, so a changed
            // switch still reaches SettingsService.
            SettingsService.IsSaniPasseEnabled = IsSaniPasseEnabled;
            SettingsService.IsClosedSalesEnabled = IsClosedSalesEnabled;
            SettingsService.IsBackOfficeEnabled = IsBackOfficeEnabled;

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
                    // True separates this exit from OnBackButtonPressed, which passes false; both
                    // hand over this instance with its current property values.
                    Callback?.Invoke(true, this);
                });
            }
        }

        #endregion

    }
}
