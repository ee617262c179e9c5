/*
 * Closes a cash-in sales order by loading its mobile sync object, filling in the close,
 * preparation and print options, and then either posting it to the server at once or queuing a
 * background task. RunAsync checks that the machine is activated before it calls SyncStepAsync.
 * SyncStepAsync fills in LocalSalesOrderMobileObject and calls PostStepAsync in a loop for as long
 * as the user agrees to retry. In direct mode, PostStepAsync copies the server's order, details
 * and payments back into OpSalesOrder and prints any returned text items on the embedded printer.
 * LastExecutionResult and LastErrorMessage hold the outcome of the latest attempt for the retry
 * prompt and for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using static JalvoVan.Models.Appx.OpData;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Views.Orders
{
    public class _CashInSyncSalesOrderToServerViewModel : ViewModelBase
    {
        /// <summary>
        /// Only stores the options; nothing runs until RunAsync. The proof quantity and name reach
        /// the server only when printProofIfClosed is true, and the two nullable print flags count
        /// as a request in the local print checks only when they are true.
        /// </summary>
        public _CashInSyncSalesOrderToServerViewModel(OpSalesOrder opSalesOrder, EMergeMode mergeMode, bool? printReceipt,
            bool? printCBTransaction, string sharedPrinterId,
            ViewModelBase rootViewModel, bool useDirectSync, bool printProofIfClosed = false, int? proofQty = null, String proofName = null)
        {
            OpSalesOrder = opSalesOrder;
            _RootViewModel = rootViewModel;
            _MergeMode = mergeMode;
            PrintReceipt = printReceipt;
            PrintCBTransaction = printCBTransaction;
            UseDirectSync = useDirectSync;
            SharedPrinterId = sharedPrinterId;
            PrintProofIfClosed = printProofIfClosed;
            ProofQty = proofQty;
            ProofName = proofName;
        }

        public bool UseDirectSync { get; set; }

        public bool PrintProofIfClosed { get; set; }

        public int? ProofQty { get; set; }

        public String ProofName { get; set; }

        private bool? PrintCBTransaction { get; set; }

        private bool? PrintReceipt { get; set; }

        public string SharedPrinterId { get; set; }

        private EMergeMode _MergeMode;

        /// <summary>
        /// The setter raises OnPropertyChanged only when the value changes. The constructor writes
        /// the backing field directly, so no notification is raised there. A value of Merge turns
        /// on IsMergeMode in the sync object.
        /// </summary>
        public EMergeMode MergeMode
        {
            get => _MergeMode;
            private set
            {
                if (_MergeMode == value)
                    return;
                _MergeMode = value;
                OnPropertyChanged();
            }
        }

        private ViewModelBase _RootViewModel;

        public ViewModelBase RootViewModel
        {
            get => _RootViewModel;
            private set
            {
                if (_RootViewModel == value)
                    return;
                _RootViewModel = value;
                OnPropertyChanged();
            }
        }

        private OpSalesOrder OpSalesOrder { get; set; }

        private SalesOrderMobileObject LocalSalesOrderMobileObject { get; set; }

        private SalesOrderMobileObject ServerSalesOrderMobileObject { get; set; }

        public string LastErrorMessage { get; set; }

        public bool? LastExecutionResult { get; set; }

        public async Task<bool?> RunAsync()
        {
            // When the machine is not activated, this clears the root busy flag, shows a notice
            // and returns false without loading or changing the order.
            if (!ASPosMachineManager.IsValid())
            {
                RootViewModel.IsBusy = false;
                await DialogService.ShowNotificationAsync("Veuillez activer cette machine sur le serveur");
                return false;
            }
            return await SyncStepAsync();
        }

        /// <summary>
        /// The close itself, once the machine is known to be activated.
        /// </summary>
        public async Task<bool?> SyncStepAsync()
        {
            // Reloads the sync object from local storage by order id, so every run starts from the
            // stored order and then stamps it with the master machine, current machine, user,
            // close flag and preparation profile.
            LocalSalesOrderMobileObject = ASSyncManager.GetSalesOrderMobileObject(OpSalesOrder.SalesOrder.SalesOrderId);
            LocalSalesOrderMobileObject.MasterPosMachineName = ASPosMachineManager.GetMasterMachineName();
            LocalSalesOrderMobileObject.SendToPreparation = true;
            LocalSalesOrderMobileObject.UserLogin = ASUserManager.GetCurrentUserLogin();
            LocalSalesOrderMobileObject.PosMachineName = ASPosMachineManager.GetCurrentPosMachineName();
            LocalSalesOrderMobileObject.CloseSalesOrder = true;
            LocalSalesOrderMobileObject.IsMergeMode = MergeMode == EMergeMode.Merge;
            LocalSalesOrderMobileObject.ProfilId = ASPosMachineManager.GetPreparationProfilId(OpSalesOrder.SalesOrder);

            // mobile receipt
            LocalSalesOrderMobileObject.PrintNote = false;

            LocalSalesOrderMobileObject.SharedPrinterId = SharedPrinterId;
            // Embedded printing means the setting is on and no shared printer id was given. In
            // that case the server is asked to return receipt text items for the device to print;
            // otherwise no text items are requested. PrintReceipt is passed on either way.
            if (SettingsService.UseEmbeddedPrinter && string.IsNullOrEmpty(SharedPrinterId))
            {
                LocalSalesOrderMobileObject.PrintReceipt = PrintReceipt;
                LocalSalesOrderMobileObject.WithMobileReceiptTextItems = true;
            }
            else
            {
                LocalSalesOrderMobileObject.PrintReceipt = PrintReceipt;
                LocalSalesOrderMobileObject.WithMobileReceiptTextItems = false;
            }

            // mobile cb transaction
            if (SettingsService.UseEmbeddedPrinter && string.IsNullOrEmpty(SharedPrinterId))
            {
                LocalSalesOrderMobileObject.PrintCBTransactions = PrintCBTransaction;
                LocalSalesOrderMobileObject.SeparateCBTransactions = true;
            }
            else
            {
                LocalSalesOrderMobileObject.PrintCBTransactions = PrintCBTransaction;
                LocalSalesOrderMobileObject.SeparateCBTransactions = false;
            }

            // mobile proof button
            if (PrintProofIfClosed)
            {
                // With embedded printing, server-side proof printing is turned off and proof text
                // items are requested instead; with a shared printer it is the other way round.
                // When no proof was requested, none of these proof fields are set and the loaded
                // values stay.
                if (SettingsService.UseEmbeddedPrinter && string.IsNullOrEmpty(SharedPrinterId))
                {
                    LocalSalesOrderMobileObject.PrintProofIfClosed = false;
                    LocalSalesOrderMobileObject.WithMobileProofTextItems = true;
                }
                else
                {
                    LocalSalesOrderMobileObject.PrintProofIfClosed = true;
                    LocalSalesOrderMobileObject.WithMobileProofTextItems = false;
                }

                LocalSalesOrderMobileObject.ProofQty = ProofQty;
                LocalSalesOrderMobileObject.ProofName = ProofName;
            }

            // mobile proofvoucher products
            if (SettingsService.UseEmbeddedPrinter && string.IsNullOrEmpty(SharedPrinterId))
            {
                // Product vouchers are separated only in embedded mode; in the other case the
                // loaded value is left as it is.
                LocalSalesOrderMobileObject.SeparateProductVouchers = true;
            }



            var hasEmbeddedPrint = SettingsService.UseEmbeddedPrinter && string.IsNullOrEmpty(SharedPrinterId);
            // Embedded printing forces direct mode, because the local print steps in PostStepAsync
            // only run on the server's reply to a direct post.
            var useDirectSyncMode = UseDirectSync || hasEmbeddedPrint;

            bool retry;
            do
            {
                // A null result counts as a failure through GetValueOrDefault. After a failure,
                // the countdown dialog decides whether to loop. For example, if the post fails and
                // the user answers no, the loop ends and false is returned.
                retry = !(await PostStepAsync(useDirectSyncMode)).GetValueOrDefault();
                if (retry)
                {
                    retry = await NavigationService.ShowDecountDialogAsync("Question", "Echec synchronisation.\nRé-essayer?\n" + LastErrorMessage, TimeSpan.FromSeconds(7),true);
                }
            } while (retry);

            // Holds true after a successful attempt, or false when the last attempt failed and no
            // retry was chosen.
            return LastExecutionResult;
        }

        /// <summary>
        /// Posts and prints directly when the flag is true. A false or null flag queues a
        /// background task instead.
        /// </summary>
        private async Task<bool?> PostStepAsync(bool? useDirectSyncMode)
        {
            if (useDirectSyncMode == true)
            {
                try
                {
                    // IsSync stays true only while the post is in progress. It is reset on success
                    // and in the catch block.
                    RootViewModel.IsSync = true;
                    ServerSalesOrderMobileObject = await ASSyncManager.PostSalesOrderMobileObjectAsync(LocalSalesOrderMobileObject);
                    OpSalesOrder.SalesOrder = ServerSalesOrderMobileObject.SalesOrder;
                    // The server's details and payments replace the local collections only when
                    // their arrays are non-empty, so a null or empty array keeps the existing
                    // ones. A duplicate SalesOrderDetailId makes ToDictionary throw, and the
                    // attempt is then reported as failed.
                    if (ServerSalesOrderMobileObject.SalesOrderDetails != null && ServerSalesOrderMobileObject.SalesOrderDetails.Length != 0)
                        OpSalesOrder.SalesOrderDetails = ServerSalesOrderMobileObject.SalesOrderDetails.ToDictionary(it => it.SalesOrderDetailId);
                    if (ServerSalesOrderMobileObject.SalesOrderPayments != null && ServerSalesOrderMobileObject.SalesOrderPayments.Length != 0)
                        OpSalesOrder.SalesOrderPayments = ServerSalesOrderMobileObject.SalesOrderPayments.ToList();

                    // The result is set before printing, so an exception thrown by a print step is
                    // caught and overwrites it with false.
                    LastExecutionResult = true;
                    RootViewModel.IsSync = false;

                    // Set to true after the first print, so each later print waits for the user to
                    // press OK.
                    var shouldPressOKTOContinue = false;
                    if (ServerSalesOrderMobileObject.ResultReceiptTextItems != null && ServerSalesOrderMobileObject.ResultReceiptTextItems.Count > 0
                        && LocalSalesOrderMobileObject.WithMobileReceiptTextItems && PrintReceipt == true)
                    {
                        shouldPressOKTOContinue = true;
                        await EmbeddedPrint(ServerSalesOrderMobileObject.ResultReceiptTextItems);
                    }

                    // This check uses the server's SeparateCBTransactions flag, not the local one.
                    if (ServerSalesOrderMobileObject.ResultCBTransactionsTextItems != null
                        && ServerSalesOrderMobileObject.ResultCBTransactionsTextItems.Count > 0
                        && ServerSalesOrderMobileObject.SeparateCBTransactions
                        && PrintCBTransaction == true)
                    {
                        // The Count > 0 check guarantees the do-while runs at least once. For
                        // example, with two card receipts and the main receipt already printed, it
                        // shows 1/2 and prints, then shows 2/2 and prints. With no main receipt,
                        // the first card receipt prints without a prompt.
                        var cbTransactionCount = ServerSalesOrderMobileObject.ResultCBTransactionsTextItems.Count;
                        var cbTransactionIndex = 0;
                        do
                        {
                            if (shouldPressOKTOContinue)
                                await DialogService.ShowAlertAsync(
                                    $"Appuyer sur Ok pour imprimer le reçu CB {cbTransactionIndex + 1}/{cbTransactionCount}", "Impression suite", "Ok");
                            await EmbeddedPrint(ServerSalesOrderMobileObject.ResultCBTransactionsTextItems[cbTransactionIndex++]);
                            shouldPressOKTOContinue = true;
                        } while (cbTransactionIndex < cbTransactionCount);
                    }

                    // The proof prints only when proof text items were requested locally and a
                    // proof was asked for.
                    if (ServerSalesOrderMobileObject.ResultProofTextItems != null && ServerSalesOrderMobileObject.ResultProofTextItems.Count > 0
                        && LocalSalesOrderMobileObject.WithMobileProofTextItems && PrintProofIfClosed)
                    {
                        if (shouldPressOKTOContinue)
                            await DialogService.ShowAlertAsync("Appuyer sur Ok pour imprimer le justificatif", "Impression suite", "Ok");
                        await EmbeddedPrint(ServerSalesOrderMobileObject.ResultProofTextItems);
                    }

                    // mobile proofvoucher products
                    if (ServerSalesOrderMobileObject.ResultProductVouchersTextItems != null
                        && ServerSalesOrderMobileObject.ResultProductVouchersTextItems.Count > 0)
                    {
                        // No local flag is checked here, so product vouchers print whenever the
                        // server returns any. Each one is numbered the same way as the card
                        // receipts.
                        var productVoucherCount = ServerSalesOrderMobileObject.ResultProductVouchersTextItems.Count;
                        var productVoucherIndex = 0;
                        do
                        {
                            if (shouldPressOKTOContinue)
                                await DialogService.ShowAlertAsync(
                                    $"Appuyer sur Ok pour imprimer le bon {productVoucherIndex + 1}/{productVoucherCount}", "Impression bon", "Ok");
                            await EmbeddedPrint(ServerSalesOrderMobileObject.ResultProductVouchersTextItems[productVoucherIndex++]);
                            shouldPressOKTOContinue = true;
                        } while (productVoucherIndex < productVoucherCount);
                    }



                    // The offline cache for this order is cleared only after a successful post and
                    // all its prints.
                    ASSalesOrderManager.ClearCacheOffline(LocalSalesOrderMobileObject.SalesOrder.SalesOrderId);

                    return LastExecutionResult;
                }
                catch (Exception ex)
                {
                    LastErrorMessage = ex.Message;
                    LastExecutionResult = false;
                    RootViewModel.IsSync = false;
                    return false;
                }
            }
            else
            {
                // Queued mode hands the order and its print options to a background task and
                // reports success at once. Because of this, the retry loop never sees a failure of
                // the later send. PrintCBTransaction == true turns the nullable flag into a plain
                // bool.
                BGTaskManager.Instance.AddTask(
                    new BGTask_CashInOrder(OpSalesOrder.SalesOrder, PrintReceipt, PrintProofIfClosed, SharedPrinterId,
                        PrintCBTransaction == true, false, false));
                LastExecutionResult = true;
                return true;
            }
        }

        private Task EmbeddedPrint(List<TextItem> textItems)
        {
            // Each call wraps one text item list in its own print view model and returns that
            // model's task, so awaiting it in PostStepAsync runs the prints one after another.
            var viewModel = new _EmbeddedPrintViewModel(textItems, RootViewModel);
            return viewModel.RunTask();
        }
    }

}
