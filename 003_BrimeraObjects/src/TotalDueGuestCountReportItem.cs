/*
 * Holds a titled row of midday, evening and whole-day totals with guest counts. It has the same
 * split as DaySalesReportItem but no date key.
 */
namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class TotalDueGuestCountReportItem : ReportItem
    {
        public TotalDueGuestCountReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public string Title { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? MiddayTotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? MiddayGuestCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? EveningTotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? EveningGuestCount { get; set; }

        /// <summary>
        /// Nothing here derives the whole-day figures from the midday and evening ones. The caller
        /// must keep the three consistent.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public decimal? AllDayTotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? AllDayGuestCount { get; set; }
    }
}
