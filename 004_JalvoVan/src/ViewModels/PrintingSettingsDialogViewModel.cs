/*
 * Backs a printing settings dialog with three choices: receipt printer selection mode, default
 * shared receipt printer and preparation profile. OnAppearing builds the mode list with the stored
 * value first and duplicates dropped by Distinct. When Appx.IsConfigObjectLoaded is true, the
 * printer and profile lists come from the system configuration managers; otherwise each holds only
 * the stored id. OnDisappearing writes the three ids back, skipping the printer when none is
 * selected. The dialog closes through Callback, with false from the back button and true from
 * GoBackwardCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Services.Dependency;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// String-keyed tuples carry an id in Item1 and a label in Item2; int-keyed ones carry the raw
    /// enum value.
    /// </summary>
    public class PrintingSettingsDialogViewModel : DialogViewModelBase<PrintingSettingsDialogViewModel>
    {
        readonly IDependencyService _dependencyService;

        bool _IsCarrePAY;

        List<Tuple<string, string>> _PreparationProfils;
        Tuple<string, string> _SelectedPreparationProfil;

        List<Tuple<string, string>> _SharedReceiptPrinters;
        Tuple<string, string> _SelectedSharedReceiptPrinter;

        List<Tuple<int, string>> _ReceiptPrinterSelectionModes;
        Tuple<int, string> _SelectedReceiptPrinterSelectionMode;

        
        // Constructor
        public PrintingSettingsDialogViewModel(IDependencyService dependencyService) : base()
        {
            _dependencyService = dependencyService;
            Title = "Configuration";
        }


        // PAY
        public bool IsCarrePAY { get => _IsCarrePAY; set => SetProperty(ref _IsCarrePAY, value); }

        
        // --------------------------- System ---------------------------
        public override void OnBackButtonPressed() { Callback?.Invoke(false, this); }

        public override void OnAppearing()
        {
            // PAY
            IsCarrePAY = SettingsService.IsCarrePAY;


            // --------------------------- ReceiptPrinterSelectionMode ---------------------------
            List<Tuple<int, string>> _ReceiptPrinterSelectionModes = new List<Tuple<int, string>>();
            // Three fixed modes: a stored int matching one of them leaves three entries after
            // Distinct, any other int four.
            var selected = new Tuple<int, string>(SettingsService.ReceiptPrinterSelectionMode, ((EReceiptPrinterSelectionMode)SettingsService.ReceiptPrinterSelectionMode).GetDisplayName());
            _ReceiptPrinterSelectionModes.Add(selected);
            _ReceiptPrinterSelectionModes.Add(new Tuple<int, string>((int)EReceiptPrinterSelectionMode.MasterMachine, EReceiptPrinterSelectionMode.MasterMachine.GetDisplayName()));
            _ReceiptPrinterSelectionModes.Add(new Tuple<int, string>((int)EReceiptPrinterSelectionMode.SelectedSharedPrinter, EReceiptPrinterSelectionMode.SelectedSharedPrinter.GetDisplayName()));
            _ReceiptPrinterSelectionModes.Add(new Tuple<int, string>((int)EReceiptPrinterSelectionMode.Prompt, EReceiptPrinterSelectionMode.Prompt.GetDisplayName()));
            ReceiptPrinterSelectionModes = _ReceiptPrinterSelectionModes.Distinct().ToList();
            SelectedReceiptPrinterSelectionMode = selected;


            // --------------------------- SharedReceiptPrinter ---------------------------
            if (Appx.IsConfigObjectLoaded)
            {
                List<Tuple<string, string>> _SharedReceiptPrinters = new List<Tuple<string, string>>();
                var selectedSharedPrinter = default(Tuple<string, string>);
                // A no-printer entry from SharedPrinterItem.PrinterNull goes first, then each
                // configured printer by id and display name. This list is not passed through
                // Distinct.
                var selected2 = new Tuple<string, string>(SharedPrinterItem.PrinterNull.Id, SharedPrinterItem.PrinterNull.Name);
                _SharedReceiptPrinters.Add(selected2);
                _SharedReceiptPrinters.AddRange(ASPrimarySystemConfigurationStateManager.GetSharedPrintersManager().SharedPrinters.AllPrinters.Select((it) => new Tuple<string, string>(it.Id, it.DisplayName)));
                SharedReceiptPrinters = _SharedReceiptPrinters;


                // Ids are compared as strings by value. If DefaultPrinterId matches no entry,
                // FirstOrDefault yields null, nothing shows as selected, and OnDisappearing leaves
                // DefaultPrinterId as it was.
                selectedSharedPrinter = _SharedReceiptPrinters.Where((it) => it.Item1 == SettingsService.DefaultPrinterId).FirstOrDefault();
                SelectedSharedReceiptPrinter = selectedSharedPrinter;
            }
            else
            {
                List<Tuple<string, string>> _SharedReceiptPrinters = new List<Tuple<string, string>>();
                // Without configuration there are no names to show, so the stored id serves as
                // both id and label and is the only choice.
                var selected2 = new Tuple<string, string>(SettingsService.DefaultPrinterId, SettingsService.DefaultPrinterId);
                _SharedReceiptPrinters.Add(selected2);
                SharedReceiptPrinters = _SharedReceiptPrinters;
                SelectedSharedReceiptPrinter = selected2;
            }

            if (Appx.IsConfigObjectLoaded)
            {
                List<Tuple<string, string>> _PreparationProfils = new List<Tuple<string, string>>();
                // A null stored profile id becomes an empty string in Item1, and a null display
                // name becomes an empty label. This entry precedes all profiles and is the
                // selected instance; the appended profiles are not deduplicated against it.
                var selectedProfil = new Tuple<string, string>(SettingsService.PreparationProfilId ?? String.Empty, ASPrimarySystemConfigurationStateManager.GetPreparationProfilsManager()
                                                                                                                                   .Profils.GetProfilById(SettingsService.PreparationProfilId)
                                                                                                                                   .DisplayName ?? String.Empty);
                _PreparationProfils.Add(selectedProfil);
                _PreparationProfils.AddRange(ASPrimarySystemConfigurationStateManager.GetPreparationProfilsManager().Profils.AllProfils
                                             .Select((it) => new Tuple<string, string>(it.Id, it.DisplayName)));
                PreparationProfils = _PreparationProfils;
                SelectedPreparationProfil = selectedProfil;
            }
            else
            {
                List<Tuple<string, string>> _PreparationProfils = new List<Tuple<string, string>>();
                // The stored id serves as id and label, as with printers. A null id stays null
                // here, unlike in the loaded branch.
                var selectedProfil = new Tuple<string, string>(SettingsService.PreparationProfilId, SettingsService.PreparationProfilId);
                _PreparationProfils.Add(selectedProfil);
                PreparationProfils = _PreparationProfils;
                SelectedPreparationProfil = selectedProfil;
            }
        }


        public List<Tuple<string, string>> PreparationProfils { get => _PreparationProfils; set => SetProperty(ref _PreparationProfils, value); }
        public Tuple<string, string> SelectedPreparationProfil { get => _SelectedPreparationProfil; set => SetProperty(ref _SelectedPreparationProfil, value); }



        public List<Tuple<string, string>> SharedReceiptPrinters { get => _SharedReceiptPrinters; set => SetProperty(ref _SharedReceiptPrinters, value); }
        public Tuple<string, string> SelectedSharedReceiptPrinter { get => _SelectedSharedReceiptPrinter; set => SetProperty(ref _SelectedSharedReceiptPrinter, value); }

        public List<Tuple<int, string>> ReceiptPrinterSelectionModes { get => _ReceiptPrinterSelectionModes; set => SetProperty(ref _ReceiptPrinterSelectionModes, value); }
        public Tuple<int, string> SelectedReceiptPrinterSelectionMode { get => _SelectedReceiptPrinterSelectionMode; set => SetProperty(ref _SelectedReceiptPrinterSelectionMode, value); }


        // --------------------------- Lifecycle ---------------------------
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // A null selection, as when the stored printer id matched nothing, leaves the saved id
            // untouched.
            if (SelectedSharedReceiptPrinter != null)
                SettingsService.DefaultPrinterId = SelectedSharedReceiptPrinter.Item1;

            // The mode and profile are written unconditionally and need the selections set by
            // OnAppearing. In the loaded branch, a profile id that was null is saved back as an
            // empty string.
            SettingsService.ReceiptPrinterSelectionMode = SelectedReceiptPrinterSelectionMode.Item1;

            SettingsService.PreparationProfilId = SelectedPreparationProfil.Item1;
        }

        /// <summary>
        /// Invokes Callback with true and this instance; nothing is saved here.
        /// </summary>
        public System.Windows.Input.ICommand GoBackwardCommand => new Command(() => { Callback?.Invoke(true, this); });
    }
}
