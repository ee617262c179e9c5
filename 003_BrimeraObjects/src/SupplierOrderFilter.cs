/*
 * Serializable set of search criteria for supplier orders. It holds an optional order id, name,
 * number, reference text, document type, a creation-date range and a status range. Every criterion
 * starts at its default, null for all of them, because the constructor sets nothing. Most setters
 * raise a change notification only when the value actually changes, so a bound search form can
 * react. SalesOrderId and RefData are auto-properties and raise nothing when set.
 */
using Brimera.ApplicationObjects;
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SupplierOrderFilter : BaseObject
    {
        public SupplierOrderFilter()
        {
        }

        [DataMember]
        public Guid? SalesOrderId { get; set; }

        [DataMember]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                    // DisplayName is raised together with Name, in the same way as in
                    // SupplierOrder.
                    NotifyPropertyChanged("DisplayName");
                }
            }
        }
        string _Name;

        [DataMember]
        public string SalesOrderNumber
        {
            get
            {
                return _SalesOrderNumber;
            }
            set
            {
                if (_SalesOrderNumber != value)
                {
                    _SalesOrderNumber = value;
                    NotifyPropertyChanged("SalesOrderNumber");
                }
            }
        }
        string _SalesOrderNumber;

        [DataMember]
        public string RefData { get; set; }

        /// <summary>
        /// Lower bound of the creation-date range. Nothing here checks it against EndCreateDate, so
        /// a reversed range can be stored.
        /// </summary>
        [DataMember]
        public DateTime? BeginCreateDate
        {
            get
            {
                return _BeginCreateDate;
            }
            set
            {
                if(_BeginCreateDate != value)
                {
                    _BeginCreateDate = value;
                    NotifyPropertyChanged("BeginCreateDate");
                }
            }
        }
        DateTime? _BeginCreateDate;

        /// <summary>
        /// Upper bound of the creation-date range. It can be left null while BeginCreateDate is
        /// set, and the reverse is also allowed.
        /// </summary>
        [DataMember]
        public DateTime? EndCreateDate
        {
            get
            {
                return _EndCreateDate;
            }
            set
            {
                if(_EndCreateDate != value)
                {
                    _EndCreateDate = value;
                    NotifyPropertyChanged("EndCreateDate");
                }
            }
        }
        DateTime? _EndCreateDate;

        [DataMember]
        public string DocumentType 
        {
            get
            {
                return _DocumentType;
            }
            set
            {
                if(_DocumentType != value)
                {
                    _DocumentType = value;
                    NotifyPropertyChanged("DocumentType");
                }
            }
        }
        string _DocumentType;

        /// <summary>
        /// Nothing here keeps MinStatus at or below MaxStatus. Either one can be set alone or left
        /// null, and setting one raises only its own notification.
        /// </summary>
        [DataMember]
        public int? MaxStatus
        {
            get
            {
                return _MaxStatus;
            }
            set
            {
                if (_MaxStatus != value)
                {
                    _MaxStatus = value;
                    NotifyPropertyChanged("MaxStatus");
                }
            }
        }
        int? _MaxStatus;

        [DataMember]
        public int? MinStatus
        {
            get
            {
                return _MinStatus;
            }
            set
            {
                if (_MinStatus != value)
                {
                    _MinStatus = value;
                    NotifyPropertyChanged("MinStatus");
                }
            }
        }
        int? _MinStatus;
    }
}
