using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// An order as a terminal sends it to the server (like SalesOrderModel), with what the server is
    /// asked to do with it (send to preparation, print, close...) and, on the way back, the result
    /// code and the text items of the documents the terminal prints itself.
    /// </summary>
    [DataContract]
    public class SalesOrderMobileObject : BaseObject
    {
        #region Order

        [DataMember]
        public SalesOrder SalesOrder { get; set; }

        [DataMember]
        public SalesOrderDetail[] SalesOrderDetails { get; set; }

        [DataMember]
        public SalesOrderPayment[] SalesOrderPayments { get; set; }

        [DataMember]
        public List<EventLog> EventLogs { get; set; }

        [DataMember]
        public PosMachineEvent[] PosMachineEvents { get; set; }

        #endregion

        #region Request

        [DataMember]
        public string MobileVersion { get; set; }

        [DataMember]
        public string UserLogin { get; set; }

        [DataMember]
        public string PosMachineName { get; set; }

        /// <summary>
        /// Machine that prints for the terminal; null lets the server choose.
        /// </summary>
        [DataMember]
        public string MasterPosMachineName { get; set; }

        [DataMember]
        public string ProfilId { get; set; }

        [DataMember]
        public string SharedPrinterId { get; set; }

        [DataMember]
        public string CashInCashDrawerCode { get; set; }

        /// <summary>
        /// True: the lines are merged into the server's copy of the order; false: the order is
        /// taken as sent.
        /// </summary>
        [DataMember]
        public bool IsMergeMode { get; set; }

        [DataMember]
        public bool EditSalesOrder { get; set; }

        [DataMember]
        public bool SendToPreparation { get; set; }

        /// <summary>
        /// Level asked for ("réclame"); null when none is asked.
        /// </summary>
        [DataMember]
        public int? LevelToRequest { get; set; }

        [DataMember]
        public bool CloseSalesOrder { get; set; }

        [DataMember]
        public bool PrintNote { get; set; }

        [DataMember]
        public bool? PrintReceipt { get; set; }

        [DataMember]
        public bool? PrintCBTransactions { get; set; }

        [DataMember]
        public bool SeparateCBTransactions { get; set; }

        [DataMember]
        public bool SeparateProductVouchers { get; set; }

        [DataMember]
        public bool PrintProofIfClosed { get; set; }

        [DataMember]
        public int? ProofQty { get; set; }

        [DataMember]
        public string ProofName { get; set; }

        /// <summary>
        /// The With* flags ask the server to return the text of a document instead of printing
        /// it, so the terminal prints it on its own printer.
        /// </summary>
        [DataMember]
        public bool WithMobileNoteTextItems { get; set; }

        [DataMember]
        public bool WithMobileReceiptTextItems { get; set; }

        [DataMember]
        public bool WithMobileProofTextItems { get; set; }

        #endregion

        #region Result

        /// <summary>
        /// 0 when the server did the work; otherwise an EReturnCode value.
        /// </summary>
        [DataMember]
        public int Result { get; set; }

        [DataMember]
        public List<TextItem> ResultNoteTextItems { get; set; }

        [DataMember]
        public List<TextItem> ResultReceiptTextItems { get; set; }

        [DataMember]
        public List<TextItem> ResultProofTextItems { get; set; }

        /// <summary>
        /// One document per card payment slip.
        /// </summary>
        [DataMember]
        public List<List<TextItem>> ResultCBTransactionsTextItems { get; set; }

        /// <summary>
        /// One document per product voucher.
        /// </summary>
        [DataMember]
        public List<List<TextItem>> ResultProductVouchersTextItems { get; set; }

        #endregion
    }
}
