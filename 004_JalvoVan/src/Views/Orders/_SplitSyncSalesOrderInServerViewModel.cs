/*
 * Asks the server to split one sales order by sending the chosen detail lines and a guest split
 * count along with the source order. The reply updates the source order in memory. When the reply
 * carries a target order, that order is registered in the app's order collection. RunAsync checks
 * machine activation, SplitStepAsync builds the split request once and retries PostStepAsync while
 * the user agrees, and PostStepAsync applies the reply.
 */
using Brimera.Common;
using Brimera.Objects;
using Brimera.Services;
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
    public class _SplitSyncSalesOrderInServerViewModel : ViewModelBase
    {
        #region Properties

        List<SalesOrderDetailSplitItem> _SalesOrderDetailSplitItems;
        public List<SalesOrderDetailSplitItem> SalesOrderDetailSplitItems { get => _SalesOrderDetailSplitItems; set { _SalesOrderDetailSplitItems = value; OnPropertyChanged(nameof(SalesOrderDetailSplitItems)); } }
        /// <summary>
        /// Sent as given with the request; nothing here checks its range.
        /// </summary>
        int _GuestSplitCount = 0;
        public int GuestSplitCount { get => _GuestSplitCount; set { _GuestSplitCount = value; OnPropertyChanged(nameof(GuestSplitCount)); } }

        ViewModelBase _RootViewModel;
        public ViewModelBase RootViewModel { get => _RootViewModel; private set { if (_RootViewModel == value) return; _RootViewModel = value; OnPropertyChanged(nameof(RootViewModel)); } }

        public OpSalesOrder OpSalesOrder { get; set; }

        SalesOrderMobileSplitObject LocalSalesOrderMobileSplitObject { get; set; }
        public SalesOrderMobileSplitObject ServerSalesOrderMobileSplitObject { get; set; }
        public string LastErrorMessage { get; set; }
        public bool? LastExecutionResult { get; set; }

        #endregion

        /// <summary>
        /// The same list instance passed in is the one later sent; it is not copied or validated
        /// here.
        /// </summary>
        public _SplitSyncSalesOrderInServerViewModel(OpSalesOrder opSalesOrder, List<SalesOrderDetailSplitItem> salesOrderDetailSplitItems, int guestSplitCount, ViewModelBase rootViewModel)
        {
            this.OpSalesOrder = opSalesOrder;
            this._RootViewModel = rootViewModel;
            this._GuestSplitCount = guestSplitCount;
            this._SalesOrderDetailSplitItems = salesOrderDetailSplitItems;
        }
        public async Task<bool?> RunAsync()
        {
            // Activation gate: the busy flag is cleared, a notification is shown and false is
            // returned without building a request.
            if (!ASPosMachineManager.IsValid())
            {
                RootViewModel.IsBusy = false;
                await DialogService.ShowNotificationAsync("Veuillez activer cette machine sur le serveur");
                return false;
            }
            return await SplitStepAsync();
        }

        /// <summary>
        /// The split itself, once the machine is known to be activated.
        /// </summary>
        public async Task<bool?> SplitStepAsync()
        {
            // The request is built once before the loop, so every retry posts the same split with
            // the same source snapshot.
            LocalSalesOrderMobileSplitObject = new SalesOrderMobileSplitObject();
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject = ASSyncManager.GetSalesOrderMobileObject(OpSalesOrder.SalesOrder.SalesOrderId);
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.MasterPosMachineName = ASPosMachineManager.GetMasterMachineName();
            // The source order is sent without preparation, level, receipt, note or shared
            // printer, whatever the order itself had.
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.SendToPreparation = false;
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.UserLogin = ASUserManager.GetCurrentUserLogin();
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.PosMachineName = ASPosMachineManager.GetCurrentPosMachineName();
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.LevelToRequest = null;
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.CloseSalesOrder = false;
            // Merge mode is read from the order itself, and only Merge counts, not Read.
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.IsMergeMode = OpSalesOrder.MergeMode == EMergeMode.Merge;
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.ProfilId = ASPosMachineManager.GetPreparationProfilId(OpSalesOrder.SalesOrder);
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.PrintReceipt = false;
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.PrintNote = false;
            LocalSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.SharedPrinterId = null;


            LocalSalesOrderMobileSplitObject.SalesOrderDetailSplitItems = SalesOrderDetailSplitItems;
            LocalSalesOrderMobileSplitObject.GuestSplitCount = GuestSplitCount;

            bool retry;
            do
            {
                // The loop's own result only drives the retry. The method returns
                // LastExecutionResult, so a declined retry after an exception yields false, not
                // null.
                bool? result = await PostStepAsync();
                if (result == true)
                    retry = false;
                else
                    retry = await NavigationService.ShowDecountDialogAsync("Question", "Echec synchronisation.\nRé-essayer?\n" + LastErrorMessage, TimeSpan.FromSeconds(7), true);
            } while (retry);

            return LastExecutionResult;
        }

        private async Task<bool?> PostStepAsync()
        {
            try
            {
                // IsSync is set for the post and reset on both the success and the failure path.
                RootViewModel.IsSync = true;
                ServerSalesOrderMobileSplitObject = await ASSyncManager.PostSalesOrderMobileSplitObjectAsync(LocalSalesOrderMobileSplitObject);
                OpSalesOrder.SalesOrder = ServerSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.SalesOrder;
                // Source details are replaced whenever the server returns a non-null array, even
                // an empty one, which leaves the source with no details. Payments need a non-empty
                // array.
                if (ServerSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.SalesOrderDetails != null)
                    OpSalesOrder.SalesOrderDetails = ServerSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.SalesOrderDetails.ToDictionary(it => it.SalesOrderDetailId);
                if (ServerSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.SalesOrderPayments != null && ServerSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.SalesOrderPayments.Length != 0)
                    OpSalesOrder.SalesOrderPayments = ServerSalesOrderMobileSplitObject.SourceSalesOrderMobileObject.SalesOrderPayments.ToList();
                RootViewModel.IsSync = false;
                LastExecutionResult = true;

                // The toast does not stop the method; the target order is then handled only by the
                // zero-result test below.
                if (ServerSalesOrderMobileSplitObject.Result == (int)EReturnCode.SalesOrderIsClosed)
                {
                    DialogService.ShowToastAsync("LE TICKET A ÉTÉ FERMÉ, LES MODIFICATIONS SONT ABANDONNÉES", EToastDuration.Long);
                }

                // Only a zero result with a target in the reply creates a local order for it. That
                // order is marked Merge, and its payments and details are copied when the server
                // sent them.
                if (ServerSalesOrderMobileSplitObject.Result == 0)
                {
                    if (ServerSalesOrderMobileSplitObject.TargetSalesOrderMobileObject != null)
                    {
                        var targetOpSalesOrder = new OpSalesOrder()
                        {
                            SalesOrder = ServerSalesOrderMobileSplitObject.TargetSalesOrderMobileObject.SalesOrder,
                            MergeMode = EMergeMode.Merge
                        };
                        if (ServerSalesOrderMobileSplitObject.TargetSalesOrderMobileObject.SalesOrderPayments != null)
                            targetOpSalesOrder.SalesOrderPayments = ServerSalesOrderMobileSplitObject.TargetSalesOrderMobileObject.SalesOrderPayments.ToList();
                        if (ServerSalesOrderMobileSplitObject.TargetSalesOrderMobileObject.SalesOrderDetails != null)
                            targetOpSalesOrder.SalesOrderDetails = ServerSalesOrderMobileSplitObject.TargetSalesOrderMobileObject.SalesOrderDetails.ToDictionary(it => it.SalesOrderDetailId);
                        // The server has applied the split by now, so a target order already held
                        // here is replaced rather than refused, and no retry posts the split again.
                        Appx.Op.SalesOrders.Refresh(targetOpSalesOrder.SalesOrder.SalesOrderId, targetOpSalesOrder);
                    }
                }

                return LastExecutionResult;
            }
            catch (Exception ex)
            {
                // Keeps the message for the retry prompt. Null makes SplitStepAsync ask the user,
                // and the false stored here is what it returns if the user declines.
                LastErrorMessage = ex.Message;
                LastExecutionResult = false;
                RootViewModel.IsSync = false;
                return null;
            }
        }
    }
}
