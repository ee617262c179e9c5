using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Print of the report of the closed orders matching Filter.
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
    }
}
