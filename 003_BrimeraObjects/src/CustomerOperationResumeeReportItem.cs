/*
 * Groups titled quantity and value lines for a customer operation summary: in, out, billing,
 * opening account lines, and nested payment figures. Every stored member is serialized. TotalValue
 * is not, so a receiver recomputes it from the transferred lines.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CustomerOperationResumeeReportItem : ReportItem
    {
        #region private fields
        private string _Title;
        #endregion

        #region ctor
        public CustomerOperationResumeeReportItem()
        {

        }
        public CustomerOperationResumeeReportItem(string title)
        {
            _Title = title;
        }
        #endregion

        #region public properties
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        [DataMember]
        public QtyOptNameValueLine AllIn { get; set; }
        [DataMember]
        public QtyOptNameValueLine In { get; set; }
        [DataMember]
        public QtyOptNameValueLine Out { get; set; }

        [DataMember]
        public QtyOptNameValueLine ToBill { get; set; }
        [DataMember]
        public QtyOptNameValueLine ToBillToCL { get; set; }
        [DataMember]
        public QtyOptNameValueLine AllToBill { get; set; }

        [DataMember]
        public QtyOptNameValueLine InitClientAccount { get; set; }

        /// <summary>
        /// AllIn and Out must both be set before this is read, because their Value fields are used
        /// directly; e.g. AllIn.Value 500 and Out.Value 120 give 380.
        /// </summary>
        public decimal TotalValue
        {
            get { return AllIn.Value - Out.Value; }
        }
        [DataMember]
        public PaymentReportItem PaymentReportItems { get; set; }
        #endregion
    }
}
