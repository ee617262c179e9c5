using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Print of the report of the closed orders matching Filter and, on the way back, the report's
    /// text items when asked (WithReportTextItems).
    /// </summary>
    [DataContract]
    public class ClosedReportMobileActionObject : BaseObject
    {
        [DataMember]
        public ClosedSalesOrderFilter Filter { get; set; }

        [DataMember]
        public string MobileVersion { get; set; }

        [DataMember]
        public string UserLogin { get; set; }

        [DataMember]
        public string PosMachineName { get; set; }

        [DataMember]
        public string SharedPrinterId { get; set; }

        [DataMember]
        public bool PrintReport { get; set; }

        [DataMember]
        public bool WithReportTextItems { get; set; }

        [DataMember]
        public List<TextItem> ResultReportTextItems { get; set; }
    }
}
