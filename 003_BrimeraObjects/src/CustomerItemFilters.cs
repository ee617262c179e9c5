/*
 * Holds the customer-list filter choices as three-state flags and strings, each raising
 * NotifyPropertyChanged only when its value changes. None of these members carries DataMember, so
 * none is written under DataContract serialization.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects {
    [DataContract]
    public class CustomerItemFilters : BaseObject {

        public CustomerItemFilters() {
            // The field initializer sets null first and this constructor body runs after it, so a
            // new filter starts with DisplayStatus "Actif". No notification is raised here because
            // the field is assigned directly.
            _DisplayStatus = "Actif";
        }

        private bool? _NonNullBalanceTotalDue;
        public bool? NonNullBalanceTotalDue {
            get { return _NonNullBalanceTotalDue; }
            set {
                // The nullable comparison treats null against false as a change, so a move either
                // way between null and false notifies.
                if (_NonNullBalanceTotalDue != value) {
                    _NonNullBalanceTotalDue = value;
                    NotifyPropertyChanged("NonNullBalanceTotalDue");
                }
            }
        }

        private bool? _NonNullSessionTotalDue;
        public bool? NonNullSessionTotalDue {
            get { return _NonNullSessionTotalDue; }
            set {
                if (_NonNullSessionTotalDue != value) {
                    _NonNullSessionTotalDue = value;
                    NotifyPropertyChanged("NonNullSessionTotalDue");
                }
            }
        }

        private bool? _IsSociety;
        public bool? IsSociety {
            get { return _IsSociety; }
            set {
                if (_IsSociety != value) {
                    _IsSociety = value;
                    NotifyPropertyChanged("IsSociety");
                }
            }
        }

        /// <summary>
        /// The explicit null matches the default for bool?, so a new filter starts with IsActive
        /// unset.
        /// </summary>
        private bool? _IsActive = null;
        public bool? IsActive {
            get { return _IsActive; }
            set {
                if (_IsActive != value) {
                    _IsActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }

        private string _DisplayStatus = null;
        public string DisplayStatus {
            get { return _DisplayStatus; }
            set {
                if (_DisplayStatus != value) {
                    _DisplayStatus = value;
                    NotifyPropertyChanged("DisplayStatus");
                }
            }
        }

        private string _DisplayAdvertisingOption = null;
        public string DisplayAdvertisingOption {
            get { return _DisplayAdvertisingOption; }
            set {
                if (_DisplayAdvertisingOption != value) {
                    _DisplayAdvertisingOption = value;
                    NotifyPropertyChanged("DisplayAdvertisingOption");
                }
            }
        }
    }
}
