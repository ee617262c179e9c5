/*
 * Sales detail for lines grouped by name, storing totals and tax rate and deriving tax excluded
 * and tax parts by dividing out the rate.
 */
using System.Runtime.Serialization;
using Brimera.Common;
using Brimera.ApplicationObjects;


namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderDetailByNameReportItem : ReportItem
    {
        public SalesOrderDetailByNameReportItem() { }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Qty { get; set; }

        /// <summary>
        /// TaxRate is used as a fraction: a discount of 12 at rate 0.2 gives 12 / 1.2 = 10
        /// excluding tax, and 2 of tax.
        /// </summary>
        public double TotalDiscountValueTaxExcluding
        {
            get { return TotalDiscountValue / (1 + TaxRate); }
        }

        public double TotalDiscountValueTaxAmount
        {
            get { return TotalDiscountValue - TotalDiscountValueTaxExcluding; }
        }

        /// <summary>
        /// The subtotal splits the same way: 120 at rate 0.2 gives 100 and 20.
        /// </summary>
        public double SubTotalTaxExcluding
        {
            get { return SubTotal / (1 + TaxRate); }
        }

        public double SubTotalTaxAmount
        {
            get { return SubTotal - SubTotalTaxExcluding; }
        }

        [DataMember]
        public string TaxCode { get; set; }

        [DataMember]
        public double TaxRate { get; set; }

        [DataMember]
        public double SubTotal { get; set; }

        [DataMember]
        public double TotalDiscountValue { get; set; }

        /// <summary>
        /// Unlike the splits above, this uses the stored TotalDue, converted to double, and the
        /// stored TotalExcludingTax rather than TaxRate.
        /// </summary>
        public double TotalTaxAmount
        {
            get { return (double)TotalDue - TotalExcludingTax; }
        }

        [DataMember]
        public double TotalExcludingTax { get; set; }

        [DataMember]
        public decimal TotalDue { get; set; }
    }
}
