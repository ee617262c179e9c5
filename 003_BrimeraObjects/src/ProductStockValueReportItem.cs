/*
 * Extends a product stock line with cost and standard sell prices, and derives the total stock
 * value at each price. The season code and both totals are computed on read and are not
 * serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductStockValueReportItem : ReportItem
    {
        #region ctor
        public ProductStockValueReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public string ProductCategoryName { get; set; }
        [DataMember]
        public string ProductSubCategoryName { get; set; }
        [DataMember]
        public string SeasonName { get; set; }
        /// <summary>
        /// Same rule as in the stock item: the first letter of SeasonName plus the last two
        /// characters of SeasonYear, or null if either is empty. A SeasonYear shorter than two
        /// characters makes Substring throw.
        /// </summary>
        public string Season
        {
            get
            {
                if (string.IsNullOrEmpty(this.SeasonName) || string.IsNullOrEmpty(this.SeasonYear))
                    return null;
                return this.SeasonName.Substring(0, 1) + this.SeasonYear.Substring(this.SeasonYear.Length - 2, 2);
            }
        }
        [DataMember]
        public string SeasonYear { get; set; }
        [DataMember]
        public string BrandName { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string ProductSizeName { get; set; }
        [DataMember]
        public string ProductColorName { get; set; }
        [DataMember]
        public Decimal? QtyInStock { get; set; }
        [DataMember]
        public Decimal? UnitCostPriceTaxExcluding { get; set; }
        /// <summary>
        /// Returns null when either the unit cost or the quantity is missing; otherwise their
        /// product, e.g. 3 units at 2.50 give 7.50.
        /// </summary>
        public Decimal? TotalCostPriceTaxExcluding
        {
            get
            {
                if (this.UnitCostPriceTaxExcluding != null && this.QtyInStock != null)
                    return this.UnitCostPriceTaxExcluding.Value * this.QtyInStock.Value;
                return null;
            }
        }
        [DataMember]
        public Decimal? StandardUnitSellPrice { get; set; }
        /// <summary>
        /// Same rule with the standard unit sell price: 3 units at 4.00 give 12.00, and a missing
        /// price gives null, not zero.
        /// </summary>
        public Decimal? TotalStandardSellPrice
        {
            get
            {
                if (this.StandardUnitSellPrice != null && this.QtyInStock != null)
                    return this.StandardUnitSellPrice.Value * this.QtyInStock.Value;
                return null;
            }
        }
        #endregion
    }
}
