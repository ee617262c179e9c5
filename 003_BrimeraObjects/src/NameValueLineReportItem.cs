/*
 * Report line holding a name, a decimal value and a unit text; TotalResumeeReportItem derives from
 * it for totals.
 */
using System.Runtime.Serialization;
using Brimera.Common;

namespace Brimera.Objects
{
    public class NameValueLineReportItem : ReportItem
    {
        public NameValueLineReportItem() { }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public string Unity { get; set; }
    }
}
