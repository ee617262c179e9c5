/*
 * Stores one date's midday, evening and whole-day totals with guest counts. Each figure is
 * nullable, so a missing day part stays null rather than zero, and nothing here checks that the
 * whole-day values equal the sum of the parts.
 */
using System;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class DaySalesReportItem : ReportItem
    {
        public DaySalesReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public DateTime Date { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string DateString { get { return Date.ToString("yyyy-MM-dd"); } set {  } }

        [System.Runtime.Serialization.DataMember]
        public decimal? MiddayTotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? MiddayGuestCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? EveningTotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? EveningGuestCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? AllDayTotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? AllDayGuestCount { get; set; }
    }
}
