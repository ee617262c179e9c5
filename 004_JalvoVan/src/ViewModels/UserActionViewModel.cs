using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using JalvoVan.ViewModels.Base;
using JalvoVan.Views.Orders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Home page, shown by the order page over itself while no order is open (the order page
    /// sets up the terminal first). A user connects, then the buttons start the workflows (new
    /// order, direct or LIM sale, cash-in, carts, note printing, closed sales). A workflow that
    /// hands back an order makes it the current order and answers true: the order page closes
    /// the home page and shows that order; an order locked by the cash-in is paid and closed from
    /// here. Which buttons show comes from the settings
    /// (UserActionSettingsDialog).
    /// </summary>
    public class UserActionViewModel : DialogViewModelBase<UserActionViewModel>
    {
        #region Fields

        bool _IsVisible;
        bool _IsTapping;
        bool _IsConnecting;
        bool _IsHeaderStateViewVisible;
        string _PosMachineTitle;
        PreparationProfil _PreparationProfil;
        SharedPrinterItem _DefaultPrinter;
        int _PendingBGTaskCount;
        string _TimeOutString;
        string _LicenceInfo;
        bool _IsBackOfficeEnabled;
        bool _IsSaniPasseEnabled;
        bool _IsCartManagementEnabled;
        bool _IsClosedSalesEnabled;
        bool _IsCashInEnabled;
        bool _IsPrintNoteEnabled;
        bool _IsClaimEnabled;
        bool _IsLimEnabled;
        bool _IsDirEnabled;
        bool _IsOrderEnabled;

        #endregion

        public UserActionViewModel()
        {
            Title = Appx.AppName + " " + Appx.MobileVersion;
        }

        #region Properties

        /// <summary>
        /// False while the start is running ("Chargement ..."): the buttons are hidden.
        /// </summary>
        public bool IsVisible
        {
            get { return _IsVisible; }
            set { SetProperty(ref _IsVisible, value); }
        }

        public bool IsHeaderStateViewVisible
        {
            get { return _IsHeaderStateViewVisible; }
            set { SetProperty(ref _IsHeaderStateViewVisible, value); }
        }

        public string PosMachineTitle
        {
            get { return _PosMachineTitle; }
            set { SetProperty(ref _PosMachineTitle, value); }
        }

        public PreparationProfil PreparationProfil
        {
            get { return _PreparationProfil; }
            set { SetProperty(ref _PreparationProfil, value); }
        }

        public SharedPrinterItem DefaultPrinter
        {
            get { return _DefaultPrinter; }
            set { SetProperty(ref _DefaultPrinter, value); }
        }

        public int PendingBGTaskCount
        {
            get { return _PendingBGTaskCount; }
            set { SetProperty(ref _PendingBGTaskCount, value); }
        }

        public string TimeOutString
        {
            get { return _TimeOutString; }
            set { SetProperty(ref _TimeOutString, value); }
        }

        public string LicenceInfo
        {
            get { return _LicenceInfo; }
            set { SetProperty(ref _LicenceInfo, value); }
        }

        public bool IsBackOfficeEnabled
        {
            get { return _IsBackOfficeEnabled; }
            set { SetProperty(ref _IsBackOfficeEnabled, value); }
        }

        public bool IsSaniPasseEnabled
        {
            get { return _IsSaniPasseEnabled; }
            set { SetProperty(ref _IsSaniPasseEnabled, value); }
        }

        public bool IsCartManagementEnabled
        {
            get { return _IsCartManagementEnabled; }
            set { SetProperty(ref _IsCartManagementEnabled, value); }
        }

        public bool IsClosedSalesEnabled
        {
            get { return _IsClosedSalesEnabled; }
            set { SetProperty(ref _IsClosedSalesEnabled, value); }
        }

        public bool IsCashInEnabled
        {
            get { return _IsCashInEnabled; }
            set { SetProperty(ref _IsCashInEnabled, value); }
        }

        public bool IsPrintNoteEnabled
        {
            get { return _IsPrintNoteEnabled; }
            set { SetProperty(ref _IsPrintNoteEnabled, value); }
        }

        public bool IsClaimEnabled
        {
            get { return _IsClaimEnabled; }
            set { SetProperty(ref _IsClaimEnabled, value); }
        }

        public bool IsLimEnabled
        {
            get { return _IsLimEnabled; }
            set { SetProperty(ref _IsLimEnabled, value); }
        }

        public bool IsDirEnabled
        {
            get { return _IsDirEnabled; }
            set { SetProperty(ref _IsDirEnabled, value); }
        }

        public bool IsOrderEnabled
        {
            get { return _IsOrderEnabled; }
            set { SetProperty(ref _IsOrderEnabled, value); }
        }

        #endregion

        #region Start

        /// <summary>
        /// The device back button leaves the home page where it is: it is the base state of the
        /// application, shown over the order page while no order is open.
        /// </summary>
        public override void OnBackButtonPressed()
        {
        }

        /// <summary>
        /// The order page opens the home page once the terminal is set up; the first time, or after
        /// a disconnection, a user connects before the buttons show.
        /// </summary>
        public override void OnAppearing()
        {
            // While shown, "N TACHE(S) EN COURS" follows the queue.
            BGTaskManager.Instance.Changed -= OnBGTasksChanged;
            BGTaskManager.Instance.Changed += OnBGTasksChanged;
            RefreshInfos();
            if (ASUserManager.CurrentUser != null)
                IsVisible = true;
            else if (!_IsConnecting)
                ConnectUserStep();
        }

        public override void OnDisappearing()
        {
            BGTaskManager.Instance.Changed -= OnBGTasksChanged;
        }

        void OnBGTasksChanged() => Device.BeginInvokeOnMainThread(() => PendingBGTaskCount = BGTaskManager.Instance.PendingCount);

        /// <summary>
        /// The user types a personal code (IsUserConnectionByCode), or picks a login in the list
        /// and types its password if it has one. The start ends with the buttons shown.
        /// </summary>
        void ConnectUserStep()
        {
            IsVisible = false;
            _IsConnecting = true;
            if (SettingsService.IsUserConnectionByCode)
            {
                NavigationService.ShowPassCodeDialogAsync("Connexion", "Entrer votre code", string.Empty, async (dialogResult, code) =>
                {
                    await NavigationService.CloseDialogAsync(false);
                    if (dialogResult == true)
                    {
                        var user = ASUserManager.GetUsers(false).FirstOrDefault(it => !string.IsNullOrEmpty(it.Password) && it.Password == code);
                        if (user == null)
                        {
                            await DialogService.ShowAlertAsync("Code inconnu", "Connexion", "Ok");
                            ConnectUserStep();
                        }
                        else
                            FinalConnectStep(user);
                    }
                    else
                        ConnectUserStep();
                }, true);
                return;
            }

            var choices = ASUserManager.GetUsers(false).OrderBy(it => it.Login)
                .Select(it => new ChoiceItem { Value = it.Login, Name = it.Login, ImageSource = it.ImageSource, Tag = it });
            NavigationService.ShowChoiceDialogAsync("Connexion", "Choisir l'utilisateur", choices, SettingsService.LastSelectedUserLogin, async (dialogResult, choice) =>
            {
                await NavigationService.CloseDialogAsync(false);
                if (dialogResult != true || choice == null)
                {
                    ConnectUserStep();
                    return;
                }

                var user = (User)choice.Tag;
                if (string.IsNullOrEmpty(user.Password))
                {
                    FinalConnectStep(user);
                    return;
                }
                await NavigationService.ShowPassCodeDialogAsync(user.Login, "Entrer le mot de passe", string.Empty, async (passResult, password) =>
                {
                    await NavigationService.CloseDialogAsync(false);
                    if (passResult == true && ASUserManager.IsValid(user, password))
                        FinalConnectStep(user);
                    else
                    {
                        if (passResult == true)
                            await DialogService.ShowAlertAsync("Mot de passe incorrect", "Connexion", "Ok");
                        ConnectUserStep();
                    }
                }, true);
            }, true);
        }

        void FinalConnectStep(User user)
        {
            _IsConnecting = false;
            ASUserManager.CurrentUser = user;
            SettingsService.LastSelectedUserLogin = user.Login;
            RefreshInfos();
            IsVisible = true;
        }

        /// <summary>
        /// Buttons from the settings, terminal, preparation profile, printer, pending background
        /// tasks, configuration age and licence.
        /// </summary>
        void RefreshInfos()
        {
            IsHeaderStateViewVisible = SettingsService.IsHeaderStateViewVisible;
            IsBackOfficeEnabled = SettingsService.IsBackOfficeEnabled;
            IsSaniPasseEnabled = SettingsService.IsSaniPasseEnabled;
            IsCartManagementEnabled = SettingsService.IsCartManagementEnabled;
            IsClosedSalesEnabled = SettingsService.IsClosedSalesEnabled;
            IsCashInEnabled = SettingsService.IsCashInEnabled;
            IsPrintNoteEnabled = SettingsService.IsPrintNoteEnabled;
            IsClaimEnabled = SettingsService.IsClaimEnabled;
            IsLimEnabled = SettingsService.IsLimEnabled;
            IsDirEnabled = SettingsService.IsDirEnabled;
            IsOrderEnabled = SettingsService.IsOrderEnabled;

            PosMachineTitle = ASPosMachineManager.GetCurrentPosMachineName();
            if (Appx.IsConfigObjectLoaded)
            {
                PreparationProfil = ASPrimarySystemConfigurationStateManager.GetPreparationProfilsManager().Profils.GetProfilById(SettingsService.PreparationProfilId);
                DefaultPrinter = ASPrimarySystemConfigurationStateManager.GetSharedPrintersManager().SharedPrinters.GetById(SettingsService.DefaultPrinterId);
            }
            PendingBGTaskCount = BGTaskManager.Instance.PendingCount;

            if (Appx.ConfigDate == null)
                TimeOutString = "Aucune configuration";
            else if (Appx.IsConfigObjectExpired(SettingsService.ConfigTimeOutInH))
                TimeOutString = $"Configuration du {Appx.ConfigDate:dd/MM HH:mm} expirée";
            else
                TimeOutString = $"Configuration du {Appx.ConfigDate:dd/MM HH:mm}";

            LicenceInfo = ASPosMachineManager.GetLicenceReader().RemainingDaysAsString;
            // Refreshes what the page reads through Appx (the connected user).
            OnPropertyChanged(nameof(Appx));
        }

        #endregion

        #region Workflows

        /// <summary>
        /// An order handed back by a workflow becomes the current order, for the order page.
        /// </summary>
        void OpenSalesOrderStep(bool isOk, Appx.OpData.OpSalesOrder opSalesOrder)
        {
            _IsTapping = false;
            if (!isOk || opSalesOrder == null)
            {
                RefreshInfos();
                return;
            }
            Appx.CurrentOpSalesOrder = opSalesOrder;
            Callback?.Invoke(true, this);
        }

        bool BeginTap()
        {
            if (_IsTapping || !IsVisible)
                return false;
            _IsTapping = true;
            return true;
        }

        void EndTap(bool isOk)
        {
            _IsTapping = false;
            RefreshInfos();
        }

        void NewSalesOrder(SalesType salesType)
        {
            if (!BeginTap()) return;
            new _NewSalesOrderViewModel { SalesType = salesType }.RunWorkFlow(OpenSalesOrderStep);
        }

        public ICommand OrderCommand => new Command(() => NewSalesOrder(null));

        public ICommand NewDirCommand => new Command(() => NewSalesOrder(Appx.Ref.SalesTypes.SalesTypeCacheByName.GetInstance("DIR")));

        public ICommand NewLimCommand => new Command(() => NewSalesOrder(Appx.Ref.SalesTypes.SalesTypeCacheById.GetInstance(SalesType.LIM_Id)));

        public ICommand CashInCommand => new Command(() =>
        {
            if (!BeginTap()) return;
            new _CashInViewModel().RunWorkFlow(CashInSalesOrderStep);
        });

        /// <summary>
        /// The order locked by the cash-in workflow is paid here, whole or split as the settings
        /// offer it (by items: IsSalesOrderPaymentSplitVisible, by guest share:
        /// IsSalesOrderSplitVisible), then closed on the server; the home page stays.
        /// </summary>
        void CashInSalesOrderStep(bool isOk, Appx.OpData.OpSalesOrder opSalesOrder)
        {
            if (!isOk || opSalesOrder == null)
            {
                EndTap(false);
                return;
            }
            var choices = new List<ChoiceItem> { new ChoiceItem { Value = "C", Name = "Encaisser" } };
            if (SettingsService.IsSalesOrderPaymentSplitVisible)
                choices.Add(new ChoiceItem { Value = "I", Name = "Encaisser par article" });
            if (SettingsService.IsSalesOrderSplitVisible)
                choices.Add(new ChoiceItem { Value = "S", Name = "Séparer la note" });
            if (choices.Count == 1)
            {
                CashInWholeStep(opSalesOrder);
                return;
            }
            NavigationService.ShowChoiceDialogAsync("Encaissement", opSalesOrder.SalesOrder.DisplayName, choices, "C", async (dialogResult, choice) =>
            {
                await NavigationService.CloseDialogAsync(false);
                if (dialogResult != true || choice == null)
                    AbortCashInStep(opSalesOrder);
                else if (choice.Value == "I")
                    CashInByItemsStep(opSalesOrder);
                else if (choice.Value == "S")
                    SplitStep(opSalesOrder);
                else
                    CashInWholeStep(opSalesOrder);
            }, true);
        }

        /// <summary>
        /// The cash-in dialog on the current order for what remains to pay.
        /// </summary>
        void CashInWholeStep(Appx.OpData.OpSalesOrder opSalesOrder)
        {
            NavigationService.ShowDialogAsync<SalesOrderCashInViewModel>(async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(false);
                if (dialogResult == true)
                    CloseCashInStep(opSalesOrder, vm.SalesOrderPayments, vm.IsPrintReceiptRequested, vm.IsPrintCBTransactionRequested, vm.IsPrintProofRequested);
                else
                    AbortCashInStep(opSalesOrder);
            }, true);
        }

        void CashInByItemsStep(Appx.OpData.OpSalesOrder opSalesOrder)
        {
            var config = new SalesOrderCashInSplitDialogConfig
            {
                SalesOrder = opSalesOrder.SalesOrder,
                TargetTotalPayment = opSalesOrder.SalesOrder.TotalRemainDue,
                SplitItems = ASSalesOrderDetailManager.GetCashInSplitItems(opSalesOrder.SalesOrderDetails.Values.ToList())
            };
            NavigationService.ShowDialogAsync<SalesOrderCashInSplitViewModel>(config, async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(false);
                if (dialogResult == true)
                    CloseCashInStep(opSalesOrder, vm.SalesOrderPayments, false, false, false);
                else
                    AbortCashInStep(opSalesOrder);
            }, true);
        }

        /// <summary>
        /// Each part split off is paid and closed by the split dialog; what is left of the order is
        /// then paid whole.
        /// </summary>
        void SplitStep(Appx.OpData.OpSalesOrder opSalesOrder)
        {
            var config = new SalesOrderSplitDialogConfig { SalesOrder = opSalesOrder.SalesOrder, SalesOrderDetails = opSalesOrder.SalesOrderDetails.Values.ToList() };
            NavigationService.ShowDialogAsync<SalesOrderSplitViewModel>(config, async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(false);
                if (dialogResult == true)
                    CashInWholeStep(opSalesOrder);
                else
                    AbortCashInStep(opSalesOrder);
            }, true);
        }

        async void CloseCashInStep(Appx.OpData.OpSalesOrder opSalesOrder, IEnumerable<SalesOrderPayment> salesOrderPayments, bool printReceipt, bool printCBTransaction, bool printProof)
        {
            opSalesOrder.SalesOrderPayments.AddRange(salesOrderPayments);
            string sharedPrinterId = null;
            if (printReceipt || printCBTransaction || printProof)
            {
                var printer = new _SelectReceiptPrinterViewModel();
                var selected = new TaskCompletionSource<bool>();
                printer.RunWorkFlow(result => selected.TrySetResult(result));
                await selected.Task;
                sharedPrinterId = printer.SharedPrinterId;
            }
            await new _CashInSyncSalesOrderToServerViewModel(opSalesOrder, opSalesOrder.MergeMode, printReceipt, printCBTransaction, sharedPrinterId,
                this, SettingsService.UseDirectSyncMode, printProof).RunAsync();
            // Not closed: the order stays in the offline cache with its payments.
            Appx.CurrentOpSalesOrder = null;
            EndTap(true);
        }

        /// <summary>
        /// Nothing paid: the order is left to the server again.
        /// </summary>
        async void AbortCashInStep(Appx.OpData.OpSalesOrder opSalesOrder)
        {
            await new _BGAbortLocalSalesOrderViewModel(opSalesOrder.SalesOrder, this).RunAsync();
            Appx.CurrentOpSalesOrder = null;
            EndTap(false);
        }

        public ICommand CartManagementCommand => new Command(() =>
        {
            if (!BeginTap()) return;
            new _CartViewModel().RunWorkFlow(OpenSalesOrderStep);
        });

        public ICommand PrintNoteCommand => new Command(() =>
        {
            if (!BeginTap()) return;
            new _PrintNoteViewModel(this).RunWorkFlow(EndTap);
        });

        /// <summary>
        /// RECLAMER SUITE: asks the master terminal for the next course of an open order picked as
        /// for the note print. Cancelling the pick does nothing.
        /// </summary>
        public ICommand ClaimCommand => new Command(() =>
        {
            if (!BeginTap()) return;
            NavigationService.ShowDialogAsync<PendingSalesOrdersDialogViewModel>(new PendingSalesOrdersDialogConfig { IsNewEnabled = false, IsMapEnabled = SettingsService.OrderMode == 0 },
                async (dialogResult, vm) =>
                {
                    await NavigationService.CloseDialogAsync(false);
                    SalesOrder salesOrder = dialogResult == true ? vm.OkSalesOrder : null;
                    try
                    {
                        if (salesOrder != null)
                        {
                            await ASMessageManager.PostRequestSalesOrderMessageAsync(salesOrder.SalesOrderId, null, EPrintLocation.All,
                                ASPosMachineManager.GetPreparationProfilId(salesOrder), ASUserManager.GetCurrentUserLogin(),
                                ASPosMachineManager.GetCurrentPosMachineName(), ASPosMachineManager.GetMasterMachineName());
                            await DialogService.ShowToastAsync("Suite réclamée pour " + salesOrder.DisplayName);
                        }
                    }
                    catch (Exception ex)
                    {
                        await DialogService.ShowAlertAsync(ex.Message, "Réclamer suite", "Ok");
                    }
                    EndTap(salesOrder != null);
                });
        });

        public ICommand ClosedSalesCommand => new Command(() =>
        {
            if (!BeginTap()) return;
            new _ShowClosedSalesOrdersViewModel().RunWorkFlow(EndTap);
        });

        #endregion

        #region Other commands

        /// <summary>
        /// Disconnects the user; the next one connects at once.
        /// </summary>
        public ICommand DisconnectCommand => new Command(async () =>
        {
            if (!BeginTap()) return;
            var isOk = await DialogService.ShowConfirmAsync("Se déconnecter ?", "Quitter", "Oui", "Non");
            _IsTapping = false;
            if (!isOk) return;
            ASUserManager.CurrentUser = null;
            ConnectUserStep();
        });

        /// <summary>
        /// Opens the settings; when the configuration is protected, a user who is not admin
        /// types the administrator code first.
        /// </summary>
        public ICommand CustomizeCommand => new Command(async () =>
        {
            if (_IsTapping) return;
            _IsTapping = true;
            if (SettingsService.IsConfigProtected && !IsAdmin)
            {
                await NavigationService.ShowPassCodeDialogAsync("Configuration", "Entrer le code administrateur", string.Empty, async (dialogResult, code) =>
                {
                    await NavigationService.CloseDialogAsync(false);
                    if (dialogResult == true && code == ASPosMachineManager.GetSysAdminCode())
                        ShowSettings();
                    else
                    {
                        _IsTapping = false;
                        if (dialogResult == true)
                            await DialogService.ShowAlertAsync("Code incorrect", "Configuration", "Ok");
                    }
                }, true);
                return;
            }
            ShowSettings();
        });

        void ShowSettings()
        {
            NavigationService.ShowDialogAsync<SettingsDialogViewModel>(async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(false);
                _IsTapping = false;
                RefreshInfos();
            }, true);
        }

        /// <summary>
        /// Shows how many background tasks (sync, send, cash-in, notes) are still waiting, and the
        /// last error of a dropped one.
        /// </summary>
        public ICommand ManagePendingBGTaskCommand => new Command(async () =>
        {
            PendingBGTaskCount = BGTaskManager.Instance.PendingCount;
            var message = $"{PendingBGTaskCount} tâche(s) en cours";
            if (!string.IsNullOrEmpty(BGTaskManager.Instance.LastError))
                message += "\nDernière erreur : " + BGTaskManager.Instance.LastError;
            await DialogService.ShowAlertAsync(message, "Tâches", "Fermer");
        });

        /// <summary>
        /// A tap on "Chargement ..." shows the buttons without waiting for the start to end.
        /// </summary>
        public ICommand ToggleIsVisibleCommand => new Command(() => IsVisible = !IsVisible);

        #endregion
    }
}
