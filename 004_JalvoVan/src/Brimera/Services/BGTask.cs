using System.Threading.Tasks;
using Brimera.Objects;
using JalvoVan.Models;
using Newtonsoft.Json;

namespace Brimera.Services
{
    /// <summary>
    /// A job run by BGTaskManager. The data to send is taken when the task is created, since the
    /// order may leave the offline cache before the task runs. Kept by BGTaskManager as JSON (its
    /// fields, read back without running a constructor).
    /// </summary>
    [JsonObject(MemberSerialization.Fields)]
    public abstract class BGTask
    {
        public abstract string Name { get; }

        /// <summary>
        /// True when the server accepted the job.
        /// </summary>
        public abstract Task<bool> RunAsync();

        /// <summary>
        /// The order in memory as a SalesOrderMobileObject, sent by this terminal and user, with
        /// nothing asked besides the sync.
        /// </summary>
        protected static SalesOrderMobileObject NewSalesOrderMobileObject(SalesOrder salesOrder, bool isMergeMode)
        {
            var mobileObject = ASSyncManager.GetSalesOrderMobileObject(salesOrder.SalesOrderId);
            mobileObject.MasterPosMachineName = ASPosMachineManager.GetMasterMachineName();
            mobileObject.UserLogin = ASUserManager.GetCurrentUserLogin();
            mobileObject.PosMachineName = ASPosMachineManager.GetCurrentPosMachineName();
            mobileObject.IsMergeMode = isMergeMode;
            mobileObject.ProfilId = ASPosMachineManager.GetPreparationProfilId(salesOrder);
            mobileObject.CloseSalesOrder = false;
            mobileObject.PrintReceipt = false;
            return mobileObject;
        }
    }

    /// <summary>
    /// Posts a SalesOrderMobileObject; once the server has it, the order leaves the offline cache,
    /// as after a direct sync.
    /// </summary>
    public abstract class BGTask_PostSalesOrder : BGTask
    {
        protected SalesOrderMobileObject SalesOrderMobileObject { get; set; }

        public override async Task<bool> RunAsync()
        {
            var result = await ASSyncManager.PostSalesOrderMobileObjectAsync(SalesOrderMobileObject);
            if (result == null) return false;
            ASSalesOrderManager.ClearCacheOffline(SalesOrderMobileObject.SalesOrder.SalesOrderId);
            return true;
        }
    }

    public class BGTask_SyncOrder : BGTask_PostSalesOrder
    {
        public BGTask_SyncOrder(SalesOrder salesOrder, EMergeMode mergeMode)
        {
            SalesOrderMobileObject = NewSalesOrderMobileObject(salesOrder, mergeMode == EMergeMode.Merge);
            SalesOrderMobileObject.SendToPreparation = false;
            SalesOrderMobileObject.PrintNote = false;
        }

        public override string Name => "Synchronisation " + SalesOrderMobileObject.SalesOrder.DisplayName;
    }

    public class BGTask_SyncAndSendOrder : BGTask_PostSalesOrder
    {
        public BGTask_SyncAndSendOrder(SalesOrder salesOrder, EMergeMode mergeMode, int? levelToRequest, bool printNote, string sharedPrinterId)
        {
            SalesOrderMobileObject = NewSalesOrderMobileObject(salesOrder, mergeMode == EMergeMode.Merge);
            SalesOrderMobileObject.SendToPreparation = true;
            SalesOrderMobileObject.LevelToRequest = levelToRequest;
            SalesOrderMobileObject.PrintNote = printNote;
            SalesOrderMobileObject.SharedPrinterId = sharedPrinterId;
        }

        public override string Name => "Envoi " + SalesOrderMobileObject.SalesOrder.DisplayName;
    }

    public class BGTask_SyncAndNoteOrder : BGTask_PostSalesOrder
    {
        public BGTask_SyncAndNoteOrder(SalesOrder salesOrder, EMergeMode mergeMode, string sharedPrinterId)
        {
            SalesOrderMobileObject = NewSalesOrderMobileObject(salesOrder, mergeMode == EMergeMode.Merge);
            SalesOrderMobileObject.SendToPreparation = false;
            SalesOrderMobileObject.PrintNote = true;
            SalesOrderMobileObject.SharedPrinterId = sharedPrinterId;
        }

        public override string Name => "Note " + SalesOrderMobileObject.SalesOrder.DisplayName;
    }

    /// <summary>
    /// Sends and closes the order with its payments; the server prints what is asked (receipt,
    /// card slips, proof) unless the text items are asked back.
    /// </summary>
    public class BGTask_CashInOrder : BGTask_PostSalesOrder
    {
        public BGTask_CashInOrder(SalesOrder salesOrder, bool? printReceipt, bool printProofIfClosed, string sharedPrinterId,
                                  bool printCBTransactions, bool withMobileReceiptTextItems, bool separateCBTransactions)
        {
            var opSalesOrder = ASSalesOrderManager.GetOpSalesOrderOffline(salesOrder.SalesOrderId);
            SalesOrderMobileObject = NewSalesOrderMobileObject(salesOrder, opSalesOrder != null && opSalesOrder.MergeMode == EMergeMode.Merge);
            SalesOrderMobileObject.SendToPreparation = true;
            SalesOrderMobileObject.CloseSalesOrder = true;
            SalesOrderMobileObject.PrintNote = false;
            SalesOrderMobileObject.SharedPrinterId = sharedPrinterId;
            SalesOrderMobileObject.PrintReceipt = printReceipt;
            SalesOrderMobileObject.WithMobileReceiptTextItems = withMobileReceiptTextItems;
            SalesOrderMobileObject.PrintCBTransactions = printCBTransactions;
            SalesOrderMobileObject.SeparateCBTransactions = separateCBTransactions;
            SalesOrderMobileObject.PrintProofIfClosed = printProofIfClosed;
        }

        public override string Name => "Encaissement " + SalesOrderMobileObject.SalesOrder.DisplayName;
    }

    /// <summary>
    /// Tells the server the terminal gave up editing the order, so the order is no longer held by
    /// it.
    /// </summary>
    public class BGTask_AbortEditOrder : BGTask
    {
        private SalesOrderMobileObject _SalesOrderMobileObject;

        public BGTask_AbortEditOrder(SalesOrder salesOrder)
        {
            _SalesOrderMobileObject = new SalesOrderMobileObject
            {
                MobileVersion = Appx.Instance.MobileVersion,
                SalesOrder = salesOrder,
                UserLogin = ASUserManager.GetCurrentUserLogin(),
                PosMachineName = ASPosMachineManager.GetCurrentPosMachineName()
            };
        }

        public override string Name => "Abandon " + _SalesOrderMobileObject.SalesOrder.DisplayName;

        public override async Task<bool> RunAsync()
        {
            return await ASSyncManager.PostAbortEditSalesOrderMobileObjectAsync(_SalesOrderMobileObject) != null;
        }
    }

    /// <summary>
    /// Asks for the note of a server order to be printed, through a "PrintNoteAdvanced" message.
    /// </summary>
    public class BGTask_PrintNoteOrder : BGTask
    {
        private SalesOrder _SalesOrder;
        private string _ProfilId;
        private string _SharedPrinterId;

        public BGTask_PrintNoteOrder(SalesOrder salesOrder, string profilId, string sharedPrinterId)
        {
            _SalesOrder = salesOrder;
            _ProfilId = profilId;
            _SharedPrinterId = sharedPrinterId;
        }

        public override string Name => "Impression note " + _SalesOrder.DisplayName;

        public override async Task<bool> RunAsync()
        {
            return await ASMessageManager.PostPrintNoteSalesOrderMessageAsync(_SalesOrder.SalesOrderId, _ProfilId, _SharedPrinterId,
                ASPosMachineManager.GetMasterMachineName()) != null;
        }
    }
}
