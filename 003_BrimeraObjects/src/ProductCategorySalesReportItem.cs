/*
 * Sales figures for one product category, which may hold subcategories of the same type and detail
 * lines, either per order line or grouped by name. Resumee rolls these up recursively into one
 * summary line with value, tax excluded value and quantity, and TaxAmountValue derives tax from
 * the stored totals. Nothing is cached: each read of Resumee builds a new summary and walks the
 * whole subtree.
 */
using System.Runtime.Serialization;
using Brimera.Common;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductCategorySalesReportItem : ReportItem
    {
        public ProductCategorySalesReportItem() { }

        public ProductCategorySalesReportItem(string title)
        {
            _Title = title;
        }

        private string _Title;
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public double Qty { get; set; }

        [DataMember]
        public double ExcludingTaxValue { get; set; }

        /// <summary>
        /// Value is converted to double before subtracting, so the result carries double rounding;
        /// Value 120 with ExcludingTaxValue 100 gives 20.
        /// </summary>
        public double TaxAmountValue 
        {
            get { return (double)Value - ExcludingTaxValue; }
        }

        /// <summary>
        /// Adds the detail lines by name, then the order detail lines, then each subcategory's own
        /// Resumee, so nesting of any depth is summed through recursion. Name comes from Title.
        /// </summary>
        public ProductCategorySalesReportItemResumee Resumee
        {
            get
            {
                ProductCategorySalesReportItemResumee resumee = new ProductCategorySalesReportItemResumee();
                resumee.Qty = 0;
                resumee.Value = decimal.Zero;
                resumee.Name = Title;
                if (SalesOrderDetailByNameReportItems != null)
                {
                    foreach (SalesOrderDetailByNameReportItem salesOrderDetailByNameReportItem in SalesOrderDetailByNameReportItems)
                    {
                        resumee.Value += salesOrderDetailByNameReportItem.TotalDue;
                        resumee.ExcludingTaxValue += salesOrderDetailByNameReportItem.TotalExcludingTax;
                        resumee.Qty += salesOrderDetailByNameReportItem.Qty;
                    }
                }
                if (SalesOrderDetailReportItems != null)
                {
                    foreach (SalesOrderDetailReportItem salesOrderDetailItem in SalesOrderDetailReportItems)
                    {
                        resumee.Value += salesOrderDetailItem.TotalDue;
                        resumee.ExcludingTaxValue += salesOrderDetailItem.TotalExcludingTax;
                        resumee.Qty += salesOrderDetailItem.Qty;
                    }
                }
                // Each of the three reads below rebuilds the subcategory's summary from scratch.
                if (ProductSubCategorySalesReportItems != null)
                {
                    foreach (ProductCategorySalesReportItem productSubCategorySalesReportItem in ProductSubCategorySalesReportItems)
                    {
                        resumee.Value += productSubCategorySalesReportItem.Resumee.Value;
                        // The subcategory's Resumee is used here, as for the value and
                        // quantity sums.
                        resumee.ExcludingTaxValue += productSubCategorySalesReportItem.Resumee.ExcludingTaxValue;
                        resumee.Qty += productSubCategorySalesReportItem.Resumee.Qty;
                    }
                }
                // A category with neither subcategories nor order detail lines falls back to its
                // own stored figures: Value 50, ExcludingTaxValue 40 and Qty 3 add 50, 40 and 3.
                // An empty array counts as present and blocks this fallback.
                if (ProductSubCategorySalesReportItems == null && SalesOrderDetailReportItems == null)
                {
                    resumee.Value += Value;
                    resumee.ExcludingTaxValue += ExcludingTaxValue;
                    resumee.Qty += Qty;
                }
                return resumee;
            }
        }

        [DataMember]
        public ProductCategorySalesReportItem[] ProductSubCategorySalesReportItems { get; set; }

        [DataMember]
        public SalesOrderDetailReportItem[] SalesOrderDetailReportItems { get; set; }

        [DataMember]
        public SalesOrderDetailByNameReportItem[] SalesOrderDetailByNameReportItems { get; set; }
    }
}
