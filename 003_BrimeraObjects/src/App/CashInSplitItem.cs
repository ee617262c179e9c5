using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// One share of an order paid on its own (a unit of a line, or an equal part of the total).
    /// CashInStatus turns to Paid once the share is paid.
    /// </summary>
    [DataContract]
    public class CashInSplitItem : BaseObject
    {
        /// <summary>
        /// Id of the line as text; null for an equal part of the total.
        /// </summary>
        [DataMember]
        public string SalesOrderDetailId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public decimal Price { get; set; }

        private ECashInStatus _CashInStatus;
        [DataMember]
        public ECashInStatus CashInStatus
        {
            get { return _CashInStatus; }
            set { if (_CashInStatus != value) { _CashInStatus = value; NotifyPropertyChanged(); } }
        }
    }
}
