/*
 * Stores one POS machine's total due and guest count over the BeginDate to EndDate span. Both
 * figures are nullable, so a caller can tell an absent figure from a real zero.
 */
using System;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class PosMachineSalesReportItem : ReportItem
    {
        public PosMachineSalesReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public DateTime BeginDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public DateTime EndDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string PosMachineName { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDue { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public int? GuestCount { get; set; }
    }
}
