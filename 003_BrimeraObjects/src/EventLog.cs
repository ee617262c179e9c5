/*
 * Represents one serializable log entry, with nullable source and target identifiers and a decimal
 * value. It also exposes a computed label derived from the event type. EventLogCategory supplies
 * fixed category strings as constants.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// libelle de visu entree sortie  
    /// correspondance sur EEventLogType
    /// </summary>
    [DataContract]
    public class EventLog
    {
        public EventLog() { }
        [DataMember]
        public Guid EventLogId { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public string UserLogin { get; set; }
        [DataMember]
        public string PosMachineName { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string SourceInfo { get; set; }
        [DataMember]
        public EEventLogType Type { get; set; }
        /// <summary>
        /// Not a DataMember, so the label is recomputed on every read and is not serialized.
        /// Several types share a label: for example, both CreateNegativeSalesOrder and
        /// CreateNegativeSalesOrderDetail give "ANNULATION".
        /// </summary>
        public string TypeName
        {
            get
            {
                if (Type == EEventLogType.CancelSalesOrder)
                    return "ABANDON";
                else if (Type == EEventLogType.CreateNegativeSalesOrder)
                    return "ANNULATION";
                else if (Type == EEventLogType.CreateNegativeSalesOrderDetail)
                    return "ANNULATION";
                else if (Type == EEventLogType.DuplicateSalesOrderPrint)
                    return "IMPRESSION";
                else if (Type == EEventLogType.DownQtySalesOrderDetail)
                    return "CORRECTION";
                else if (Type == EEventLogType.DownSalesOrderPayment)
                    return "CORRECTION";
                else if (Type == EEventLogType.DownTotalDueSalesOrder)
                    return "REMISE";
                else if (Type == EEventLogType.DownTotalDueSalesOrderDetail)
                    return "REMISE";
                else if (Type == EEventLogType.FreeSalesOrder)
                    return "OFFERT";
                else if (Type == EEventLogType.FreeSalesOrderDetail)
                    return "OFFERT";
                else if (Type == EEventLogType.ManualOpenCashDrawer)
                    return "TIROIR";

                // Any type not listed above yields an empty string rather than null.
                return string.Empty;
            }
        }

        /// <summary>
        /// Source and target identifiers are nullable, so an entry can carry neither, one or both
        /// sides.
        /// </summary>
        [DataMember]
        public Guid? SourceSalesOrderId { get; set; }
        [DataMember]
        public Guid? SourceSalesOrderDetailId { get; set; }
        [DataMember]
        public Guid? SourceSalesOrderPaymentId { get; set; }
        [DataMember]
        public Guid? TargetSalesOrderId { get; set; }
        [DataMember]
        public Guid? TargetSalesOrderDetailId { get; set; }
        [DataMember]
        public Guid? TargetSalesOrderPaymentId { get; set; }
        /// <summary>
        /// Non-nullable, so an entry that never sets Value serializes 0.
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }

    }

    /// <summary>
    /// Constant names are English while their values are French. Two values, "TIROIR" and
    /// "ANNULATION", match labels that TypeName returns.
    /// </summary>
    public class EventLogCategory
    {
        public const string APPLICATION = "APPLICATION";
        public const string CONNECTION = "CONNEXION";
        public const string SALESORDER = "COMMANDE";
        public const string CASHIN = "ENCAISSEMENT";
        public const string CASHDRAWER = "TIROIR";
        public const string CANCELLATION = "ANNULATION";
        public const string CASHAUTOMATE = "MONNAYEUR";
        public const string CUSTOMERACCOUNT = "COMPTE CLIENT";
    }
}
