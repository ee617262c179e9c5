/*
 * Holds criteria for selecting sales orders: a date range, document type, user logins, machine
 * name, cash drawer, report number, a single order id and an archived-dates switch. Every property
 * except CustomerLogin keeps a private backing field and calls NotifyPropertyChanged only when the
 * new value differs, so views bound to the filter refresh on each real edit.
 */
namespace Brimera.Objects
{
    using System;
    using System.Runtime.Serialization;

    public class SalesOrderFilter : BaseObject
    {
        /// <summary>
        /// Unset criteria keep their defaults: DateTime.MinValue for the dates, null for the
        /// strings and the id, false for the switch.
        /// </summary>
        private DateTime _BeginDate;
        private DateTime _EndDate;
        private String _DocumentType;
        private String _CreateUserLogin;
        private String _ClosedUserLogin;
        private String _ClosedPosMachineName;
        private String _CashDrawerCode;
        private String _ReportNumber;
        private Guid? _SalesOrderId;
        private Boolean _FilterByArchivedDates;

        /// <summary>
        /// DateTime equality compares ticks only, so assigning the same instant with a different
        /// Kind neither stores it nor notifies.
        /// </summary>
        [DataMember]
        public DateTime BeginDate
        {
            get { return this._BeginDate; }
            set
            {
                if (this._BeginDate != value)
                {
                    this._BeginDate = value;
                    this.NotifyPropertyChanged("BeginDate");
                }
            }
        }

        [DataMember]
        public DateTime EndDate
        {
            get { return this._EndDate; }
            set
            {
                if (this._EndDate != value)
                {
                    this._EndDate = value;
                    this.NotifyPropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// Auto-property: changes raise no notification, so bound views do not see them.
        /// </summary>
        [DataMember]
        public String CustomerLogin { get; set; }

        /// <summary>
        /// String != compares by value, ordinally; null and empty string differ, so switching
        /// between them notifies.
        /// </summary>
        [DataMember]
        public String DocumentType
        {
            get { return this._DocumentType; }
            set
            {
                if (this._DocumentType != value)
                {
                    this._DocumentType = value;
                    this.NotifyPropertyChanged("DocumentType");
                }
            }
        }

        [DataMember]
        public String CreateUserLogin
        {
            get { return this._CreateUserLogin; }
            set
            {
                if (this._CreateUserLogin != value)
                {
                    this._CreateUserLogin = value;
                    this.NotifyPropertyChanged("CreateUserLogin");
                }
            }
        }

        [DataMember]
        public String ClosedUserLogin
        {
            get { return this._ClosedUserLogin; }
            set
            {
                if (this._ClosedUserLogin != value)
                {
                    this._ClosedUserLogin = value;
                    this.NotifyPropertyChanged("ClosedUserLogin");
                }
            }
        }

        [DataMember]
        public String ClosedPosMachineName
        {
            get { return this._ClosedPosMachineName; }
            set
            {
                if (this._ClosedPosMachineName != value)
                {
                    this._ClosedPosMachineName = value;
                    this.NotifyPropertyChanged("ClosedPosMachineName");
                }
            }
        }

        [DataMember]
        public String CashDrawerCode
        {
            get { return this._CashDrawerCode; }
            set
            {
                if (this._CashDrawerCode != value)
                {
                    this._CashDrawerCode = value;
                    this.NotifyPropertyChanged("CashDrawerCode");
                }
            }
        }    

        [DataMember]
        public String ReportNumber
        {
            get { return this._ReportNumber; }
            set
            {
                if (this._ReportNumber != value)
                {
                    this._ReportNumber = value;
                    this.NotifyPropertyChanged("ReportNumber");
                }
            }
        }
        
        /// <summary>
        /// Nullable comparison: null to null is no change, while null to any Guid, or one Guid to
        /// another, notifies.
        /// </summary>
        [DataMember]
        public Guid? SalesOrderId
        {
            get { return this._SalesOrderId; }
            set
            {
                if ( this._SalesOrderId != value )
                {
                    this._SalesOrderId = value;
                    this.NotifyPropertyChanged("SalesOrderId");
                }
            }
        }

        [DataMember]
        public Boolean FilterByArchivedDates
        {
            get { return this._FilterByArchivedDates; }
            set
            {
                if ( this._FilterByArchivedDates != value )
                {
                    this._FilterByArchivedDates = value;
                    this.NotifyPropertyChanged("FilterByArchivedDates");
                }
            }
        }
    }
}
