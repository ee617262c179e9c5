/*
 * Holds a licence key and a list of user, password and database entries, with a JSON round trip
 * through Newtonsoft. The constructor starts the list empty. Deserialize never returns null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects

{
    [DataContract]
    public sealed class FixedCredentialDictionary : BaseObject    
    {
        public static FixedCredentialDictionary Deserialize(string dataInJson)
        {
            // A null or empty input returns a fresh instance with an empty list, so callers can
            // use the result without a null check.
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<FixedCredentialDictionary>(dataInJson);
            else
                return new FixedCredentialDictionary();
        }

        public static string Serialize(FixedCredentialDictionary data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public FixedCredentialDictionary()
        {
            FixedCredentials = new List<FixedCredential>();
        }
        private string _LicenceKey;
        [DataMember]
        public string LicenceKey
        {
            get { return _LicenceKey; }
            set
            {
                // Returning early on an equal value means the base change notification fires only
                // when the key actually changes.
                if (_LicenceKey == value)
                    return;
                _LicenceKey = value;
                NotifyPropertyChanged(nameof(LicenceKey));
            }
        }
        [DataMember]
        public List<FixedCredential> FixedCredentials { get; set; }
    }

    public class FixedCredential
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string DbName { get; set; }

    }
}
