/*
 * Summary line for a product category: QtyNameValueLineReportItem plus a tax excluded value.
 */
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductCategorySalesReportItemResumee : QtyNameValueLineReportItem 
    {
        public ProductCategorySalesReportItemResumee() { }

        [DataMember]
        public double ExcludingTaxValue { get; set; }

        /// <summary>
        /// Tax is Value, converted to double, minus ExcludingTaxValue.
        /// </summary>
        public double TaxAmountValue 
        {
            get { return (double)Value - ExcludingTaxValue; }
        }
    }
}
