/*
 * Carries an array of configuration lines with a count and optional stock totals, all serialized
 * as data contract members; this code only stores these values and computes nothing.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductConfigurationLineResult
    {
        [DataMember]
        public ProductConfigurationLine[] ProductConfigurationLines { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public decimal? TotalCostPriceTaxExcluding { get; set; }

        [DataMember]
        public decimal? TotalSellPrice { get; set; }

        [DataMember]
        public decimal? TotalQtyInStock { get; set; }
    }
}
