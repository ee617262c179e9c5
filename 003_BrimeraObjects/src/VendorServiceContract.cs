/*
 * Holds service-contract and vendor contact text as a data contract that converts to and from
 * JSON. The constructor fills four members with defaults. Deserialize keeps those defaults for an
 * empty input and for any member missing from the JSON. Each setter notifies only when the text
 * changes.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class VendorServiceContract : BaseObject
    {
        private string _ContractName;
        private string _VendorName;
        private string _ServiceContract;
        private string _VendorContacts;
        private string _VendorMails;
        private string _VendorInformation;

        #region Static methods

        public static VendorServiceContract Deserialize(string parameterInJson)
        {
            // A null or empty string gives the constructor defaults. Otherwise Json.NET builds the
            // object through that constructor and then overwrites only the members present, so an
            // explicit null in the JSON replaces a default.
            if (!string.IsNullOrEmpty(parameterInJson)) return JsonConvert.DeserializeObject<VendorServiceContract>(parameterInJson);
            else return new VendorServiceContract();
        }

        public static string Serialize(VendorServiceContract parameter)
        {
            return JsonConvert.SerializeObject(parameter);
        }

        #endregion

        /// <summary>
        /// VendorMails and VendorInformation are left null, so callers reading them must expect
        /// null until set.
        /// </summary>
        public VendorServiceContract()
        {
            _ContractName = "INTERNET";
            _VendorName = "BRIMERA SYSTEM";
            // The default holds an embedded line break, so it spans two lines wherever line breaks
            // are honoured.
            _ServiceContract = "Support en ligne\n7/24";
            _VendorContacts = "contact@vendor.example";
        }

        [DataMember]
        public string ContractName
        {
            get { return _ContractName; }
            set { if (_ContractName != value) { _ContractName = value; NotifyPropertyChanged(nameof(ContractName)); } }
        }

        [DataMember]
        public string VendorName
        {
            get { return _VendorName; }
            set { if (_VendorName != value) { _VendorName = value; NotifyPropertyChanged(nameof(VendorName)); } }
        }
        [DataMember]
        public string ServiceContract
        {
            get { return _ServiceContract; }
            set { if (_ServiceContract != value) { _ServiceContract = value; NotifyPropertyChanged(nameof(ServiceContract)); } }
        }

        [DataMember]
        public string VendorContacts
        {
            get { return _VendorContacts; }
            set { if (_VendorContacts != value) { _VendorContacts = value; NotifyPropertyChanged(nameof(VendorContacts)); } }
        }

        [DataMember]
        public string VendorMails
        {
            get { return _VendorMails; }
            set { if (_VendorMails != value) { _VendorMails = value; NotifyPropertyChanged(nameof(VendorMails)); } }
        }

        [DataMember]
        public string VendorInformation
        {
            get { return _VendorInformation; }
            set { if (_VendorInformation != value) { _VendorInformation = value; NotifyPropertyChanged(nameof(VendorInformation)); } }
        }
    }
}
