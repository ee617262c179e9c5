/*
 * Holds a titled group of NameValueTextLineReportItem lines. The title constructor and the Title
 * property both write the same backing field.
 */
using System.Collections.Generic;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class OthersReportItem : ReportItem
    {
        private string _Title;
        public OthersReportItem() { }
        public OthersReportItem(string title)
        {
            _Title = title;
        }

        [System.Runtime.Serialization.DataMember]
        public string Title { get { return _Title; } set { _Title = value; } }

        [System.Runtime.Serialization.DataMember]
        public NameValueTextLineReportItem[] NameValueTextLineReportItems { get; set; }

        /// <summary>
        /// This list has no DataMember, so it is never serialized. Only the
        /// NameValueTextLineReportItems array is carried by the contract.
        /// </summary>
        public List<NameValueTextLineReportItem> NameValueTextLineReportItems_Builder { get; set; }
    }
}
