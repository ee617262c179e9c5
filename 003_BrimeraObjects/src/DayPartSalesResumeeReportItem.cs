/*
 * Holds the sales figures of one part of a day, with its tax breakdown in TaxLines, as a
 * data-contract object nested by DaySalesResumeeReportItem and SalesNoonEveningReportItem. Every
 * total and average is set by the caller; nothing here derives one value from another.
 */
using System.Collections.Generic;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class DayPartSalesResumeeReportItem : ReportItem
    {
        /// <summary>
        /// Json.NET runs this constructor, so TaxLines starts empty, but DataContractSerializer
        /// creates objects without calling constructors and leaves TaxLines null unless the data
        /// carries it.
        /// </summary>
        public DayPartSalesResumeeReportItem()
        {
            TaxLines = new List<TaxLine>();
        }

        [System.Runtime.Serialization.DataMember]
        public List<TaxLine> TaxLines { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalExcludingTax { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalTaxAmount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? TotalGuestCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDueWithGuest { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDuePerGuest { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? TotalSalesOrderCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDuePerSalesOrder { get; set; }
    }
}
