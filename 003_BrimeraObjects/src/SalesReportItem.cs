/*
 * Stores a labeled, dated total due and guest count. Unlike most report items here, both figures
 * are non-nullable, so an unset value reads as 0.
 */
using System;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesReportItem : ReportItem
    {
        public SalesReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public DateTime Date { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string Label { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal TotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int GuestCount { get; set; }
    }
}
