/*
 * Prepares and posts a sales order to the server, either to send lines to preparation or only to
 * sync it, and copies the server reply back into the in-memory order. The mobile object is built
 * in the constructor, so it reflects the order at construction time and is visible to callers
 * before any post. When sending to preparation on a newer app version, only level-0 lines that can
 * go alone to preparation are sent. On return, only those lines are updated in place instead of
 * the whole detail set being replaced. RunAsync gates on machine activation, and SyncStepAsync
 * retries while the user agrees.
 */
using Brimera.Common;
using Brimera.Objects;
using JalvoVan.Models;
using static JalvoVan.Models.Appx.OpData;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalvoVan.Views.Orders
{
    public class _SyncSalesOrderToServerViewModel : ViewModelBase
    {
        #region Properties

        List<SalesOrderDetail> _SalesOrderDetailsToSend;
        public List<SalesOrderDetail> SalesOrderDetailsToSend { get => _SalesOrderDetailsToSend; private set { if (_SalesOrderDetailsToSend == value) return; _SalesOrderDetailsToSend = value; OnPropertyChanged(nameof(SalesOrderDetailsToSend)); } }

        ViewModelBase _RootViewModel;
        public ViewModelBase RootViewModel { get => _RootViewModel; private set { if (_RootViewModel == value) return; _RootViewModel = value; OnPropertyChanged(nameof(RootViewModel)); } }

        bool _EditSalesOrder;
        public bool EditSalesOrder { get => _EditSalesOrder; set { _EditSalesOrder = value; OnPropertyChanged(nameof(EditSalesOrder)); } }

        bool _SendToPreparation;
        public bool SendToPreparation { get => _SendToPreparation; set { _SendToPreparation = value; OnPropertyChanged(nameof(SendToPreparation)); } }

        OpSalesOrder OpSalesOrder { get; set; }
        public SalesOrderMobileObject LocalSalesOrderMobileObject { get; private set; }
        SalesOrderMobileObject ServerSalesOrderMobileObject { get; set; }
        public string LastErrorMessage { get; set; }
        public bool? LastExecutionResult { get; set; }

        #endregion

        /// <summary>
        /// Both branches fill the same request fields, except that the preparation branch may
        /// filter the detail lines and sets SendToPreparation to true. LevelToRequest is always
        /// null and the order is never closed.
        /// </summary>
        public _SyncSalesOrderToServerViewModel(OpSalesOrder opSalesOrder, bool sendToPreparation, ViewModelBase rootViewModel, bool editSalesOrder, List<SalesOrderDetail> salesOrderDetailsToSend)
        {
            this.OpSalesOrder = opSalesOrder;
            this._SendToPreparation = sendToPreparation;
            this._RootViewModel = rootViewModel;
            this._EditSalesOrder = editSalesOrder;
            this._SalesOrderDetailsToSend = salesOrderDetailsToSend;

            if (SendToPreparation)
            {
                LocalSalesOrderMobileObject = ASSyncManager.GetSalesOrderMobileObject(OpSalesOrder.SalesOrder.SalesOrderId);
                // The version is compared numerically, part by part, so "4.4.2206.1000" sorts
                // above "4.4.2206.414" and "4.4.2206.5" sorts below it.
                if (Models.Appx.CompareVersion(Models.Appx.Instance.Version, "4.4.2206.414") > 0)
                {
                    // With a caller-supplied list, a local line is kept only if the list holds a
                    // line with the same id, and only if that caller copy can be sent alone and is
                    // at level 0. The local copy is the one sent. Example: local lines A, B and C
                    // with a list holding A (level 0, sendable alone) and B (level 1) sends only
                    // A.
                    if (SalesOrderDetailsToSend != null)
                    {
                        List<SalesOrderDetail> list = new List<SalesOrderDetail>();
                        foreach (var sod in LocalSalesOrderMobileObject.SalesOrderDetails)
                        {
                            var exists = SalesOrderDetailsToSend.Where(it => it.SalesOrderDetailId == sod.SalesOrderDetailId).FirstOrDefault();
                            if (exists != null && exists.CanSendAloneToPreparation && exists.Level == 0)
                            {
                                list.Add(sod);
                            }
                        }
                        // SalesOrderDetailsToSend keeps the caller's list as passed; it is not
                        // narrowed to the filtered lines.
                        LocalSalesOrderMobileObject.SalesOrderDetails = list.ToArray();
                    }
                    else
                    {
                        // Without a list, the filter uses the local lines' own flags. The result
                        // also becomes SalesOrderDetailsToSend, which routes PostStepAsync to the
                        // per-line update.
                        List<SalesOrderDetail> list = new List<SalesOrderDetail>();
                        foreach (var sod in LocalSalesOrderMobileObject.SalesOrderDetails)
                        {
                            if (sod.CanSendAloneToPreparation && sod.Level == 0)
                            {
                                list.Add(sod);
                            }
                        }
                        SalesOrderDetailsToSend = list;
                        LocalSalesOrderMobileObject.SalesOrderDetails = list.ToArray();
                    }
                }
                LocalSalesOrderMobileObject.MasterPosMachineName = ASPosMachineManager.GetMasterMachineName();
                LocalSalesOrderMobileObject.SendToPreparation = true;
                LocalSalesOrderMobileObject.UserLogin = ASUserManager.GetCurrentUserLogin();
                LocalSalesOrderMobileObject.PosMachineName = ASPosMachineManager.GetCurrentPosMachineName();
                LocalSalesOrderMobileObject.LevelToRequest = null;
                LocalSalesOrderMobileObject.CloseSalesOrder = false;
                LocalSalesOrderMobileObject.EditSalesOrder = EditSalesOrder;
                // Read counts as merge here, as well as Merge.
                LocalSalesOrderMobileObject.IsMergeMode = OpSalesOrder.MergeMode == EMergeMode.Merge || OpSalesOrder.MergeMode == EMergeMode.Read;
                LocalSalesOrderMobileObject.ProfilId = ASPosMachineManager.GetPreparationProfilId(OpSalesOrder.SalesOrder);
            }
            else
            {
                LocalSalesOrderMobileObject = ASSyncManager.GetSalesOrderMobileObject(OpSalesOrder.SalesOrder.SalesOrderId);
                LocalSalesOrderMobileObject.MasterPosMachineName = ASPosMachineManager.GetMasterMachineName();
                LocalSalesOrderMobileObject.SendToPreparation = false;
                LocalSalesOrderMobileObject.LevelToRequest = null;
                LocalSalesOrderMobileObject.UserLogin = ASUserManager.GetCurrentUserLogin();
                LocalSalesOrderMobileObject.PosMachineName = ASPosMachineManager.GetCurrentPosMachineName();
                LocalSalesOrderMobileObject.CloseSalesOrder = false;
                LocalSalesOrderMobileObject.EditSalesOrder = EditSalesOrder;
                LocalSalesOrderMobileObject.IsMergeMode = OpSalesOrder.MergeMode == EMergeMode.Merge || OpSalesOrder.MergeMode == EMergeMode.Read;
                LocalSalesOrderMobileObject.ProfilId = ASPosMachineManager.GetPreparationProfilId(OpSalesOrder.SalesOrder);
            }
        }

        public async Task<bool?> RunAsync()
        {
            // Activation gate: the busy flag is cleared, a notification is shown and false is
            // returned without posting.
            if (!ASPosMachineManager.IsValid())
            {
                RootViewModel.IsBusy = false;
                await DialogService.ShowNotificationAsync("Veuillez activer cette machine sur le serveur");
                return false;
            }
            return await SyncStepAsync();
        }

        /// <summary>
        /// The step after the machine check: the post, retried as long as the user accepts.
        /// </summary>
        public async Task<bool?> SyncStepAsync()
        {
            bool retry;
            do
            {
                // The dialog here is given five seconds. The loop ends on success or when the user
                // declines.
                bool? result = await PostStepAsync();
                if (result == true)
                    retry = false;
                else
                    retry = await NavigationService.ShowDecountDialogAsync("Question", "Echec synchronisation.\nRé-essayer?\n" + LastErrorMessage, TimeSpan.FromSeconds(5), true);
            } while (retry);

            // PostStepAsync never returns null, so a declined retry returns false.
            return LastExecutionResult;
        }

        private async Task<bool?> PostStepAsync()
        {
            try
            {
                // The server's sales order header always replaces the local one once the post
                // returns.
                ServerSalesOrderMobileObject = await ASSyncManager.PostSalesOrderMobileObjectAsync(LocalSalesOrderMobileObject);
                OpSalesOrder.SalesOrder = ServerSalesOrderMobileObject.SalesOrder;
                // The per-line update applies only when a detail list is known and the version
                // test passes. A returned line overwrites the local one only if its id is already
                // in the order and also in SalesOrderDetailsToSend. Other returned lines are
                // ignored, and lines not returned are kept. Example: order lines A and B, A sent,
                // server returns A and B: only A is replaced.
                if (SalesOrderDetailsToSend != null && Models.Appx.CompareVersion(Models.Appx.Instance.Version, "4.4.2206.414") > 0)
                {
                    if (ServerSalesOrderMobileObject.SalesOrderDetails != null && ServerSalesOrderMobileObject.SalesOrderDetails.Length != 0)
                    {
                        List<SalesOrderDetail> newList = new List<SalesOrderDetail>();
                        foreach (var salesOrderDetail in ServerSalesOrderMobileObject.SalesOrderDetails)
                        {
                            if (OpSalesOrder.SalesOrderDetails.ContainsKey(salesOrderDetail.SalesOrderDetailId))
                            {
                                var sod = SalesOrderDetailsToSend.Where(it => it.SalesOrderDetailId == salesOrderDetail.SalesOrderDetailId).FirstOrDefault();
                                if (sod != null)
                                {
                                    OpSalesOrder.SalesOrderDetails[salesOrderDetail.SalesOrderDetailId] = salesOrderDetail;
                                }
                            }
                        }
                        // Called once for any reply that has details, after the in-place updates,
                        // because the order's dictionary object itself is kept.
                        ASSalesOrderManager.RefreshPropertiesOffline(OpSalesOrder.SalesOrder);
                    }
                }
                else
                {
                    // Otherwise the whole detail set is replaced, but only by a non-empty reply.
                    if (ServerSalesOrderMobileObject.SalesOrderDetails != null && ServerSalesOrderMobileObject.SalesOrderDetails.Length != 0)
                        OpSalesOrder.SalesOrderDetails = ServerSalesOrderMobileObject.SalesOrderDetails.ToDictionary(it => it.SalesOrderDetailId);
                }
                if (ServerSalesOrderMobileObject.SalesOrderPayments != null && ServerSalesOrderMobileObject.SalesOrderPayments.Length != 0)
                    OpSalesOrder.SalesOrderPayments = ServerSalesOrderMobileObject.SalesOrderPayments.ToList();

                LastExecutionResult = true;
                return LastExecutionResult;
            }
            catch (Exception ex)
            {
                // Stores the message for the retry prompt and returns false rather than null.
                LastErrorMessage = ex.Message;
                LastExecutionResult = false;
                return LastExecutionResult;
            }
        }
    }
}
