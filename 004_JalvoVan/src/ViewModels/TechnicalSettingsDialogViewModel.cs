using JalvoVan.Services.Dependency;
using JalvoVan.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Modal page to display technical settings
    /// </summary>
    public class TechnicalSettingsDialogViewModel : DialogViewModelBase<TechnicalSettingsDialogViewModel>
    {
        private readonly IDependencyService _dependencyService;

        #region Fields

        bool _IsCarrePAY;

        bool _UseDirectSyncMode;

        int _ConfigTimeOutInH;

        int _CartValidationLimitInMinutes;

        bool _IsConfigProtected;

        List<string> _MasterMachineNames;

        string _SelectedMasterMachineName;

        Tuple<string, string> _SelectedCashInCashDrawerCode;

        List<Tuple<string, string>> _CashInCashDrawerCodes;

        #endregion

        /// <summary>
        /// Event triggered when the Back button is pressed.
        /// </summary>
        public override void OnBackButtonPressed()
        {
            // false marks a hardware back press, as against GoBackwardCommand, which passes true.
            Callback?.Invoke(false, this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TechnicalSettingsDialogViewModel(IDependencyService dependencyService)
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

            UseDirectSyncMode = SettingsService.UseDirectSyncMode;

            IsConfigProtected = SettingsService.IsConfigProtected;
            ConfigTimeOutInH = SettingsService.ConfigTimeOutInH;
            CartValidationLimitInMinutes = SettingsService.CartValidationLimitInMinutes;

            // The stored master name is put first and an empty entry second, so the current choice
            // is always in the list even when the server no longer reports that machine, and the
            // empty entry lets the user clear the choice. If the stored name is itself empty, the
            // empty string appears twice.
            var list = new List<string>() { SettingsService.MasterMachineName, String.Empty };
            // Runs on every appearance, so the list is rebuilt from the server machines each time
            // the dialog is shown.
            var machines = JalvoVan.Models.ASPosMachineManager.GetServerPosMachines();
            foreach (var machine in machines)
                list.Add(machine.Name);
            MasterMachineNames = list;
            // Set after MasterMachineNames so the bound picker already holds the stored name when
            // it is selected. OnDisappearing writes the selection back to settings.
            SelectedMasterMachineName = SettingsService.MasterMachineName;

            // The cash drawer codes: a (null, null) entry for "none", then each server machine's
            // index, as SettingsDialogViewModel builds them. An unknown stored code leaves the
            // selection null, and OnDisappearing then keeps it.
            var codes = new List<Tuple<string, string>>() { new Tuple<string, string>(null, null) };
            foreach (var machine in machines)
                codes.Add(new Tuple<string, string>(machine.PosMachineIndex.ToString(), machine.Name ?? ""));
            CashInCashDrawerCodes = codes;
            SelectedCashInCashDrawerCode = codes.Find(it => it.Item1 == SettingsService.CashInCashDrawerCode);
        }

        /// <summary>
        /// UseDirectSyncMode
        /// </summary>
        public bool UseDirectSyncMode
        {
            get { return _UseDirectSyncMode; }
            set { SetProperty(ref _UseDirectSyncMode, value); }
        }

        /// <summary>
        /// Config delay
        /// </summary>
        public int ConfigTimeOutInH
        {
            get { return _ConfigTimeOutInH; }
            set { SetProperty(ref _ConfigTimeOutInH, value); }
        }

        public int CartValidationLimitInMinutes
        {
            get { return _CartValidationLimitInMinutes; }
            set { SetProperty(ref _CartValidationLimitInMinutes, value); }
        }

        /// <summary>
        /// IsConfigProtected
        /// </summary>
        public bool IsConfigProtected
        {
            get { return _IsConfigProtected; }
            set { SetProperty(ref _IsConfigProtected, value); }
        }

        /// <summary>
        /// Toggle command for IsConfigProtected
        /// </summary>
        public ICommand ToggleIsConfigProtectedCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Saves at once when the switch fires; IsConfigProtected is not written again
                    // on close, so it depends on this command.
                    SettingsService.IsConfigProtected = IsConfigProtected;
                });
            }
        }

        /// <summary>
        /// Toggle command for UseDirectSyncMode
        /// </summary>
        public ICommand ToggleUseDirectSyncModeCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    SettingsService.UseDirectSyncMode = UseDirectSyncMode;
                });
            }
        }

        public List<string> MasterMachineNames { get { return _MasterMachineNames; } set { SetProperty(ref _MasterMachineNames, value); } }

        public string SelectedMasterMachineName { get { return _SelectedMasterMachineName; } set { SetProperty(ref _SelectedMasterMachineName, value); } }

        public Tuple<string, string> SelectedCashInCashDrawerCode { get { return _SelectedCashInCashDrawerCode; } set { SetProperty(ref _SelectedCashInCashDrawerCode, value); } }

        public List<Tuple<string, string>> CashInCashDrawerCodes { get { return _CashInCashDrawerCodes; } set { SetProperty(ref _CashInCashDrawerCodes, value); } }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // The timeout is clamped to 1..168 hours (one hour to one week) before saving: 0 is
            // stored as 1, 200 as 168, 24 as 24. Only the stored value is clamped; the property
            // keeps what the user typed.
            if (ConfigTimeOutInH < 1)
                SettingsService.ConfigTimeOutInH = 1;
            else if (ConfigTimeOutInH > 168)
                SettingsService.ConfigTimeOutInH = 168;
            else
                SettingsService.ConfigTimeOutInH = ConfigTimeOutInH;

            // Saved as entered, with no range check, unlike the timeout above.
            SettingsService.CartValidationLimitInMinutes = CartValidationLimitInMinutes;

            // No selection (a stored code no longer in the list) leaves the stored code unchanged.
            // Only Item1 of the pair is stored.
            if (SelectedCashInCashDrawerCode != null)
                SettingsService.CashInCashDrawerCode = SelectedCashInCashDrawerCode.Item1;
            if (SelectedMasterMachineName != null)
                SettingsService.MasterMachineName = SelectedMasterMachineName;

            // Written again on close even though the toggle command already saved it, so a change
            // made without the command firing is still kept.
            SettingsService.UseDirectSyncMode = UseDirectSyncMode;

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
                    // true tells the caller the user left by the backward command; the hardware
                    // back button reports false.
                    Callback?.Invoke(true, this);
                });
            }
        }

        #endregion

    }
}
