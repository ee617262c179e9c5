/*
 * Lets the user settle a sales order item by item. InitializeAsync takes the config, builds the
 * visible item list, starts an empty payment list and computes the totals. The view reports its
 * selection through RefreshSelectedItems, which sums prices into TotalValue. CashInCommand then
 * marks the selection paid, either directly for a zero total or after the partial dialog returns
 * payments for that amount. Each time, the totals are recomputed, and the dialog closes through
 * Callback or NavigationService once nothing remains. CancelCommand asks for confirmation, or
 * refuses, when payments already exist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimera.Objects;
using JalvoVan.Services;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    public class SalesOrderCashInSplitViewModel : DialogViewModelBase<SalesOrderCashInSplitViewModel>
    {
        /// <summary>
        /// Cleared while the partial payment dialog is open, and set again when its callback runs
        /// or the page reappears.
        /// </summary>
        private bool _IsCommandEnabled;
        private SalesOrderCashInSplitDialogConfig _Data;
        private bool _AllVisible;
        private ObservableCollection<SalesOrderPayment> _SalesOrderPayments;
        private IEnumerable<object> _SelectedItems;
        private decimal _TotalValue;
        private decimal _TotalReceived;
        private decimal _TotalRemaining;
        /// <summary>
        /// A fresh copy of Data.SplitItems, filtered by AllVisible, rebuilt by RefreshItems.
        /// </summary>
        private ObservableCollection<CashInSplitItem> _Items;

        public SalesOrderCashInSplitViewModel ()
        {
            _IsCommandEnabled = true;
        }

        public bool IsCommandEnabled
        {
            get
            {
                return _IsCommandEnabled;
            }

            set
            {
                SetProperty (ref _IsCommandEnabled , value);

            }
        }

        public override void OnAppearing ()
        {
            IsCommandEnabled = true;
        }

        public SalesOrderCashInSplitDialogConfig Data {
            get {
                return _Data;
            }
            set {
                SetProperty (ref _Data , value);
            }
        }

        /// <summary>
        /// When false, RefreshItems leaves out items already marked Paid. A change takes effect
        /// only on the next RefreshItems call, for example through RefreshItemsCommand.
        /// </summary>
        public bool AllVisible {
            get {
                return _AllVisible;
            }
            set {
                SetProperty (ref _AllVisible , value);
            }
        }


        public ObservableCollection<SalesOrderPayment> SalesOrderPayments {
            get {
                return _SalesOrderPayments;
            }
            set {
                SetProperty (ref _SalesOrderPayments , value);
            }
        }

        /// <summary>
        /// Any other navigation data leaves the model uninitialized. Data must be set before the
        /// refresh calls, and SalesOrderPayments must exist before RefreshTotalPayments enumerates
        /// it.
        /// </summary>
        public override Task InitializeAsync (object navigationData)
        {
            if (navigationData != null && navigationData is SalesOrderCashInSplitDialogConfig) {

                Data = navigationData as SalesOrderCashInSplitDialogConfig;
                RefreshItems ( );

                SalesOrderPayments = new ObservableCollection<SalesOrderPayment> ( );
                RefreshTitle ( );
                RefreshTotalPayments ( );
            }
            return Task.FromResult (true);
        }

        /// <summary>
        /// The collection holds the same CashInSplitItem instances as Data.SplitItems, so status
        /// changes made here are also seen through the config's list.
        /// </summary>
        void RefreshItems ( )
        {
            if (AllVisible)
                Items = new ObservableCollection<CashInSplitItem> (Data.SplitItems);
            else
                Items = new ObservableCollection<CashInSplitItem> (Data.SplitItems.Where (it => it.CashInStatus != ECashInStatus.Paid));

        }

        void RefreshTotalPayments ( )
        {
            // With payments of 30 and 20 against a target of 80, TotalReceived is 50 and
            // TotalRemaining is 30. Overpaying makes TotalRemaining negative.
            TotalReceived = SalesOrderPayments.Select (it => it.TotalValue).DefaultIfEmpty ( ).Sum ( );
            TotalRemaining = Data.TargetTotalPayment - TotalReceived;
        }

        /// <summary>
        /// A null selection leaves TotalValue unchanged, and entries that are not CashInSplitItem
        /// are skipped. Prices 12.50 and 7.50 give 20. This does not set SelectedItems, which
        /// CashInCommand reads, so the view must update both.
        /// </summary>
        public void RefreshSelectedItems (IEnumerable<object> selectedItems)
        {
            if (selectedItems != null) {
                var total = decimal.Zero;
                foreach (var it in selectedItems) {
                    CashInSplitItem item = it as CashInSplitItem;
                    if (item != null) {
                        total += item.Price;
                    }
                }
                TotalValue = total;
            }
        }

        public IEnumerable<object> SelectedItems {
            get {
                return _SelectedItems;
            }
            set {
                SetProperty (ref _SelectedItems , value);
            }
        }

        public decimal TotalValue {
            get {
                return _TotalValue;
            }
            set {
                SetProperty (ref _TotalValue , value);
            }
        }

        public decimal TotalReceived {
            get {
                return _TotalReceived;
            }
            set {
                SetProperty (ref _TotalReceived , value);
            }
        }

        public decimal TotalRemaining {
            get {
                return _TotalRemaining;
            }
            set {
                SetProperty (ref _TotalRemaining , value);
            }
        }

        void RefreshTitle ( )
        {
            Title = $"Encaissement séparé : {Data.SalesOrder.DisplayName}";
        }

        public ObservableCollection<CashInSplitItem> Items {
            get {
                return _Items;
            }
            set {
                SetProperty (ref _Items , value);
            }
        }

        public ICommand CashInCommand {
            get {
                return new Command (async ( ) => {

                    // Reads the backing field, so only the value last assigned to SelectedItems
                    // counts here.
                    if (_SelectedItems == null || _SelectedItems.Count ( ) == 0) {
                        DialogService.ShowToastAsync ("Choisir des articles");
                        return;
                    }

                    // A zero-priced selection is marked paid without opening the payment dialog,
                    // and TotalReceived does not change.
                    if (TotalValue == decimal.Zero) {
                        foreach (var it in _SelectedItems) {
                            CashInSplitItem splitItem = it as CashInSplitItem;
                            if (splitItem != null)
                                splitItem.CashInStatus = ECashInStatus.Paid;
                        }
                        // Clearing the selection and then rebuilding Items drops the newly paid
                        // items from view unless AllVisible is set.
                        SelectedItems = null;
                        RefreshTotalPayments ( );
                        RefreshItems ( );
                        await TryOkClose ( );
                    }
                    else {

                        IsCommandEnabled = false;

                        // The partial dialog's target is the selection total, not the order's
                        // remaining balance. IsSplitOperation is not set, so it keeps its default
                        // false.
                        await this.NavigationService.ShowDialogAsync<SalesOrderCashInPartialViewModel> (
                            new SalesOrderCashInPartialDialogConfig ( ) { SalesOrder = Data.SalesOrder, TargetTotalPayment = TotalValue },
                            async (dialogResult , vm) => {

                                await NavigationService.CloseDialogAsync(true);
                                // The command is re-enabled whatever the result, including a
                                // cancelled dialog.
                                IsCommandEnabled = true;

                                // A null or false result leaves the payments and item statuses
                                // untouched.
                                if (dialogResult.GetValueOrDefault ( )) {
                                    var newPayments = vm.SalesOrderPayments;
                                    foreach (var sop in newPayments) {
                                        SalesOrderPayments.Add (sop);
                                    }
                                    // _SelectedItems is read when the callback runs, so the
                                    // selection that gets marked paid is the one current at that
                                    // moment.
                                    foreach (var it in _SelectedItems) {
                                        CashInSplitItem splitItem = it as CashInSplitItem;
                                        if (splitItem != null)
                                            splitItem.CashInStatus = ECashInStatus.Paid;
                                    }
                                    SelectedItems = null;
                                    RefreshTotalPayments ( );
                                    RefreshItems ( );
                                    await TryOkClose ( );
                                }
                            }, true);
                    }
                });
            }
        }

        /// <summary>
        /// Closes only when the received total covers the target: 80 received against 80 closes,
        /// while 50 against 80 keeps the dialog open for further selections. A set Callback takes
        /// precedence over closing through NavigationService.
        /// </summary>
        async Task TryOkClose ()
        {
            if (TotalRemaining <= 0) {
                if (Callback != null)
                    Callback(true, this);
                else
                    await NavigationService.CloseDialogAsync(true);
            }
        }

        public ICommand RefreshItemsCommand {
            get {
                return new Command (( ) => {
                    RefreshItems ( );
                });
            }
        }

        public ICommand CancelCommand {
            get {
                return new Command (async ( ) => {
                    // With no payments recorded, cancelling closes immediately with a false
                    // result.
                    if (SalesOrderPayments != null && SalesOrderPayments.Count > 0) {
                        // When card terminal payments exist, abandoning is refused and the user is
                        // told to cash in the full amount.
                        if (SettingsService.PayUsePaymentService && HasTpeTransaction) {
                            await DialogService.ShowAlertAsync("Des règlements CB ont été saisis.\nVeuillez encaisser en totalité.", "Attention", "OK");
                        } else {
                            var dialogResult = await DialogService.ShowConfirmAsync("Des règlements ont été saisis.\n'Abandonner' supprimera tout les réglements saisis.\nVoulez-vous vraiment abandonner les règlements?", "Attention", "OUI", "NON");
                            if (dialogResult) {
                                if (Callback != null)
                                    Callback(false, this);
                                else
                                    await NavigationService.CloseDialogAsync(true);
                            }
                        }
                    }
                    else {
                        if (Callback != null)
                            Callback(false, this);
                        else
                            await NavigationService.CloseDialogAsync(true);
                    }
                });
            }
        }

        /// <summary>
        /// True when the app flag and the payment-service setting are both on and at least one
        /// payment has a non-empty OperationCode with a TPE payment type.
        /// </summary>
        public bool HasTpeTransaction
        {
            get
            {
                var has = false;
                if (Appx.IsCarrePAY && SettingsService.PayUsePaymentService && SalesOrderPayments != null)
                {
                    foreach(var it in SalesOrderPayments) {
                        if (!string.IsNullOrEmpty(it.OperationCode) && PaymentType.IsTPEType(it.Type)) {
                            has = true;
                        }
                    }
                }
                return has;
            }
        }
    }

    /// <summary>
    /// The config passed to InitializeAsync. SplitItems is shared with the caller, and their
    /// CashInStatus values are changed in place.
    /// </summary>
    public class SalesOrderCashInSplitDialogConfig {
        public SalesOrder SalesOrder { get; set; }
        public decimal TargetTotalPayment { get; set; }
        public List<CashInSplitItem> SplitItems { get; set; }
    }
}
