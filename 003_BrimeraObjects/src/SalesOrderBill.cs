/*
 * Holds one bill of a sales order as a WCF-style data contract, keyed by its own id and the owning
 * order's id. The string and decimal setters call NotifyPropertyChanged only when the stored value
 * differs, so listeners never see a no-op change.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderBill : BaseObject
    {
        public SalesOrderBill() { }

        [DataMember]
        public Guid SalesOrderBillId { get; set; }
        [DataMember]
        public Guid SalesOrderId { get; set; }
        /// <summary>
        /// The two ids and CreateDate are plain auto-properties, so assigning them raises no change
        /// notification.
        /// </summary>
        [DataMember]
        public DateTime CreateDate { get; set; }
        

        private string _CreatePosMachineName;
        [DataMember]
        public string CreatePosMachineName
        {
            get => _CreatePosMachineName;
            // Strings compare by value, not reference, so assigning an equal string raises
            // nothing; the literal passed must match the property name exactly.
            set { if (_CreatePosMachineName != value) { _CreatePosMachineName = value; NotifyPropertyChanged("CreatePosMachineName"); } }
        }

        private string _CreateUserLogin;
        [DataMember]
        public string CreateUserLogin
        {
            get => _CreateUserLogin;
            set { if (_CreateUserLogin != value) { _CreateUserLogin = value; NotifyPropertyChanged("CreateUserLogin"); } }
        }

        private decimal _TotalValue;
        [DataMember]
        public decimal TotalValue
        {
            get => _TotalValue;
            // Decimal equality ignores scale: holding 1.0m, setting 1.00m counts as equal, so the
            // stored 1.0m and its scale stay unchanged.
            set { if (_TotalValue != value) { _TotalValue = value; NotifyPropertyChanged("TotalValue"); } }
        }

        private decimal _TotalValueTaxExcluding;
        [DataMember]
        public decimal TotalValueTaxExcluding
        {
            get => _TotalValueTaxExcluding;
            set { if (_TotalValueTaxExcluding != value) { _TotalValueTaxExcluding = value; NotifyPropertyChanged("TotalValueTaxExcluding"); } }
        }

        private string _BillNumber;
        [DataMember]
        public string BillNumber
        {
            get => _BillNumber;
            set { if (_BillNumber != value) { _BillNumber = value; NotifyPropertyChanged("BillNumber"); } }
        }

        private string _ReceiptNumber;
        [DataMember]
        public string ReceiptNumber
        {
            get => _ReceiptNumber;
            set { if (_ReceiptNumber != value) { _ReceiptNumber = value; NotifyPropertyChanged("ReceiptNumber"); } }
        }


    }
}
