/*
 * Holds one sales type's totals over a date span, including separate off-sales and gift-card
 * amounts and counts. The flags and the display name are derived on every read and are not
 * serialized.
 */
using System;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesBySalesTypeReportItem : ReportItem
    {
        public SalesBySalesTypeReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public DateTime BeginDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public DateTime EndDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string SalesTypeName { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDueExcludingTax { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public double? Qty { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDueOffSales { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDueExcludingTaxOffSales { get; set; }

        /// <summary>
        /// The counts are non-nullable ints that default to 0. A line whose count was never set
        /// therefore adds nothing to the group's HasOffSales and HasGiftCard sums.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int CountOffSales { get; set; }

        public bool HasOffSales => CountOffSales > 0;

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDueGiftCard { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int CountGiftCard { get; set; }

        public bool HasGiftCard => CountGiftCard > 0;

        /// <summary>
        /// Passes the stored SalesTypeName to SalesType.GetDisplayedName on every read. Only the
        /// raw name is serialized.
        /// </summary>
        public string DisplayedSalesTypeName => SalesType.GetDisplayedName(SalesTypeName);
    }
}
