/*
 * Backs the main configuration dialog. Each time the dialog appears, it fills picker lists and
 * selected values from SettingsService. When the configuration object is loaded, it also uses the
 * shared-printer and preparation-profile managers, and it always reads the server POS machines.
 * Lists hold Tuple pairs of id and display text, and enum-based settings are held as display-name
 * strings. The commands open sub-dialogs through NavigationService, and each callback closes its
 * sub-dialog again. The Goto commands share the IsTapping flag, so only one of them can be opening
 * at a time. Re-initialisation closes its sub-dialog and then reports true through this dialog's
 * own Callback.
 */
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using Brimera.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using JalvoVan.Services.Dependency;
using Acr.UserDialogs;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;

namespace JalvoVan.ViewModels;


public class SettingsDialogViewModel : DialogViewModelBase<SettingsDialogViewModel>
{
    readonly IDependencyService _dependencyService;

    /// <summary>
    /// Reports false, while GoBackwardCommand reports true. Both pass this instance.
    /// </summary>
    public override void OnBackButtonPressed()
    {
        Callback?.Invoke(false, this);
    }

    public SettingsDialogViewModel(IDependencyService dependencyService)
    {
        _dependencyService = dependencyService;
        Title = "Configuration";
    }

    private bool _IsCarrePAY;
    public bool IsCarrePAY
    {
        get => _IsCarrePAY;
        set => SetProperty<bool>(ref _IsCarrePAY, value);
    }

    /// <summary>
    /// Rebuilds every list on each appearance, replacing the previous instances, so the selections
    /// set here refer to the new lists.
    /// </summary>
    public override void OnAppearing()
    {
        IsCarrePAY = SettingsService.IsCarrePAY;
        IsUserConnectionByCode = SettingsService.IsUserConnectionByCode;
        // The stored int is cast to EReceiptPrinterSelectionMode and held as its display name, not
        // as the number.
        SelectedReceiptPrinterSelectionMode = ((EReceiptPrinterSelectionMode)SettingsService.ReceiptPrinterSelectionMode).GetDisplayName();
        #region SharedReceiptPrinters
        // With the configuration object loaded, the list starts with the PrinterNull entry and
        // then every shared printer. Otherwise only the stored default id is offered, used as both
        // id and label.
        if (Appx.IsConfigObjectLoaded)
        {
            var imSharedReceiptPrinters = new List<Tuple<string, string>>();
            Tuple<string, string> imSelectedSharedReceiptPrinter = null;
            var it = new Tuple<string, string>(SharedPrinterItem.PrinterNull.Id, SharedPrinterItem.PrinterNull.Name);
            imSharedReceiptPrinters.Add(it);
            imSharedReceiptPrinters.AddRange(ASPrimarySystemConfigurationStateManager.GetSharedPrintersManager().SharedPrinters.AllPrinters.Select(it => new Tuple<string, string>(it.Id, it.DisplayName)));
            SharedReceiptPrinters = imSharedReceiptPrinters;
            // FirstOrDefault picks the entry whose id equals DefaultPrinterId. If no id matches,
            // the selection is null.
            imSelectedSharedReceiptPrinter = imSharedReceiptPrinters.Where(it => it.Item1 == SettingsService.DefaultPrinterId).FirstOrDefault();
            SelectedSharedReceiptPrinter = imSelectedSharedReceiptPrinter;
        }
        else
        {
            var imSharedReceiptPrinters = new List<Tuple<string, string>>();
            var it = new Tuple<string, string>(SettingsService.DefaultPrinterId, SettingsService.DefaultPrinterId);
            imSharedReceiptPrinters.Add(it);
            SharedReceiptPrinters = imSharedReceiptPrinters;
            SelectedSharedReceiptPrinter = it;
        }
        #endregion
        #region PreparationProfils
        if (Appx.IsConfigObjectLoaded)
        {
            var imPreparationProfils = new List<Tuple<string, string>>();
            Tuple<string, string> imSelectedPreparationProfil = null;

            // The first entry's label is the stored profile's display name, or "Défaut" when that
            // name is null or empty.
            string s = ASPrimarySystemConfigurationStateManager.GetPreparationProfilsManager().Profils.GetProfilById(SettingsService.PreparationProfilId).DisplayName;
            if (string.IsNullOrEmpty(s)) s = "Défaut";
            // A null stored id becomes an empty string here, so this entry's key is never null.
            var it = new Tuple<string, string>(SettingsService.PreparationProfilId ?? string.Empty, s);
            imPreparationProfils.Add(it);
            imPreparationProfils.AddRange(ASPrimarySystemConfigurationStateManager.GetPreparationProfilsManager().Profils.AllProfils.Select(it => new Tuple<string, string>(it.Id, it.DisplayName)));
            PreparationProfils = imPreparationProfils;
            // The selection is the very tuple placed first, not a profile found among the appended
            // ones. It therefore stays set even when the stored id matches none of them.
            imSelectedPreparationProfil = it;
            SelectedPreparationProfil = imSelectedPreparationProfil;
        }
        else
        {
            var imPreparationProfils = new List<Tuple<string, string>>();
            // Without the configuration object, only the stored id is offered, as both id and
            // label.
            var it = new Tuple<string, string>(SettingsService.PreparationProfilId, SettingsService.PreparationProfilId);
            imPreparationProfils.Add(it);
            PreparationProfils = imPreparationProfils;
            SelectedPreparationProfil = it;
        }
        #endregion
        #region AdjectiveMode
        // Like the printer selection mode, these settings are stored as ints, cast to their enum
        // and held as display-name strings.
        SelectedAdjectiveMode = ((EAdjectiveMode)SettingsService.AdjectiveMode).GetDisplayName();
        #endregion

        #region SetMode
        SelectedSetMode = ((ESetMode)SettingsService.SetMode).GetDisplayName();
        #endregion

        #region OrderMode
        SelectedOrderMode = ((EOrderMode)SettingsService.OrderMode).GetDisplayName();
        #endregion
        #region MapStrictMode
        SelectedMapStrictMode = ((EMapStrictMode)SettingsService.MapStrictMode).GetDisplayName();
        #endregion
        #region SalesDefaultLocation
        SelectedSalesLocationIndex = ((ESalesLocationIndex)SettingsService.DefaultSalesLocationIndex).GetDisplayName();
        #endregion
        #region DefaultSalesType
        // Taken directly as the stored name, with no lookup or fallback.
        SelectedDefaultSalesTypeName = SettingsService.DefaultSalesTypeName;
        #endregion
        #region CashInCashDrawerCode
        var imCashInCashDrawerCodes = new List<Tuple<string, string>>();
        // The leading (null, null) entry stands for no drawer code. If the stored code is null,
        // the lookup below selects this entry, because null == null for strings. If the stored
        // code is "3", it selects the machine whose PosMachineIndex is 3.
        imCashInCashDrawerCodes.Add(new Tuple<string, string>(null, null));
        // This list is filled on every appearance, whether or not the configuration object is
        // loaded. A machine with no name is listed with an empty label.
        foreach (var posMachine in ASPosMachineManager.GetServerPosMachines())
        {
            imCashInCashDrawerCodes.Add(new Tuple<string, string>(posMachine.PosMachineIndex.ToString(), posMachine.Name ?? ""));
        }

        CashInCashDrawerCodes = imCashInCashDrawerCodes;
        // If the stored code matches no machine index, the selection is null.
        SelectedCashInCashDrawerCode = imCashInCashDrawerCodes.Where(it => it.Item1 == SettingsService.CashInCashDrawerCode).FirstOrDefault();
        #endregion
    }
    #region SelectedDefaultSalesTypeName
    private string _SelectedDefaultSalesTypeName = null;
    public string SelectedDefaultSalesTypeName
    {
        get => _SelectedDefaultSalesTypeName;
        set => SetProperty<string>(ref _SelectedDefaultSalesTypeName, value);
    }
    #endregion
    #region SelectOrderTouchesCommand
    /// <summary>
    /// Unlike the Goto commands, this command and the other Select and Config commands open their
    /// dialogs without the IsTapping guard.
    /// </summary>
    public ICommand SelectOrderTouchesCommand => new Command(() =>
    {
        ShowOrderTouchesDialog();
    });

    private void ShowOrderTouchesDialog()
    {
        // The dialog call is not awaited. Its callback closes the sub-dialog with tags false,
        // whatever result it receives.
        NavigationService.ShowDialogAsync<OrderTouchesAdminDialogViewModel>(
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    }
    #endregion
    #region ConfigPaymentServiceCommand
    public ICommand ConfigPaymentServiceCommand => new Command(() =>
    {
        ShowConfigPaymentServiceDialog();
    });

    private void ShowConfigPaymentServiceDialog()
    {
        NavigationService.ShowDialogAsync<ConfigPaymentServiceDialogViewModel>(
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    }
    #endregion
    #region ConfigPrinterServiceCommand
    public ICommand ConfigPrinterServiceCommand => new Command(() =>
    {
        ShowConfigPrinterServiceDialog();
    });

    private void ShowConfigPrinterServiceDialog()
    {
        NavigationService.ShowDialogAsync<ConfigPrinterServiceDialogViewModel>(
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    }
    #endregion
    #region IsUserConnectionByCode
    private bool _IsUserConnectionByCode = false;
    public bool IsUserConnectionByCode
    {
        get => _IsUserConnectionByCode;
        set => SetProperty<bool>(ref _IsUserConnectionByCode, value);
    }
    #endregion
    #region ToggleIsUserConnectionByCodeCommand
    public ICommand ToggleIsUserConnectionByCodeCommand => new Command(() =>
    {
        // Copies the property's current value into SettingsService. This is the only setting this
        // class writes back.
        SettingsService.IsUserConnectionByCode = IsUserConnectionByCode;
    });
    #endregion

    #region SelectDefaultSalesTypeNameCommand
    public ICommand SelectDefaultSalesTypeNameCommand => new Command(() =>
    {
        // The callback closes the sub-dialog only. SelectedDefaultSalesTypeName is reloaded on the
        // next OnAppearing, not here.
        NavigationService.ShowDialogAsync<DefaultSalesTypeAdminDialogViewModel>(
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region SelectCustomPaymentTypesCommand
    public ICommand SelectCustomPaymentTypesCommand => new Command(() =>
    {
        NavigationService.ShowDialogAsync<CustomPaymentTypeSelectionAdminDialogViewModel>(
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region PreparationProfils
    private List<Tuple<string, string>> _PreparationProfils = null;
    public List<Tuple<string, string>> PreparationProfils
    {
        get => _PreparationProfils;
        set => SetProperty<List<Tuple<string, string>>>(ref _PreparationProfils, value);
    }
    #endregion
    #region SelectedPreparationProfil
    private Tuple<string, string> _SelectedPreparationProfil = null;
    public Tuple<string, string> SelectedPreparationProfil
    {
        get => _SelectedPreparationProfil;
        set => SetProperty<Tuple<string, string>>(ref _SelectedPreparationProfil, value);
    }
    #endregion
    #region SharedReceiptPrinters
    private List<Tuple<string, string>> _SharedReceiptPrinters = null;
    public List<Tuple<string, string>> SharedReceiptPrinters
    {
        get => _SharedReceiptPrinters;
        set => SetProperty<List<Tuple<string, string>>>(ref _SharedReceiptPrinters, value);
    }
    #endregion
    #region SelectedSharedReceiptPrinter
    private Tuple<string, string> _SelectedSharedReceiptPrinter = null;
    public Tuple<string, string> SelectedSharedReceiptPrinter
    {
        get => _SelectedSharedReceiptPrinter;
        set => SetProperty<Tuple<string, string>>(ref _SelectedSharedReceiptPrinter, value);
    }
    #endregion
    #region ReceiptPrinterSelectionModes
    private List<Tuple<int, string>> _ReceiptPrinterSelectionModes = null;
    public List<Tuple<int, string>> ReceiptPrinterSelectionModes
    {
        get => _ReceiptPrinterSelectionModes;
        set => SetProperty<List<Tuple<int, string>>>(ref _ReceiptPrinterSelectionModes, value);
    }
    #endregion
    #region SelectedReceiptPrinterSelectionMode
    private string _SelectedReceiptPrinterSelectionMode = null;
    public string SelectedReceiptPrinterSelectionMode
    {
        get => _SelectedReceiptPrinterSelectionMode;
        set => SetProperty<string>(ref _SelectedReceiptPrinterSelectionMode, value);
    }
    #endregion
    #region SelectedOrderMode
    private string _SelectedOrderMode = null;
    public string SelectedOrderMode
    {
        get => _SelectedOrderMode;
        set => SetProperty<string>(ref _SelectedOrderMode, value);
    }
    #endregion
    #region SelectedMapStrictMode
    private string _SelectedMapStrictMode;
    public string SelectedMapStrictMode
    {
        get => _SelectedMapStrictMode;
        set => SetProperty<string>(ref _SelectedMapStrictMode, value);
    }
    #endregion
    #region SelectedAdjectiveMode
    private string _SelectedAdjectiveMode = null;
    public string SelectedAdjectiveMode
    {
        get => _SelectedAdjectiveMode;
        set => SetProperty<string>(ref _SelectedAdjectiveMode, value);
    }
    #endregion
    #region SelectedSetMode
    private string _SelectedSetMode = null;
    public string SelectedSetMode
    {
        get => _SelectedSetMode;
        set => SetProperty<string>(ref _SelectedSetMode, value);
    }
    #endregion
    #region SelectedSalesLocationIndex
    private string _SelectedSalesLocationIndex = null;
    public string SelectedSalesLocationIndex
    {
        get => _SelectedSalesLocationIndex;
        set => SetProperty<string>(ref _SelectedSalesLocationIndex, value);
    }
    #endregion
    #region SelectedCashInCashDrawerCode
    private Tuple<string, string> _SelectedCashInCashDrawerCode = null;
    public Tuple<string, string> SelectedCashInCashDrawerCode
    {
        get => _SelectedCashInCashDrawerCode;
        set => SetProperty<Tuple<string, string>>(ref _SelectedCashInCashDrawerCode, value);
    }
    #endregion
    #region CashInCashDrawerCodes
    private List<Tuple<string, string>> _CashInCashDrawerCodes = null;
    public List<Tuple<string, string>> CashInCashDrawerCodes
    {
        get => _CashInCashDrawerCodes;
        set => SetProperty<List<Tuple<string, string>>>(ref _CashInCashDrawerCodes, value);
    }
    #endregion

    /// <summary>
    /// Only calls the base. Selections loaded in OnAppearing are not saved when the dialog closes.
    /// </summary>
    public override void OnDisappearing()
    {
        base.OnDisappearing();
    }

    /// <summary>
    /// Each Goto command sets this flag before opening its dialog, and only that dialog's callback
    /// clears it. While a sub-dialog is pending, a second Goto tap returns at once. If a callback
    /// never runs, every Goto command stays blocked.
    /// </summary>
    private bool IsTapping = false;

    #region GoBackwardCommand
    public ICommand GoBackwardCommand => new Command(() =>
    {
        // Reports true with this instance. The hardware back button reports false.
        Callback?.Invoke(true, this);
    });
    #endregion
    #region GotoCarreWebApiSettingsCommand
    public ICommand GotoCarreWebApiSettingsCommand => new Command(() =>
    {
        if (IsTapping) return;

        IsTapping = true;
        // The call is not awaited, so the command returns while the dialog is still open, with
        // IsTapping still set.
        NavigationService.ShowDialogAsync<CarreWebApiConnectionDialogViewModel>(
            async (dialogResult, vm) =>
            {
                // Cleared before closing the sub-dialog, so a Goto command can run again
                // afterwards.
                IsTapping = false;
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region GotoKeyboardSettingsCommand
    public ICommand GotoKeyboardSettingsCommand => new Command(() =>
    {
        if (IsTapping) return;

        IsTapping = true;
        NavigationService.ShowDialogAsync<KeyboardSettingsDialogViewModel>(
            async (dialogResult, vm) =>
            {
                IsTapping = false;
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region GotoUserActionSettingsCommand
    public ICommand GotoUserActionSettingsCommand => new Command(() =>
    {
        if (IsTapping) return;

        IsTapping = true;
        NavigationService.ShowDialogAsync<UserActionSettingsDialogViewModel>(
            async (dialogResult, vm) =>
            {
                IsTapping = false;
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region GotoCashInActionSettingsCommand
    public ICommand GotoCashInActionSettingsCommand => new Command(() =>
    {
        if (IsTapping) return;

        IsTapping = true;
        NavigationService.ShowDialogAsync<CashInActionSettingsDialogViewModel>(
            async (dialogResult, vm) =>
            {
                IsTapping = false;
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region GotoTechnicalSettingsCommand
    public ICommand GotoTechnicalSettingsCommand => new Command(() =>
    {
        if (IsTapping) return;

        IsTapping = true;
        NavigationService.ShowDialogAsync<TechnicalSettingsDialogViewModel>(
            async (dialogResult, vm) =>
            {
                IsTapping = false;
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region GotoUserConnectionSettingsCommand
    public ICommand GotoUserConnectionSettingsCommand => new Command(() =>
    {
        if (IsTapping) return;

        IsTapping = true;
        NavigationService.ShowDialogAsync<UserConnectionSettingsDialogViewModel>(
            async (dialogResult, vm) =>
            {
                IsTapping = false;
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region GotoMapSettingsCommand
    public ICommand GotoMapSettingsCommand => new Command(() =>
    {
        if (IsTapping) return;

        IsTapping = true;
        NavigationService.ShowDialogAsync<MapSettingsDialogViewModel>(
            async (dialogResult, vm) =>
            {
                IsTapping = false;
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region GotoSalesOrderDetailSettingsCommand
    public ICommand GotoSalesOrderDetailSettingsCommand => new Command(() =>
    {
        if (IsTapping) return;

        IsTapping = true;
        NavigationService.ShowDialogAsync<SalesOrderDetailSettingsDialogViewModel>(
            async (dialogResult, vm) =>
            {
                IsTapping = false;
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region GotoPrintingSettingsCommand
    public ICommand GotoPrintingSettingsCommand => new Command(() =>
    {
        if (IsTapping) return;

        IsTapping = true;
        NavigationService.ShowDialogAsync<PrintingSettingsDialogViewModel>(
            async (dialogResult, vm) =>
            {
                IsTapping = false;
                await NavigationService.CloseDialogAsync(tags: false);
            }, true);
    });
    #endregion
    #region ReInitCommand
    Command _ReInitCommand = null;
    public Command ReInitCommand
    {
        get
        {
            // ??= builds the command once and returns the same instance afterwards, unlike the
            // expression-bodied commands, which create a new one on every read. CanExecute always
            // returns true.
            return _ReInitCommand ??= new Command(
                // ──────────────────────────── Execute
                () =>
                {
                    ShowInitDialog();
                },
                // ───────────────────────── CanExecute
                () => true);
        }
    }
    #endregion

    #region private void ShowInitDialog()
    private void ShowInitDialog()
    {
        // No IsTapping guard applies here.
        NavigationService.ShowDialogAsync<InitDialogViewModel>(
            async(dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(tags: false);
                // Runs only after the init dialog has closed. It then reports true with this
                // instance through this dialog's own Callback.
                Callback?.Invoke(true, this);
            }, true);
    }
    #endregion
}
