using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Action asked of the server on a closed order (re-print of the receipt) and, on the way back,
    /// the receipt's text items when asked (WithMobileReceiptTextItems).
    /// </summary>
    [DataContract]
    public class SalesOrderMobileActionObject : BaseObject
    {
        [DataMember]
        public Guid SalesOrderId { get; set; }

        [DataMember]
        public string MobileVersion { get; set; }

        [DataMember]
        public string UserLogin { get; set; }

        [DataMember]
        public string PosMachineName { get; set; }

        [DataMember]
        public string ProfilId { get; set; }

        [DataMember]
        public string SharedPrinterId { get; set; }

        [DataMember]
        public bool PrintReceipt { get; set; }

        [DataMember]
        public bool WithMobileReceiptTextItems { get; set; }

        [DataMember]
        public List<TextItem> ResultReceiptTextItems { get; set; }
    }
}
