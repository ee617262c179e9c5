/*
 * Holds one customer row for export: creation date, account number, login, two emails, name,
 * gender, phones, primary address, description and active flag, all serialized as data members.
 * AccountNumber, Login, Email1, Email2 and IsActive notify through BaseObject's
 * NotifyPropertyChanged when their value changes. The other properties are plain auto-properties
 * that notify nothing.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CustomerExportLine : BaseObject {

        public CustomerExportLine() {
        }

        /// <summary>
        /// Not nullable, so an unset CreateDate reads DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreateDate { get; set; }

        #region Code

        private string _AccountNumber;
        [DataMember]
        public string AccountNumber {
            get { return _AccountNumber; }
            set {
                // String inequality compares content, so re-assigning the same text, even as a new
                // string instance, skips the notification.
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

        private string _Email1;
        [DataMember]
        public string Email1 {
            get { return _Email1; }
            set {
                if (_Email1 != value) {
                    _Email1 = value;
                    NotifyPropertyChanged("Email1");
                }
            }
        }

        private string _Email2;
        [DataMember]
        public string Email2 {
            get { return _Email2; }
            set {
                if (_Email2 != value) {
                    _Email2 = value;
                    NotifyPropertyChanged("Email2");
                }
            }
        }

        /// <summary>
        /// From FirstName to Description no setter notifies, so changes to these fields send no
        /// notification.
        /// </summary>
        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Gender { get; set; }

        [DataMember]
        public string Phone1 { get; set; }

        [DataMember]
        public string Phone2 { get; set; }

        [DataMember]
        public string PrimaryAddressLine1 { get; set; }

        [DataMember]
        public string PrimaryAddressAdditionalInfo { get; set; }

        [DataMember]
        public string PrimaryAddressCity { get; set; }

        [DataMember]
        public string PrimaryAddressPostalCode { get; set; }

        [DataMember]
        public string Description { get; set; }

        private bool _IsActive;
        [DataMember]
        public bool IsActive {
            get { return _IsActive; }
            set {
                // Only an actual flip of the flag notifies. On a new line, where the default is
                // false, setting false does nothing.
                if (_IsActive != value) {
                    _IsActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }

        #endregion
    }
}
