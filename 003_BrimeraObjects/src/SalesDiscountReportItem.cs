/*
 * Extends a quantity, name and value line with a title and a free-text comment. The title
 * constructor and the Title property share one backing field.
 */
namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesDiscountReportItem : QtyNameValueLineReportItem
    {
        private string _Title;
        public SalesDiscountReportItem() { }
        public SalesDiscountReportItem(string title)
        {
            _Title = title;
        }

        [System.Runtime.Serialization.DataMember]
        public string Title { get { return _Title; } set { _Title = value; } }

        [System.Runtime.Serialization.DataMember]
        public string Comment { get; set; }
    }
}
