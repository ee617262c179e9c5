using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// About dialog: application name and version, terminal id, end of the update licence, the
    /// recycling threshold, and two switches behind the administrator code (a double tap on the
    /// logo for the device licence, on the name for the debug mode).
    /// </summary>
    public class AboutDialogViewModel : DialogViewModelBase<AboutDialogViewModel>
    {
        string _ExtendedLicenceEndDate;

        public AboutDialogViewModel()
        {
            Title = "A propos";
            // Set before the page binds: the view reads it once. The end date is computed against
            // the terminal id, which an unregistered terminal does not have yet.
            ExtendedLicenceEndDate = string.IsNullOrEmpty(SettingsService.PosMachineId)
                ? string.Empty
                : ASPosMachineManager.GetExtendedLicenceEndDate().ToString("dd/MM/yyyy");
        }

        public string AppName => Appx.AppName;

        public bool IsCarrePAY => SettingsService.IsCarrePAY;

        public string PosMachineId => SettingsService.PosMachineId;

        /// <summary>
        /// Last day the licence allows updates (versions dated after it are refused).
        /// </summary>
        public string ExtendedLicenceEndDate
        {
            get { return _ExtendedLicenceEndDate; }
            set { SetProperty(ref _ExtendedLicenceEndDate, value); }
        }

        /// <summary>
        /// Read and written straight in the settings, so a typed value is kept at once.
        /// </summary>
        public int MaxCountBeforeRecycle
        {
            get { return SettingsService.MaxCountBeforeRecycle; }
            set
            {
                SettingsService.MaxCountBeforeRecycle = value;
                OnPropertyChanged();
            }
        }

        public ICommand CloseCommand => new Command(() => Callback?.Invoke(true, this));

        public ICommand CloseApplicationCommand => new Command(async () =>
        {
            if (await DialogService.ShowConfirmAsync("Fermer l'application ?", "Confirmation", "Oui", "Non"))
                ASPaymentServiceManager.CloseApplication();
        });

        /// <summary>
        /// Switches the terminal to a device licence (the key typed here) or back to the licence
        /// of its machine (no key). The licence is read again at the next check.
        /// </summary>
        public ICommand ToDeviceLicenceCommand => new Command(() => AskAdminCode(() =>
        {
            NavigationService.ShowTextInputDialogAsync("Licence intégrée", "Clé de licence (vide : licence de la machine)", SettingsService.DeviceLicenceLey, async (dialogResult, key) =>
            {
                await NavigationService.CloseDialogAsync(false);
                if (dialogResult != true)
                    return;
                SettingsService.DeviceLicenceLey = key ?? string.Empty;
                SettingsService.IsDeviceLicence = !string.IsNullOrEmpty(key);
                Appx.LicenceReader = null;
                await DialogService.ShowToastAsync(SettingsService.IsDeviceLicence ? "Licence intégrée enregistrée" : "Licence de la machine");
            }, true, false);
        }));

        public ICommand ToDebugModeCommand => new Command(() => AskAdminCode(async () =>
        {
            Appx.DebugMode = !Appx.DebugMode;
            await DialogService.ShowToastAsync(Appx.DebugMode ? "Mode debug activé" : "Mode debug désactivé");
        }));

        /// <summary>
        /// Runs the action once the administrator code of the hour is typed.
        /// </summary>
        void AskAdminCode(Action action)
        {
            NavigationService.ShowPassCodeDialogAsync("Administrateur", "Entrer le code", string.Empty, async (dialogResult, code) =>
            {
                await NavigationService.CloseDialogAsync(false);
                if (dialogResult != true)
                    return;
                if (code == ASPosMachineManager.GetSysAdminCode())
                    action();
                else
                    await DialogService.ShowAlertAsync("Code incorrect", "Administrateur", "Ok");
            }, true);
        }
    }
}
