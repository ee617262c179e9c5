/*
 * Carries one line of the cash result export. It holds the dates, BrimeraCode and business entity
 * name, and the drawer, machine, user and report the line came from. It also holds the guest count
 * and the receipt totals with and without tax. It holds data only; as a DataContract, its
 * DataMember properties are what serializers read and write.
 */
namespace Brimera.Objects
{
    using System;
    using System.Runtime.Serialization;

    // Export Résultat Caisse

    [DataContract]
    public class CashDrawerReportResultExportLine : BaseObject
    {
        /// <summary>
        /// Empty constructor: every property starts at its type default, so DateTime.MinValue for
        /// the dates, 0 for the totals and null for the strings.
        /// </summary>
        public CashDrawerReportResultExportLine()
        {
        }

        [DataMember]
        public DateTime CreateDate
        {
            get;
            set;
        }

        /// <summary>
        /// Only Date, BrimeraCode and BusinessEntityName raise change events; the auto-properties
        /// change without notice.
        /// </summary>
        private DateTime _Date;
        [DataMember]
        public DateTime Date
        {
            get { return _Date; }
            set {
                if (_Date != value)
                {
                    _Date = value;
                    this.NotifyPropertyChanged("Date");
                }
            }
        }

        private string _BrimeraCode;
        [DataMember]
        public string BrimeraCode
        {
            get { return _BrimeraCode; }
            set {
                if (_BrimeraCode != value)
                {
                    _BrimeraCode = value;
                    this.NotifyPropertyChanged("BrimeraCode");
                }
            }
        }

        private string _BusinessEntityName;
        [DataMember]
        public string BusinessEntityName
        {
            get { return _BusinessEntityName; }
            set {
                if (_BusinessEntityName != value)
                {
                    _BusinessEntityName = value;
                    this.NotifyPropertyChanged("BusinessEntityName");
                }
            }
        }

        [DataMember]
        public string CashDrawerCode
        {
            get;
            set;
        }

        [DataMember]
        public string PosMachineName
        {
            get;
            set;
        }

        [DataMember]
        public string UserLogin
        {
            get;
            set;
        }

        [DataMember]
        public string ReportNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The guest count is kept as text here, unlike the int SalesOrderGuestCount on
        /// CashDrawerReportResult.
        /// </summary>
        [DataMember]
        public string GuestTotalCount
        {
            get;
            set;
        }

        [DataMember]
        public decimal TotalReceipt
        {
            get;
            set;
        }

        [DataMember]
        public decimal TotalReceiptTaxExcluding
        {
            get;
            set;
        }

    }
}
