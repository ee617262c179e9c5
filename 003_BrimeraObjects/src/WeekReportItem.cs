/*
 * Stores one week's figures, keyed by Year and WeekNumber and split into midday, evening and
 * whole-day totals with guest counts. Null marks a missing figure, and nothing checks that the
 * whole-day values add up from the parts.
 */
namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class WeekReportItem : ReportItem
    {
        public WeekReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public int Year { get; set; }

        /// <summary>
        /// WeekNumber is a nullable double rather than an int, so it may be null or fractional,
        /// while Year is always present.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double? WeekNumber { get; set; }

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
