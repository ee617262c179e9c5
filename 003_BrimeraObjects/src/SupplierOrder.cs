/*
 * Serializable supplier order header whose properties mostly use backing fields and raise
 * NotifyPropertyChanged, so bound views refresh when values change. Each such setter compares
 * first and does nothing when the new value equals the old one, so reassigning the same value
 * raises no event. Some setters also announce a dependent name: Name adds DisplayName, TotalDue
 * adds TotalRemainDue, and OrderStatus adds OrderStatusLabel. The auto-properties (SalesOrderId,
 * xModifiedDate, DocumentType, CreateDate, BeginEditDate, EditUserLogin) raise nothing when set.
 * OrderStatusLabel is computed from OrderStatus and DocumentType and is not serialized.
 */
using System;
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SupplierOrder : BaseObject
    {
        [DataMember]
        public Guid SalesOrderId { get; set; }

        [DataMember]
        public DateTime xModifiedDate { get; set; }

        [DataMember]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Strings compare by value here, so assigning an equal string from another
                // instance raises no event. Changing between null and an empty string does count
                // as a change.
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                    // DisplayName is raised together with Name, so anything bound to that name
                    // refreshes when the name changes.
                    NotifyPropertyChanged("DisplayName");
                }
            }
        }
        string _Name;

        [DataMember]
        public string Information
        {
            get
            {
                return _Information;
            }
            set
            {
                if (_Information != value)
                {
                    _Information = value;
                    NotifyPropertyChanged("Information");
                }
            }
        }
        string _Information;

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

        /// <summary>
        /// This is a plain auto-property, so changing it raises no event. OrderStatusLabel reads
        /// it, but is not re-announced when only DocumentType changes.
        /// </summary>
        [DataMember]
        public string DocumentType { get; set; }

        [DataMember]
        public string RefData
        {
            get
            {
                return _RefData;
            }
            set
            {
                if (_RefData != value)
                {
                    _RefData = value;
                    NotifyPropertyChanged("RefData");
                }
            }
        }
        string _RefData;

        [DataMember]
        public DateTime? ClosedDate
        {
            get
            {
                return _ClosedDate;
            }
            set
            {
                // Uses the lifted comparison on DateTime?: null against a date counts as a change,
                // two nulls count as equal, and two dates are compared by their ticks.
                if(_ClosedDate != value)
                {
                    _ClosedDate = value;
                    NotifyPropertyChanged("ClosedDate");
                }
            }
        }
        DateTime? _ClosedDate;

        [DataMember]
        public DateTime? ArchivedDate
        {
            get
            {
                return _ArchivedDate;
            }
            set
            {
                if (_ArchivedDate != value)
                {
                    _ArchivedDate = value;
                    NotifyPropertyChanged("ArchivedDate");
                }
            }
        }
        DateTime? _ArchivedDate;

        [DataMember]
        public Decimal SubTotal
        {
            get
            {
                return _SubTotal;
            }
            set
            {
                // Decimals compare by numeric value, so assigning 1.00 while 1.0 is stored counts
                // as no change, and the stored scale stays 1.0.
                if(_SubTotal != value)
                {
                    _SubTotal = value;
                    NotifyPropertyChanged("SubTotal");
                }
            }
        }
        decimal _SubTotal;

        [DataMember]
        public Decimal TaxAmount
        {
            get
            {
                return _TaxAmount;
            }
            set
            {
                if(_TaxAmount != value)
                {
                    _TaxAmount = value;
                    NotifyPropertyChanged("TaxAmount");
                }
            }
        }
        decimal _TaxAmount;

        [DataMember]
        public Decimal TotalDue
        {
            get
            {
                return _TotalDue;
            }
            set
            {
                if(_TotalDue != value)
                {
                    _TotalDue = value;
                    NotifyPropertyChanged("TotalDue");
                    // TotalRemainDue is raised together with TotalDue, so listeners of that name
                    // refresh when the amount due changes.
                    NotifyPropertyChanged("TotalRemainDue");
                }
            }
        }
        decimal _TotalDue;

        [DataMember]
        public Decimal TotalDueWoTax
        {
            get
            {
                return _TotalDueWoTax;
            }
            set
            {
                if(_TotalDueWoTax != value)
                {
                    _TotalDueWoTax = value;
                    NotifyPropertyChanged("TotalDueWoTax");
                }
            }
        }
        decimal _TotalDueWoTax;

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public string CreateUserLogin
        {
            get
            {
                return _CreateUserLogin;
            }
            set
            {
                if (_CreateUserLogin != value)
                {
                    _CreateUserLogin = value;
                    NotifyPropertyChanged("CreateUserLogin");
                }
            }
        }
        string _CreateUserLogin;

        [DataMember]
        public string CreatePosMachineName
        {
            get
            {
                return _CreatePosMachineName;
            }
            set
            {
                if(_CreatePosMachineName != value)
                {
                    _CreatePosMachineName = value;
                    NotifyPropertyChanged("CreatePosMachineName");
                }
            }
        }
        string _CreatePosMachineName;

        [DataMember]
        public string ClosedUserLogin
        {
            get
            {
                return _ClosedUserLogin;
            }
            set
            {
                if (_ClosedUserLogin != value)
                {
                    _ClosedUserLogin = value;
                    NotifyPropertyChanged("ClosedUserLogin");
                }
            }
        }
        string _ClosedUserLogin;

        [DataMember]
        public string ClosedPosMachineName
        {
            get
            {
                return _ClosedPosMachineName;
            }
            set
            {
                if(_ClosedPosMachineName != value)
                {
                    _ClosedPosMachineName = value;
                    NotifyPropertyChanged("ClosedPosMachineName");
                }
            }
        }
        string _ClosedPosMachineName;

        /// <summary>
        /// BeginEditDate and EditUserLogin are auto-properties, unlike EditPosMachineName, so
        /// setting them raises no event.
        /// </summary>
        [DataMember]
        public DateTime? BeginEditDate { get; set; }

        [DataMember]
        public string EditPosMachineName
        {
            get
            {
                return _EditPosMachineName;
            }
            set
            {
                if (_EditPosMachineName != value)
                {
                    _EditPosMachineName = value;
                    NotifyPropertyChanged("EditPosMachineName");
                }
            }
        }
        string _EditPosMachineName;

        [DataMember]
        public string EditUserLogin { get; set; }
        
        [DataMember]
        public int OrderStatus
        {
            get
            {
                return _OrderStatus;
            }
            set
            {
                if (_OrderStatus != value)
                {
                    _OrderStatus = value;
                    NotifyPropertyChanged("OrderStatus");
                    // OrderStatusLabel has no setter, so this is the place where its change is
                    // announced when the status number changes.
                    NotifyPropertyChanged("OrderStatusLabel");
                }
            }
        }
        int _OrderStatus;

        [DataMember]
        public DateTime OrderDate
        {
            get
            {
                return _OrderDate;
            }
            set
            {
                if (_OrderDate != value)
                {
                    _OrderDate = value;
                    NotifyPropertyChanged("OrderDate");
                }
            }
        }
        DateTime _OrderDate;

        /// <summary>
        /// This property is read-only and has no DataMember, so it is recomputed on every read and
        /// never serialized.
        /// </summary>
        public string OrderStatusLabel
        {
            get
            {
                // Exact, case-sensitive match on the document type text. Any other value,
                // including null, takes the receipt label. For example, OrderStatus 2 gives
                // OrderStatuses.GetLabel(2) when DocumentType is "Commande fournisseur" and
                // OrderStatuses.GetReceiptLabel(2) otherwise.
                if (DocumentType == "Commande fournisseur")
                    return OrderStatuses.GetLabel(OrderStatus);
                else
                    return OrderStatuses.GetReceiptLabel(OrderStatus);
            }
        }

        [DataMember]
        public DateTime? PlanificationDate
        {
            get
            {
                return _PlanificationDate;
            }
            set
            {
                if(_PlanificationDate != value)
                {
                    _PlanificationDate = value;
                    NotifyPropertyChanged("PlanificationDate");
                }
            }
        }
        DateTime? _PlanificationDate;

        [DataMember]
        public DateTime? ReservedDate
        {
            get
            {
                return _ReservedDate;
            }
            set
            {
                if(_ReservedDate != value)
                {
                    _ReservedDate = value;
                    NotifyPropertyChanged("ReservedDate");
                }
            }
        }
        DateTime? _ReservedDate;
    }
}
