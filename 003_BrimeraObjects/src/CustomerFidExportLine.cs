/*
 * Holds one customer's loyalty values for export, keyed by account number and login. The two
 * decimal values notify through NotifyPropertyChanged when they change.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CustomerFidExportLine : BaseObject {

        public CustomerFidExportLine() {
        }

        /// <summary>
        /// Has no DataMember attribute, so it is left out when the line is serialized and reads
        /// Guid.Empty after deserialization.
        /// </summary>
        public Guid CustomerId { get; set; }

        #region Code

        private string _AccountNumber;
        [DataMember]
        public string AccountNumber {
            get { return _AccountNumber; }
            set {
                if (_AccountNumber != value) {
                    _AccountNumber = value;
                    NotifyPropertyChanged("AccountNumber");
                }
            }
        }

        private string _Login;
        [DataMember]
        public string Login {
            get { return _Login; }
            set {
                if (_Login != value) {
                    _Login = value;
                    NotifyPropertyChanged("Login");
                }
            }
        }

        private decimal _FidValue11;
        [DataMember]
        public decimal FidValue11 {
            get { return _FidValue11; }
            set {
                // Decimal comparison is by value, so 1.0 and 1.00 count as equal and do not
                // notify.
                if (_FidValue11 != value) {
                    _FidValue11 = value;
                    NotifyPropertyChanged("FidValue11");
                }
            }
        }

        private decimal _FidValue2;
        [DataMember]
        public decimal FidValue2 {
            get { return _FidValue2; }
            set {
                if (_FidValue2 != value) {
                    _FidValue2 = value;
                    NotifyPropertyChanged("FidValue2");
                }
            }
        }

        #endregion
    }
}
