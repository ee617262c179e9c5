/*
 * Holds a titled pair of payment lines for a credit note summary, one for emitted notes and one
 * for received notes, all serialized through the data contract.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CreditNoteResumeeReportItem : ReportItem
    {
        #region private fields
        private string _Title;
        #endregion

        #region ctor
        public CreditNoteResumeeReportItem()
        {

        }
        /// <summary>
        /// The emitted and received lines stay null until assigned.
        /// </summary>
        public CreditNoteResumeeReportItem(string title)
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
        public PaymentLine EmittedCreditNote { get; set; }
        [DataMember]
        public PaymentLine ReceivedCreditNote { get; set; }
        #endregion
    }
}
