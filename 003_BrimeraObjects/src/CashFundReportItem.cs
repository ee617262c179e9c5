/*
 * Report section pairing a title with one CashFund; the constructor and the serialized Title
 * property both work on the _Title field.
 */
using System.Runtime.Serialization;
using Brimera.Common;

namespace Brimera.Objects
{
    [DataContract]
    public class CashFundReportItem : ReportItem
    {
        public CashFundReportItem() { }

        public CashFundReportItem(string title)
        {
            _Title = title;
        }

        private string _Title;
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        [DataMember]
        public CashFund CashFund { get; set; }
    }
}
