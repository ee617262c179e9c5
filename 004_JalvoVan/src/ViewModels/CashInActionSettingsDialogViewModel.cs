/*
 * Backs a cash-in settings dialog. When the dialog is built, it decides which options the
 * installed application version supports. Each time the dialog appears it loads the current values
 * from SettingsService, and when it disappears it writes four of them back. The dialog closes
 * through the inherited Callback, which receives false for the back button and true for the
 * backward command.
 */
using JalvoVan.ViewModels.Base;
using Brimera.Objects;
using System;
using System.Windows.Input;
using JalvoVan.Models;
using JalvoVan.Services.Dependency;
using Acr.UserDialogs;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;

namespace JalvoVan.ViewModels;


public class CashInActionSettingsDialogViewModel : DialogViewModelBase<CashInActionSettingsDialogViewModel>
{
    readonly IDependencyService _dependencyService;

    /// <summary>
    /// The back button reports false, and GoBackwardCommand reports true. Both pass this instance
    /// so the caller can read the edited values.
    /// </summary>
    public override void OnBackButtonPressed()
    {
        Callback?.Invoke(false, this);
    }

    public CashInActionSettingsDialogViewModel(IDependencyService dependencyService)
    {
        _dependencyService = dependencyService;
        Title = "Configuration";
        // An option is visible only if the version is non-empty and not below the threshold. The
        // check compares the version parts number by number. For example, "4.5.2306.451" is not
        // below "4.5.2209.423" because 2306 is greater than 2209 at the first difference.
        _IsPrintProofOptionVisible = !string.IsNullOrEmpty(Appx.Instance.Version) && !(Appx.CompareVersion(Appx.Instance.Version, "4.5.2209.423") < 0);
        // This option uses the same threshold as the print-proof option, so the two always show or
        // hide together. These flags are assigned to backing fields rather than properties, so no
        // change notification fires during construction.
        _IsSalesOrderSplitOptionVisible = !string.IsNullOrEmpty(Appx.Instance.Version) && !(Appx.CompareVersion(Appx.Instance.Version, "4.5.2209.423") < 0);
        // This option needs the later build. For example, version 4.5.2210.100 shows the two
        // options above but hides this one.
        _IsClosedSalesOptionVisible = !string.IsNullOrEmpty(Appx.Instance.Version) && !(Appx.CompareVersion(Appx.Instance.Version, "4.5.2306.451") < 0);
    }

    private bool _IsCarrePAY;
    public bool IsCarrePAY
    {
        get => _IsCarrePAY;
        set => SetProperty<bool>(ref _IsCarrePAY, value);
    }

    /// <summary>
    /// Runs on every appearance and overwrites the in-memory flags with the stored ones. The
    /// option-visibility flags are not refreshed here and keep their constructor values.
    /// </summary>
    public override void OnAppearing()
    {
        IsCarrePAY = SettingsService.IsCarrePAY;
        IsSalesOrderSplitVisible = SettingsService.IsSalesOrderSplitVisible;
        IsSalesOrderPaymentSplitVisible = SettingsService.IsSalesOrderPaymentSplitVisible;
        IsTipVisible = SettingsService.IsTipVisible;
        IsPrintProofVisible = SettingsService.IsPrintProofVisible;
    }
    #region IsTipVisible
    private bool _IsTipVisible;
    public bool IsTipVisible
    {
        get => _IsTipVisible;
        set => SetProperty<bool>(ref _IsTipVisible, value);
    }
    #endregion
    #region IsSalesOrderSplitOptionVisible
    private bool _IsSalesOrderSplitOptionVisible;
    public bool IsSalesOrderSplitOptionVisible
    {
        get => _IsSalesOrderSplitOptionVisible;
        set => SetProperty<bool>(ref _IsSalesOrderSplitOptionVisible, value);
    }
    #endregion
    #region IsPrintProofOptionVisible
    private bool _IsPrintProofOptionVisible;
    public bool IsPrintProofOptionVisible
    {
        get => _IsPrintProofOptionVisible;
        set => SetProperty<bool>(ref _IsPrintProofOptionVisible, value);
    }
    #endregion
    #region IsPrintProofVisible
    private bool _IsPrintProofVisible = false;
    public bool IsPrintProofVisible
    {
        get => _IsPrintProofVisible;
        set => SetProperty<bool>(ref _IsPrintProofVisible, value);
    }
    #endregion
    #region IsSalesOrderSplitVisible
    private bool _IsSalesOrderSplitVisible = false;
    public bool IsSalesOrderSplitVisible
    {
        get => _IsSalesOrderSplitVisible;
        set => SetProperty<bool>(ref _IsSalesOrderSplitVisible, value);
    }
    #endregion
    #region IsSalesOrderPaymentSplitVisible
    private bool _IsSalesOrderPaymentSplitVisible = false;
    public bool IsSalesOrderPaymentSplitVisible
    {
        get => _IsSalesOrderPaymentSplitVisible;
        set => SetProperty<bool>(ref _IsSalesOrderPaymentSplitVisible, value);
    }
    #endregion
    #region IsClosedSalesOptionVisible
    private bool _IsClosedSalesOptionVisible;
    public bool IsClosedSalesOptionVisible
    {
        get => _IsClosedSalesOptionVisible;
        set => SetProperty<bool>(ref _IsClosedSalesOptionVisible, value);
    }
    #endregion

    /// <summary>
    /// Persists the split, tip and print-proof flags. IsCarrePAY is read in OnAppearing but is not
    /// written here.
    /// </summary>
    public override void OnDisappearing()
    {
        base.OnDisappearing();
        SettingsService.IsSalesOrderSplitVisible = IsSalesOrderSplitVisible;
        SettingsService.IsSalesOrderPaymentSplitVisible = IsSalesOrderPaymentSplitVisible;
        SettingsService.IsTipVisible = IsTipVisible;
        SettingsService.IsPrintProofVisible = IsPrintProofVisible;
    }

    #region GoBackwardCommand
    /// <summary>
    /// The expression-bodied property builds a new Command on every read.
    /// </summary>
    public ICommand GoBackwardCommand => new Command(() =>
    {
        Callback?.Invoke(true, this);
    });
    #endregion
}
