/*
 * Describes one voucher record by barcode, provider, year, face value and service, serialized
 * through its data-contract members. Each setter stores the value and raises a change notification
 * only when the new value differs from the current one.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class TicketResto : BaseObject
    {
        public static readonly string FilePrefix = "TR_";


        private string _Barcode;
        [DataMember]
        public string Barcode
        {
            get { return _Barcode; }
            set { if (_Barcode != value) { _Barcode = value; NotifyPropertyChanged("Barcode"); } }
        }

        private string _Provider;
        [DataMember]
        public string Provider
        {
            get { return _Provider; }
            set { if (_Provider != value) { _Provider = value; NotifyPropertyChanged("Provider"); } }
        }


        private int _Year;
        [DataMember]
        public int Year
        {
            get { return _Year; }
            set { if (_Year != value) { _Year = value; NotifyPropertyChanged("Year"); } }
        }


        /// <summary>
        /// Decimal keeps the face value exact in base ten, so cent amounts add up without binary
        /// rounding.
        /// </summary>
        private decimal _Value;
        [DataMember]
        public decimal Value
        {
            get { return _Value; }
            set
            {
                if (_Value != value) { _Value = value; NotifyPropertyChanged("Value"); }
            }
        }


        private string _Service;
        [DataMember]
        public string Service
        {
            get { return _Service; }
            set
            {
                if (_Service != value) { _Service = value; NotifyPropertyChanged("Service"); }
            }
        }


        /// <summary>
        /// Leaves every member at its default: null strings, zero year and zero value.
        /// </summary>
        public TicketResto()
        {
        }
    }
}
