/*
 * Holds one product's sales over a date span: quantity, tax-excluded unit cost and totals. Two
 * read-only properties derive cost and margin from these on every read. Neither has a DataMember,
 * so they are never serialized and are recomputed after deserialization.
 */
using System;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesByProductReportItem : ReportItem
    {
        public SalesByProductReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public DateTime BeginDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public DateTime EndDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string ProductCategoryName { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string ProductSubCategoryName { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string ProductName { get; set; }

        [System.Runtime.Serialization.DataMember]
        public double? Qty { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? UnitCostPriceTaxExcluding { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalTaxExcluding { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDue { get; set; }

        /// <summary>
        /// Returns null unless both unit cost and quantity are set; for example a unit cost of 2.50
        /// and Qty of 4 give 10.00. Casting the double Qty to decimal throws OverflowException for
        /// NaN, infinity or values outside decimal range.
        /// </summary>
        public decimal? TotalCostPriceTaxExcluding
        {
            get
            {
                decimal? result = null;
                if (UnitCostPriceTaxExcluding != null && Qty != null)
                {
                    result = UnitCostPriceTaxExcluding.Value * (decimal)Qty.Value;
                }

                return result;
            }
        }

        /// <summary>
        /// Needs all three inputs, otherwise it returns null. For example, TotalTaxExcluding 15.00
        /// minus 2.50 × 4 gives 5.00, and the result goes negative when the cost exceeds
        /// TotalTaxExcluding.
        /// </summary>
        public decimal? BenefitTaxExcluding
        {
            get
            {
                decimal? result = null;
                if (UnitCostPriceTaxExcluding != null && Qty != null && TotalTaxExcluding != null)
                {
                    result = TotalTaxExcluding - UnitCostPriceTaxExcluding.Value * (decimal)Qty.Value;
                }

                return result;
            }
        }
    }
}
