/*
 * Stores one calendar month's figures, keyed by Year and Month and split into midday, evening and
 * whole-day totals with guest counts. Null marks a missing figure, and nothing checks that the
 * whole-day values add up from the two parts.
 */
namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class MonthReportItem : ReportItem
    {
        public MonthReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public int Year { get; set; }

        /// <summary>
        /// Month is a bare int with no range check here, so any value the caller sets is kept as
        /// given.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int Month { get; set; }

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
