/*
 * Sales detail for one order line, with unit prices, quantity, totals and tax rate, plus derived
 * tax excluded and tax amounts.
 */
using System.Runtime.Serialization;
using Brimera.Common;
using Brimera.ApplicationObjects;


namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderDetailReportItem : ReportItem
    {
        public SalesOrderDetailReportItem() { }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Qty { get; set; }

        [DataMember]
        public double UnitPriceExcludingTax { get; set; }

        [DataMember]
        public double UnitPrice { get; set; }

        /// <summary>
        /// Built from unit price and quantity rather than from SubTotal: 10 excluding tax times Qty
        /// 3 gives 30, so with SubTotal 36, SubTotalTaxAmount is 6.
        /// </summary>
        public double SubTotalTaxExcluding
        {
            get { return UnitPriceExcludingTax * Qty; }
        }

        /// <summary>
        /// The discount is split by dividing by 1 + TaxRate, with the rate as a fraction: 12 at 0.2
        /// gives 10 and 2.
        /// </summary>
        public double TotalDiscountValueTaxExcluding
        {
            get { return TotalDiscountValue / (1 + TaxRate); }
        }

        public double TotalDiscountValueTaxAmount
        {
            get { return TotalDiscountValue - TotalDiscountValueTaxExcluding; }
        }

        [DataMember]
        public string TaxCode { get; set; }

        [DataMember]
        public double TaxRate { get; set; }

        [DataMember]
        public double SubTotal { get; set; }

        public double SubTotalTaxAmount
        {
            get { return SubTotal - SubTotalTaxExcluding; }
        }

        [DataMember]
        public double TotalDiscountValue { get; set; }

        /// <summary>
        /// Tax comes from the stored TotalDue, converted to double, minus the stored
        /// TotalExcludingTax.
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
