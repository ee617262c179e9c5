/*
 * Serializable filter carrying one machine-name string under an explicit contract name.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract(Name = "ReportPrintFilters")]
    public class ReportPrintFilters
    {
        [DataMember]
        public string PosMachine { get; set; }
    }
}
