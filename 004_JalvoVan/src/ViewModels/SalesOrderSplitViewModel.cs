/*
 * Drives a dialog where the user picks lines of a sales order to split off into a separate order
 * and cash it in. InitializeAsync takes a SalesOrderSplitDialogConfig and fills Items, Title and
 * TotalRemaining from it. The view reports the user's picks through SelectedItems and
 * RefreshSelectedItems. CashInCommand sends the picked lines and the guest share to the server
 * split view model. On success it reloads the remaining order into Data and opens a partial
 * cash-in dialog for the new split-off order. That dialog's result leads either to CloseSplit,
 * with optional printing after a printer is chosen, or to SyncSplit, which only syncs the payments
 * and leaves the split order pending.
 */
using System;
using System.Windows.Input;
using Brimera.Common;
using Xamarin.Forms;
using System.Threading.Tasks;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Views.Orders;
using System.Collections.Generic;
using System.Linq;

namespace JalvoVan.ViewModels
{
    public class SalesOrderSplitViewModel : Base.DialogViewModelBase<SalesOrderSplitViewModel>
    {
        /// <summary>
        /// Turned off while the server split runs and turned back on once RunAsync returns,
        /// whatever the result, so the buttons come back after a failure too.
        /// </summary>
        private bool _IsCommandEnabled = true;
        public bool IsCommandEnabled
        {
            get { return _IsCommandEnabled; }
            set
            {
                SetProperty(ref _IsCommandEnabled, value);
            }
        }

        public override void OnAppearing()
        {
            IsCommandEnabled = true;
        }

        private SalesOrderSplitDialogConfig _Data;
        public SalesOrderSplitDialogConfig Data
        {
            get { return _Data; }
            set
            {
                SetProperty(ref _Data, value);
            }
        }

        /// <summary>
        /// Any other navigation data leaves Data unset and skips every refresh, but still returns a
        /// completed task.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            if (navigationData != null && navigationData is SalesOrderSplitDialogConfig)
            {
                Data = navigationData as SalesOrderSplitDialogConfig;

                // Guest counter
                if (Data.SalesOrder.GuestCount.GetValueOrDefault() > 0)
                {
                    GuestCountPart = 1;
                }

                RefreshItems();

                RefreshTitle();

                RefreshTotalPayments();
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Number of guests moved to the split-off order, passed to the split view model. The plus
        /// and minus commands keep it between 0 and the order's guest count: with 4 guests it
        /// starts at 1, three presses of plus reach 4, and a fourth press is ignored.
        /// </summary>
        private int _GuestCountPart;
        public int GuestCountPart
        {
            get { return _GuestCountPart; }
            set
            {
                SetProperty(ref _GuestCountPart, value);
            }
        }

        public ICommand GuestCountPartPlusCommand
        {
            get => new Command(() =>
            {
                if (GuestCountPart < Data.SalesOrder.GuestCount.GetValueOrDefault())
                    GuestCountPart++;
            });
        }

        public ICommand GuestCountPartMinusCommand
        {
            get => new Command(() =>
            {
                if (GuestCountPart > 0)
                    GuestCountPart--;
            });
        }

        /// <summary>
        /// Replaces the whole collection rather than editing it, so the view gets one property
        /// change. It runs again after a successful split so the list shows only the lines still
        /// left on the order.
        /// </summary>
        private void RefreshItems()
        {
            List<SalesOrderDetailSplitItem> itemsList = ASSalesOrderDetailManager.GetSalesOrderDetailSplitItems(Data.SalesOrderDetails);
            Items = new System.Collections.ObjectModel.ObservableCollection<SalesOrderDetailSplitItem>(itemsList);
        }

        /// <summary>
        /// TryOkClose reads this value to decide whether the dialog may close as finished.
        /// </summary>
        private void RefreshTotalPayments()
        {
            TotalRemaining = Data.SalesOrder.TotalDue;
        }

        /// <summary>
        /// Adds up Price over the picked entries of type SalesOrderDetailSplitItem and skips any
        /// other objects. Two picks priced 3.50 and 2.00 give a TotalValue of 5.50. A null argument
        /// leaves TotalValue as it was, and this method does not set SelectedItems.
        /// </summary>
        public void RefreshSelectedItems(IEnumerable<object> selectedItems)
        {
            if (selectedItems != null)
            {
                decimal value = 0;

                foreach (var selectedItem in selectedItems)
                {
                    var t = selectedItem as SalesOrderDetailSplitItem;
                    if (t != null)
                    {
                        value += t.Price;
                    }
                }

                TotalValue = value;
            }
        }

        /// <summary>
        /// Set from the view; CashInCommand reads it through the backing field.
        /// </summary>
        private IEnumerable<object> _SelectedItems;
        public IEnumerable<object> SelectedItems
        {
            get { return _SelectedItems; }
            set { SetProperty(ref _SelectedItems, value); }
        }

        private decimal _TotalValue;
        public decimal TotalValue
        {
            get { return _TotalValue; }
            set
            {
                SetProperty(ref _TotalValue, value);
            }
        }

        private decimal _TotalRemaining;
        public decimal TotalRemaining
        {
            get { return _TotalRemaining; }
            set
            {
                SetProperty(ref _TotalRemaining, value);
            }
        }

        private void RefreshTitle()
        {
            Title = "Séparation de la note" + "\n" +  Data.SalesOrder.DisplayName;
        }

        private System.Collections.ObjectModel.ObservableCollection<SalesOrderDetailSplitItem> _Items;
        public System.Collections.ObjectModel.ObservableCollection<SalesOrderDetailSplitItem> Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items, value); }
        }

        /// <summary>
        /// Runs the printer selection workflow and hands its result, together with the chosen
        /// shared printer id, to the callback.
        /// </summary>
        private void SelectReceiptPrinter(Action<bool, string> callback)
        {
            var vm = new _SelectReceiptPrinterViewModel();

            vm.RunWorkFlow((result) =>
            {
                callback.Invoke(result, vm.SharedPrinterId);
            });
        }

        public ICommand CashInCommand
        {
            get => new Command(async () =>
            {
                // With nothing picked, a toast is shown and no split is attempted.
                if (_SelectedItems == null || _SelectedItems.Count() == 0)
                {
                    DialogService.ShowToastAsync("Choisir des articles", toastLength: 1);
                    return;
                }

                // When every line is picked, nothing would stay on the order, so TryOkClose runs
                // instead of a split.
                if (Items.Count == _SelectedItems.Count())
                {
                    await TryOkClose();
                    return;
                }

                IsCommandEnabled = false;

                // Keeps only the entries that are split items before they go to the server.
                var splitItems = new List<SalesOrderDetailSplitItem>();
                foreach (var itSelectedItem in SelectedItems)
                {
                    if (itSelectedItem is SalesOrderDetailSplitItem)
                    {
                        splitItems.Add(itSelectedItem as SalesOrderDetailSplitItem);
                    }
                }

                // The source order comes from Appx.CurrentOpSalesOrder, and GuestCountPart sets
                // how many guests move with the picked lines.
                var vm = new _SplitSyncSalesOrderInServerViewModel(Appx.CurrentOpSalesOrder, splitItems, GuestCountPart, this);

                IsBusy = true;
                var result = await vm.RunAsync();
                IsBusy = false;

                IsCommandEnabled = true;

                // On success, Data is replaced by the remaining order returned by the split, the
                // selection is cleared, and totals and items are refreshed before cash-in opens
                // for the split-off order.
                if (result == true)
                {
                    Data.SalesOrderDetails = vm.OpSalesOrder.SalesOrderDetails.Values.ToList();
                    Data.SalesOrder = vm.OpSalesOrder.SalesOrder;
                    SelectedItems = null;
                    RefreshTotalPayments();
                    RefreshItems();
                    CashInSplit(vm.ServerSalesOrderMobileSplitObject);
                }
                else
                {
                    // On failure, answering yes runs CashInCommand again, which repeats the whole
                    // flow with the same selection.
                    var r = await DialogService.ShowConfirmAsync("Ré-essayer?", "Echec synchronisation", "Oui", "Annuler");
                    if (r == true)
                    {
                        CashInCommand.Execute(null);
                    }
                }
            });
        }

        /// <summary>
        /// Returns at once when the server sent back no split object. The target payment is the
        /// split-off order's TotalDue, so the partial cash-in dialog aims to settle that part in
        /// full.
        /// </summary>
        private async void CashInSplit(SalesOrderMobileSplitObject serverSalesOrderMobileSplitObject)
        {
            if (serverSalesOrderMobileSplitObject == null)
                return;

            var config = new SalesOrderCashInPartialDialogConfig()
            {
                SalesOrder = serverSalesOrderMobileSplitObject.TargetSalesOrderMobileObject.SalesOrder,
                TargetTotalPayment = serverSalesOrderMobileSplitObject.TargetSalesOrderMobileObject.SalesOrder.TotalDue,
                IsSplitOperation = true
            };

            await NavigationService.ShowDialogAsync<SalesOrderCashInPartialViewModel>(config, async (dialogResult, vm) =>
            {
                // The cash-in dialog is closed first, whatever its result, before the follow-up
                // step runs.
                await NavigationService.CloseDialogAsync(true);

                if (dialogResult == true)
                {
                    // The printer prompt appears only if receipt, card transaction or proof
                    // printing was asked for. The printer id chosen there decides which printer
                    // CloseSplit names in its toast.
                    bool print = vm.IsPrintReceiptRequested || vm.IsPrintCBTransactionRequested || vm.IsPrintProofRequested;
                    if (print == true)
                    {
                        SelectReceiptPrinter((selectResult, sharedPrinterId) =>
                        {
                            CloseSplit(vm.Data.SalesOrder, vm.SalesOrderPayments.ToList(), vm.IsPrintReceiptRequested, vm.IsPrintCBTransactionRequested, vm.IsPrintProofRequested, sharedPrinterId);
                        });
                    }
                    else
                    {
                        CloseSplit(vm.Data.SalesOrder, vm.SalesOrderPayments.ToList(), vm.IsPrintReceiptRequested, vm.IsPrintCBTransactionRequested, vm.IsPrintProofRequested);
                    }
                }
                else
                {
                    // When cash-in was not confirmed, the payments taken so far are synced and the
                    // split order is left pending.
                    SyncSplit(vm.Data.SalesOrder, vm.SalesOrderPayments.ToList());
                }
            }, true);
        }

        /// <summary>
        /// Reloads the offline copy of the order and replaces its payments with those from the
        /// dialog before syncing. Only a successful sync clears that order's offline cache, and a
        /// toast reports the outcome either way.
        /// </summary>
        private async void SyncSplit(SalesOrder salesOrder, List<SalesOrderPayment> salesOrderPayments)
        {
            var opSalesOrder = ASSalesOrderManager.GetOpSalesOrderOffline(salesOrder.SalesOrderId);
            opSalesOrder.SalesOrderPayments = salesOrderPayments;

            var vmSync = new _SyncSalesOrderToServerViewModel(opSalesOrder, false, this, false, null);
            var result = await vmSync.RunAsync();
            if (result == true)
            {
                ASSalesOrderManager.ClearCacheOffline(opSalesOrder.SalesOrder.SalesOrderId);

                DialogService.ShowToastAsync("Mise en attente de la séparation " + opSalesOrder.SalesOrder.DisplayName, toastLength: 2);
            }
            else
            {
                DialogService.ShowToastAsync("Echec mise en attente de la séparation " + opSalesOrder.SalesOrder.DisplayName + ". Ré-essayer", toastLength: 2);
            }
        }

        /// <summary>
        /// Cash-in sync uses EMergeMode.New with direct sync, and the proof is printed only if the
        /// order ends up closed. After success, when a receipt or proof was asked for, the toast
        /// names the shared printer if an id was given, and otherwise the master machine.
        /// </summary>
        private async void CloseSplit(SalesOrder salesOrder, List<SalesOrderPayment> salesOrderPayments, bool printReceipt, bool printCBTransaction, bool isPrintProofRequested, string sharedPrinterId = null)
        {
            var opSalesOrder = ASSalesOrderManager.GetOpSalesOrderOffline(salesOrder.SalesOrderId);
            opSalesOrder.SalesOrderPayments = salesOrderPayments;

            var vmClose = new _CashInSyncSalesOrderToServerViewModel(opSalesOrder, EMergeMode.New, printReceipt, printCBTransaction, sharedPrinterId, this, useDirectSync: true, printProofIfClosed: isPrintProofRequested);
            var result = await vmClose.RunAsync();
            if (result == true)
            {
                if (isPrintProofRequested || printReceipt)
                {
                    if (!String.IsNullOrEmpty(sharedPrinterId))
                    {
                        // Looks up the shared printer by the id returned from the printer
                        // selection.
                        var sharedPrinter = ASPrimarySystemConfigurationStateManager.GetSharedPrintersManager().SharedPrinters.GetById(sharedPrinterId);

                        DialogService.ShowToastAsync("Ticket sur imprimante partagée (" + sharedPrinter.DisplayName + ")", toastLength: 2);
                    }
                    else
                    {
                        DialogService.ShowToastAsync("Ticket sur imprimante caisse (" + ASPosMachineManager.GetMasterMachineName() + ")", toastLength: 2);
                    }
                }
            }
        }

        /// <summary>
        /// Ends with success when nothing remains due, or when every line is picked and the list is
        /// not empty; in any other case it does nothing. With TotalRemaining at 0 it closes even
        /// for a partial pick. With 12 still due, 3 of 3 picked closes, and 2 of 3 does not. A
        /// Callback takes precedence over closing through the navigation service.
        /// </summary>
        private async Task TryOkClose()
        {
            if (TotalRemaining <= decimal.Zero)
            {
                if (Callback != null)
                    Callback(true, this);
                else
                    await NavigationService.CloseDialogAsync(true);
            }
            else if (Items.Count == _SelectedItems.Count() && Items.Count > 0)
            {
                if (Callback != null)
                    Callback(true, this);
                else
                    await NavigationService.CloseDialogAsync(true);
            }
        }

        public ICommand RefreshItemsCommand
        {
            get => new Command(() =>
            {
                RefreshItems();
            });
        }

        /// <summary>
        /// With a Callback set, cancel reports false to it. Without one, the dialog is closed
        /// through the same CloseDialogAsync(true) call the success path uses.
        /// </summary>
        public ICommand CancelCommand
        {
            get => new Command(async () =>
            {
                if (Callback != null)
                    Callback(false, this);
                else
                    await NavigationService.CloseDialogAsync(true);
            });
        }
    }
}
