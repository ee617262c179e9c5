/*
 * Holds a titled group of SalesBySalesTypeReportItem lines. Its flags and totals are recomputed on
 * every read from that array and carry no DataMember, so they are never serialized. A null array
 * gives false or 0m, and a line's null amount counts as zero.
 */
using System.Collections.Generic;
using System.Linq;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesBySalesTypeGroupReportItem : ReportItem
    {
        private string _Title;
        public SalesBySalesTypeGroupReportItem() { }
        public SalesBySalesTypeGroupReportItem(string title)
        {
            _Title = title;
        }

        [System.Runtime.Serialization.DataMember]
        public string Title { get { return _Title; } set { _Title = value; } }

        [System.Runtime.Serialization.DataMember]
        public SalesBySalesTypeReportItem[] SalesBySalesTypeReportItems { get; set; }

        /// <summary>
        /// This checks the summed CountOffSales rather than each line's flag, so counts of 0 and 2
        /// sum to 2 and give true. A null or empty array returns false before any sum runs.
        /// </summary>
        public bool HasOffSales => (SalesBySalesTypeReportItems != null && SalesBySalesTypeReportItems.Length > 0) && 
            SalesBySalesTypeReportItems.Select(it => it.CountOffSales).DefaultIfEmpty(0).Sum() > 0;

        public bool HasGiftCard => (SalesBySalesTypeReportItems != null && SalesBySalesTypeReportItems.Length > 0) && 
            SalesBySalesTypeReportItems.Select(it => it.CountGiftCard).DefaultIfEmpty(0).Sum() > 0;
        
        /// <summary>
        /// GetValueOrDefault turns null amounts into 0, so lines of 10, null and 5 give 15. Both a
        /// null array and an empty array give 0m.
        /// </summary>
        public decimal TotalDueExcludingTax => (SalesBySalesTypeReportItems != null) ? 
            SalesBySalesTypeReportItems.Select(it => it.TotalDueExcludingTax.GetValueOrDefault()).DefaultIfEmpty(0).Sum() : 0m;

        public decimal TotalDue => (SalesBySalesTypeReportItems != null) ? 
            SalesBySalesTypeReportItems.Select(it => it.TotalDue.GetValueOrDefault()).DefaultIfEmpty(0).Sum() : 0m;

        public decimal TotalDueExcludingTaxOffSales => (SalesBySalesTypeReportItems != null) ? 
            SalesBySalesTypeReportItems.Select(it => it.TotalDueExcludingTaxOffSales.GetValueOrDefault()).DefaultIfEmpty(0).Sum() : 0m;

        public decimal TotalDueOffSales => (SalesBySalesTypeReportItems != null) ? 
            SalesBySalesTypeReportItems.Select(it => it.TotalDueOffSales.GetValueOrDefault()).DefaultIfEmpty(0).Sum() : 0m;

        public decimal TotalDueGiftCard => (SalesBySalesTypeReportItems != null) ? 
            SalesBySalesTypeReportItems.Select(it => it.TotalDueGiftCard.GetValueOrDefault()).DefaultIfEmpty(0).Sum() : 0m;
    }
}
