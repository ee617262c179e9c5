/*
 * Report line shaped like NameValueLineReportItem, but with Value as free text rather than a
 * decimal number.
 */
using System.Runtime.Serialization;
using Brimera.Common;

namespace Brimera.Objects
{
    public class NameValueTextLineReportItem : ReportItem
    {
        public NameValueTextLineReportItem() { }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string Unity { get; set; }
    }
}
