/*
 * Describes one product's stock level with its category, season, brand and variant. Two display
 * strings are derived from it: a short season code, and a full name that joins product, size and
 * colour. Both are rebuilt on each read and are not serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductStockReportItem : ReportItem
    {
        #region ctor
        public ProductStockReportItem()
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
        /// Takes the first letter of SeasonName and the last two characters of SeasonYear, e.g.
        /// "Autumn" and "123" give "A23". Either one empty or null gives null. A SeasonYear shorter
        /// than two characters makes Substring throw.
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
        /// <summary>
        /// Returns the plain name only when both size and colour are empty. If just one is empty
        /// its slot stays blank, e.g. "Shirt", "M" and null give "Shirt-M-".
        /// </summary>
        public string FullProductName
        {
            get
            {
                if (string.IsNullOrEmpty(this.ProductSizeName) && string.IsNullOrEmpty(this.ProductColorName))
                {
                    return this.ProductName;
                }
                else
                {
                    return string.Format("{0}-{1}-{2}",
                        this.ProductName,
                        this.ProductSizeName,
                        this.ProductColorName);
                }
            }
        }
        #endregion
    }
}
