/*
 * Sends one sales order to the server, either by posting it at once and copying the server's reply
 * back into the in-memory order, or by queuing a background task that syncs it later. RunAsync
 * checks that the machine is activated, then SendStepAsync fills the mobile object from the
 * settings the constructor captured and loops over PostStepAsync until a post succeeds or the user
 * declines a retry. On the direct path, returned note text is printed on the embedded printer when
 * the request asked for it, and the order's offline cache is then cleared.
 */
using Brimera.Common;
using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using static JalvoVan.Models.Appx.OpData;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using Plugin.Permissions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalvoVan.Views.Orders
{
    public class _SendSyncSalesOrderToServerViewModel : ViewModelBase
    {
        #region Properties

        string _SharedPrinterId;
        public string SharedPrinterId { get => _SharedPrinterId; set { _SharedPrinterId = value; OnPropertyChanged(nameof(SharedPrinterId)); } }
        bool _PrintNote;
        public bool PrintNote { get => _PrintNote; set { _PrintNote = value; OnPropertyChanged(nameof(PrintNote)); } }

        /// <summary>
        /// Passed unchanged to the mobile object and to the preparation background task; null is
        /// allowed.
        /// </summary>
        int? LevelToRequest { get; set; }
        bool _SendToPreparation;
        public bool SendToPreparation { get => _SendToPreparation; set { _SendToPreparation = value; OnPropertyChanged(nameof(SendToPreparation)); } }

        EMergeMode _MergeMode;
        /// <summary>
        /// The constructor writes the backing fields directly, so no change notification is raised
        /// while the view model is built.
        /// </summary>
        public EMergeMode MergeMode { get => _MergeMode; private set { if (_MergeMode == value) return; _MergeMode = value; OnPropertyChanged(nameof(MergeMode)); } }

        ViewModelBase _RootViewModel;
        public ViewModelBase RootViewModel { get => _RootViewModel; private set { if (_RootViewModel == value) return; _RootViewModel = value; OnPropertyChanged(nameof(RootViewModel)); } }

        OpSalesOrder OpSalesOrder { get; set; }
        SalesOrderMobileObject LocalSalesOrderMobileObject { get; set; }
        SalesOrderMobileObject ServerSalesOrderMobileObject { get; set; }
        public string LastErrorMessage { get; set; }
        public bool? LastExecutionResult { get; set; }

        #endregion

        /// <summary>
        /// Only stores the settings. Nothing is read from the sync manager until SendStepAsync
        /// runs, so the order is sent as it stands at that moment.
        /// </summary>
        public _SendSyncSalesOrderToServerViewModel(OpSalesOrder opSalesOrder, EMergeMode mergeMode, bool sendToPreparation, int? levelToRequest, bool printNote, string sharedPrinterId, ViewModelBase rootViewModel)
        {
            this.OpSalesOrder = opSalesOrder;
            this._RootViewModel = rootViewModel;
            this._MergeMode = mergeMode;
            this._SendToPreparation = sendToPreparation;
            this._PrintNote = printNote;
            this._SharedPrinterId = sharedPrinterId;
            this.LevelToRequest = levelToRequest;
        }

        public async Task<bool?> RunAsync()
        {
            // On an inactive machine, the root view model's busy flag is cleared before the
            // notification, and false is returned without touching the order.
            if (!ASPosMachineManager.IsValid())
            {
                RootViewModel.IsBusy = false;
                await DialogService.ShowNotificationAsync("Veuillez activer cette machine sur le serveur");
                return false;
            }
            return await SendStepAsync();
        }

        /// <summary>
        /// The step after the machine check: the order is posted (or queued) as asked.
        /// </summary>
        public async Task<bool?> SendStepAsync()
        {
            // Each call rebuilds the mobile object from the order's current local state. The
            // assignments below then override whatever the sync manager filled in.
            LocalSalesOrderMobileObject = ASSyncManager.GetSalesOrderMobileObject(OpSalesOrder.SalesOrder.SalesOrderId);
            LocalSalesOrderMobileObject.MasterPosMachineName = ASPosMachineManager.GetMasterMachineName();
            LocalSalesOrderMobileObject.SendToPreparation = SendToPreparation;
            LocalSalesOrderMobileObject.UserLogin = ASUserManager.GetCurrentUserLogin();
            LocalSalesOrderMobileObject.PosMachineName = ASPosMachineManager.GetCurrentPosMachineName();
            LocalSalesOrderMobileObject.LevelToRequest = LevelToRequest;
            // This workflow never closes the order or prints a receipt; only the note fields below
            // vary.
            LocalSalesOrderMobileObject.CloseSalesOrder = false;
            LocalSalesOrderMobileObject.IsMergeMode = MergeMode == EMergeMode.Merge;
            LocalSalesOrderMobileObject.ProfilId = ASPosMachineManager.GetPreparationProfilId(OpSalesOrder.SalesOrder);
            LocalSalesOrderMobileObject.PrintReceipt = false;

            // When a note is wanted on the embedded printer and no shared printer is named, the
            // server is asked not to print but to return note text items, which PostStepAsync
            // prints locally. Example: PrintNote true, embedded printer on and SharedPrinterId
            // empty give PrintNote false and WithMobileNoteTextItems true. With a shared printer
            // id set, PrintNote stays true.
            if (PrintNote && SettingsService.UseEmbeddedPrinter && string.IsNullOrEmpty(SharedPrinterId))
            {
                LocalSalesOrderMobileObject.PrintNote = false;
                LocalSalesOrderMobileObject.WithMobileNoteTextItems = true;
            }
            else
            {
                LocalSalesOrderMobileObject.PrintNote = PrintNote;
            }
            LocalSalesOrderMobileObject.SharedPrinterId = SharedPrinterId;
            // Embedded note printing forces the direct post even when direct sync mode is off,
            // because the note text items are read only from the direct post's reply.
            var useDirectSyncMode = SettingsService.UseDirectSyncMode || (PrintNote && SettingsService.UseEmbeddedPrinter);
            bool? result;
            bool retry;
            // A result of true ends the loop. Anything else asks the user whether to retry and
            // shows the last exception message. If the user declines, the result is returned as it
            // is, so a post that threw yields null.
            do
            {
                result = await PostStepAsync(useDirectSyncMode);
                if (result == true)
                    retry = false;
                else
                    retry = await NavigationService.ShowDecountDialogAsync("Question", "Echec synchronisation.\nRé-essayer?\n" + LastErrorMessage, TimeSpan.FromSeconds(7), true);
            } while (retry);

            return result;
        }

        private async Task<bool?> PostStepAsync(bool? useDirectSyncMode)
        {
            // Direct path: the post is awaited, and the server copy replaces the local sales order
            // header and, when present, the details and payments.
            if (useDirectSyncMode == true)
            {
                try
                {
                    // IsSync on the root view model is set for the duration of the post and reset
                    // on both success and failure.
                    RootViewModel.IsSync = true;
                    ServerSalesOrderMobileObject = await ASSyncManager.PostSalesOrderMobileObjectAsync(LocalSalesOrderMobileObject);
                    OpSalesOrder.SalesOrder = ServerSalesOrderMobileObject.SalesOrder;
                    // Details and payments are replaced only when the server returns a non-empty
                    // array. A missing or empty array keeps the local ones instead of clearing
                    // them.
                    if (ServerSalesOrderMobileObject.SalesOrderDetails != null && ServerSalesOrderMobileObject.SalesOrderDetails.Length != 0)
                        OpSalesOrder.SalesOrderDetails = ServerSalesOrderMobileObject.SalesOrderDetails.ToDictionary(it => it.SalesOrderDetailId);
                    if (ServerSalesOrderMobileObject.SalesOrderPayments != null && ServerSalesOrderMobileObject.SalesOrderPayments.Length != 0)
                        OpSalesOrder.SalesOrderPayments = ServerSalesOrderMobileObject.SalesOrderPayments.ToList();
                    RootViewModel.IsSync = false;
                    LastExecutionResult = true;

                    // Printing happens only when the request asked for note items and the server
                    // returned at least one. It is awaited before the cache is cleared.
                    if (ServerSalesOrderMobileObject.ResultNoteTextItems != null && ServerSalesOrderMobileObject.ResultNoteTextItems.Count > 0 && LocalSalesOrderMobileObject.WithMobileNoteTextItems)
                    {
                        await EmbeddedPrint(ServerSalesOrderMobileObject.ResultNoteTextItems);
                    }

                    // The id comes from the local mobile object, not from the server reply.
                    ASSalesOrderManager.ClearCacheOffline(LocalSalesOrderMobileObject.SalesOrder.SalesOrderId);

                    // A closed-order code still counts as success: the server copy has already
                    // been applied, and a toast tells the user that the changes were dropped.
                    if (ServerSalesOrderMobileObject.Result == (int)EReturnCode.SalesOrderIsClosed)
                    {
                        DialogService.ShowToastAsync("LE TICKET A ÉTÉ FERMÉ, LES MODIFICATIONS SONT ABANDONNÉES", EToastDuration.Long);
                    }

                    return LastExecutionResult;
                }
                catch (Exception ex)
                {
                    // The message feeds the retry prompt. Returning null makes SendStepAsync offer
                    // a retry.
                    LastErrorMessage = ex.Message;
                    LastExecutionResult = false;
                    RootViewModel.IsSync = false;
                    return null;
                }
            }
            else
            {
                // Queued path: nothing is sent now. A background task is added and success is
                // reported at once, so no retry is offered. Only the preparation task receives the
                // level, the note flag and the shared printer id.
                if (SendToPreparation)
                {
                    BGTaskManager.Instance.AddTask(new BGTask_SyncAndSendOrder(OpSalesOrder.SalesOrder, MergeMode, LevelToRequest, LocalSalesOrderMobileObject.PrintNote, LocalSalesOrderMobileObject.SharedPrinterId));
                }
                else
                {
                    BGTaskManager.Instance.AddTask(new BGTask_SyncOrder(OpSalesOrder.SalesOrder, MergeMode));
                }
                LastExecutionResult = true;

                return true;
            }
        }

        /// <summary>
        /// Runs the embedded print view model over the returned text items and hands back its task
        /// so the caller can await completion.
        /// </summary>
        private Task EmbeddedPrint(List<TextItem> textItems)
        {
            var vm = new _EmbeddedPrintViewModel(textItems, RootViewModel);
            return vm.RunTask();
        }
    }
}
