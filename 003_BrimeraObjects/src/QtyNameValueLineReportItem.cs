/*
 * Report line with a name, a decimal value and a double quantity; the summary and resumee line
 * types build on it.
 */
using System.Runtime.Serialization;
using Brimera.Common;

namespace Brimera.Objects
{
    [DataContract]
    public class QtyNameValueLineReportItem : ReportItem
    {
        public QtyNameValueLineReportItem() { }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public double Qty { get; set; }
    }
}
