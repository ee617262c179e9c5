/*
 * Filter for lost sales order lines: a begin date, an end date and a reason text. The dates raise
 * change notifications only when the value differs, while LostReason is a plain property that
 * raises none.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class LostSalesOrderDetailFilter : BaseObject
    {
        private DateTime _BeginDate;
        [DataMember]
        public DateTime BeginDate
        {
            get { return _BeginDate; }
            set
            {
                // DateTime inequality compares ticks only, so two values that differ only in Kind
                // count as equal and raise no notification.
                if (_BeginDate != value)
                {
                    _BeginDate = value;
                    NotifyPropertyChanged("BeginDate");
                }
            }
        }
        

        private DateTime _EndDate;
        [DataMember]
        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                if (_EndDate != value)
                {
                    _EndDate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        [DataMember]
        public string LostReason { get; set; }
    }
}
