/*
 * One named row of a sales comparison: an amount, an optional quantity and count, and an optional
 * ratio ValueP also exposed as formatted percentage text.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesLineComparison : BaseObject
    {
        public SalesLineComparison()
        {

        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public int? Qty { get; set; }

        [DataMember]
        public int? Count { get; set; }

        [DataMember]
        public decimal? ValueP { get; set; }

        /// <summary>
        /// Formats ValueP with the "p" specifier, which multiplies by 100 in the current culture,
        /// so 0.125 shows as 12.50 with a percent sign; null when ValueP is unset, and never
        /// serialized.
        /// </summary>
        public string ValuePSTring
        {
            get
            {
                if (this.ValueP.HasValue)
                    return this.ValueP.Value.ToString("p");
                else
                    return null;
            }
        }
    }
}
