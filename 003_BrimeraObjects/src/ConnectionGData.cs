/*
 * Account credentials (Mail and Password) kept as JSON. GDriveConfigurationStateManager stores
 * this object in TechConfig and shows Mail in its Info.
 */
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class ConnectionGData: BaseObject
    {
        public static ConnectionGData Deserialize(string periphericInJson)
        {
            // Empty input gives an instance with both properties null, never a null reference.
            if (!string.IsNullOrEmpty(periphericInJson))
                return JsonConvert.DeserializeObject<ConnectionGData>(periphericInJson);
            else
                return new ConnectionGData();
        }

        /// <summary>
        /// Because of DataContract, only DataMember properties go into the JSON, each under its
        /// property name.
        /// </summary>
        public static string Serialize(ConnectionGData peripheric)
        {
            return JsonConvert.SerializeObject(peripheric);
        }

        public ConnectionGData()
        {
            
        }

        private string _Mail;
        [DataMember]
        public string Mail
        {
            get { return _Mail; }
            set
            {
                // Uses value comparison on strings. A change raises a notification named after the
                // property, and that name must match for bindings to refresh.
                if (_Mail != value)
                {
                    _Mail = value;
                    NotifyPropertyChanged("Mail");
                }
            }
        }

        private string _Password;
        [DataMember]
        public string Password
        {
            get { return _Password; }
            set
            {
                if (_Password != value)
                {
                    _Password = value;
                    NotifyPropertyChanged("Password");
                }
            }
        }

        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
