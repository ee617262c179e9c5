/*
 * Sales report section listing product categories under one overall revenue total. Resumee sums
 * each category's own summary value into a line named "TOTAL CA" with the configured currency
 * symbol, and ToSingleReportItems flattens the section with that total placed before the
 * categories.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesDetailReportItem : ReportItem
    {
        public SalesDetailReportItem() { }

        public SalesDetailReportItem(string title, string description = null)
        {
            _Title = title;
            _Description = description;
        }

        private string _Title;
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Description;
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Only values are summed; quantities and tax excluded amounts of the categories are not
        /// carried into this total. With category summaries of 300 and 150, Value is 450.
        /// </summary>
        public TotalResumeeReportItem Resumee
        {
            get
            {
                TotalResumeeReportItem resumee = new TotalResumeeReportItem();
                resumee.Value = decimal.Zero;
                resumee.Unity = SystemConfig.CurrencySymbol;
                resumee.Name = "TOTAL CA";

                if (ProductCategorySalesReportItems != null)
                {
                    foreach (ProductCategorySalesReportItem productCategorySalesReportItem in ProductCategorySalesReportItems)
                    {
                        resumee.Value += productCategorySalesReportItem.Resumee.Value;
                    }
                }

                return resumee;
            }
        }
        [DataMember]
        public ProductCategorySalesReportItem[] ProductCategorySalesReportItems { get; set; }

        /// <summary>
        /// With two categories the result is this item, the total, then each category followed by
        /// its own summary. Subcategories and detail lines are not emitted as separate items. When
        /// ProductCategorySalesReportItems is null only this item is returned, without a total.
        /// </summary>
        public override IEnumerable<ReportItem> ToSingleReportItems()
        {
            List<ReportItem> singleReportItems = new List<ReportItem>();
            singleReportItems.Add(this);
            if (ProductCategorySalesReportItems != null)
            {
                singleReportItems.Add(Resumee);
                foreach (ProductCategorySalesReportItem item in ProductCategorySalesReportItems)
                {
                    singleReportItems.Add(item);
                    singleReportItems.Add(item.Resumee);
                }
            }
            return singleReportItems.ToArray();
        }
    }
}
