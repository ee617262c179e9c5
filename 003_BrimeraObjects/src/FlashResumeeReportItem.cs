/*
 * Summarises sales over the BeginDate to EndDate span, combining tax lines, per-sales-type lines,
 * money totals and guest and sales-order counts. The caller supplies every total, count and
 * average; nothing in the class computes or cross-checks them.
 */
using System;
using System.Collections.Generic;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class FlashResumeeReportItem : ReportItem
    {
        /// <summary>
        /// Only TaxLines is created here, so SalesTypeLines starts null. Under
        /// DataContractSerializer, which skips constructors, TaxLines also stays null unless it is
        /// present in the data.
        /// </summary>
        public FlashResumeeReportItem()
        {
            TaxLines = new List<TaxLine>();
        }

        [System.Runtime.Serialization.DataMember]
        public DateTime BeginDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public DateTime EndDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<TaxLine> TaxLines { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<SalesBySalesTypeReportItem> SalesTypeLines { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalExcludingTax { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalTaxAmount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDueWithGuest { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public int? TotalGuestCount { get; set; }

        /// <summary>
        /// This value is stored, not computed from TotalDueWithGuest and TotalGuestCount, so a
        /// caller that changes either of those must also update it.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDuePerGuest { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? TotalSalesOrderCount { get; set; }

        /// <summary>
        /// The sales, negative and account order counts are independent fields. Nothing enforces
        /// that the combined count equals the sales count plus the negative count.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int? TotalSalesOrderSalesAndNegativeCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? TotalSalesOrderSalesCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? TotalSalesOrderNegativeCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int? TotalSalesOrderAccountCount { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDuePerSalesOrder { get; set; }
    }
}
