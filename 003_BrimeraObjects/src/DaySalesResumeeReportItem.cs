/*
 * Groups a date's midday, evening and whole-day DayPartSalesResumeeReportItem summaries. Unlike
 * SalesNoonEveningReportItem, none of the three is created up front, so each stays null until the
 * caller assigns it.
 */
using System;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class DaySalesResumeeReportItem : ReportItem
    {
        public DaySalesResumeeReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public DateTime Date { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public DayPartSalesResumeeReportItem Midday { get; set; }

        [System.Runtime.Serialization.DataMember]
        public DayPartSalesResumeeReportItem Evening { get; set; }

        [System.Runtime.Serialization.DataMember]
        public DayPartSalesResumeeReportItem WholeDay { get; set; }
    }
}
