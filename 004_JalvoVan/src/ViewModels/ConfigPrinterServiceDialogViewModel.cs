using System.Collections.Generic;
using System.Windows.Input;
using JalvoVan.Services.Dependency;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Dialog for the printer of the terminal: whether tickets are printed on the embedded (or
    /// Bluetooth) printer, and which paired Bluetooth printer is used. The printer names come from
    /// the platform IPrinterService. Values are written back in OnDisappearing.
    /// </summary>
    public class ConfigPrinterServiceDialogViewModel : DialogViewModelBase<ConfigPrinterServiceDialogViewModel>
    {
        readonly IDependencyService _dependencyService;

        bool _IsCarrePAY;
        bool _UseEmbeddedPrinter;
        List<string> _BluetoothPrinterNames;
        string _SelectedBluetoothPrinterName;

        // Constructor
        public ConfigPrinterServiceDialogViewModel(IDependencyService dependencyService) : base()
        {
            _dependencyService = dependencyService;
            Title = "Imprimante";
        }


        // PAY
        public bool IsCarrePAY { get => _IsCarrePAY; set => SetProperty(ref _IsCarrePAY, value); }


        // --------------------------- System ---------------------------
        public override void OnBackButtonPressed() { Callback?.Invoke(false, this); }

        public override void OnAppearing()
        {
            IsCarrePAY = SettingsService.IsCarrePAY;
            UseEmbeddedPrinter = SettingsService.UseEmbeddedPrinter;

            // The paired devices, with the stored name first when it is no longer paired, so the
            // current choice is always in the list.
            var names = new List<string>();
            var printerService = _dependencyService.Get<IPrinterService>();
            if (printerService != null)
                names.AddRange(printerService.GetBlueToothDevices());
            var stored = SettingsService.BluetoothPrinterName;
            if (!string.IsNullOrEmpty(stored) && !names.Contains(stored))
                names.Insert(0, stored);
            BluetoothPrinterNames = names;
            SelectedBluetoothPrinterName = stored;
        }

        public bool UseEmbeddedPrinter { get => _UseEmbeddedPrinter; set => SetProperty(ref _UseEmbeddedPrinter, value); }
        public List<string> BluetoothPrinterNames { get => _BluetoothPrinterNames; set => SetProperty(ref _BluetoothPrinterNames, value); }
        public string SelectedBluetoothPrinterName { get => _SelectedBluetoothPrinterName; set => SetProperty(ref _SelectedBluetoothPrinterName, value); }


        // --------------------------- Lifecycle ---------------------------
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            SettingsService.UseEmbeddedPrinter = UseEmbeddedPrinter;
            // No selection leaves the stored name unchanged.
            if (SelectedBluetoothPrinterName != null)
                SettingsService.BluetoothPrinterName = SelectedBluetoothPrinterName;
        }

        /// <summary>
        /// This passes true to the callback, while the back button passes false. The settings are
        /// saved in OnDisappearing either way.
        /// </summary>
        public ICommand GoBackwardCommand => new Command(() => { Callback?.Invoke(true, this); });
    }
}
