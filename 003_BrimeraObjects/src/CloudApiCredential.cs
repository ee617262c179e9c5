/*
 * Holds a login, a password and a list of selected Pos ids as a data contract that reports
 * changes, and converts to and from JSON with Newtonsoft. Each setter calls the inherited
 * NotifyPropertyChanged only when the new value differs from the stored one. ToString returns the
 * JSON form.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public sealed class CloudApiCredential: BaseObject
    {
        /// <summary>
        /// Null or empty input skips JsonConvert and yields a new instance with an empty Login, an
        /// empty Password and an empty id list.
        /// </summary>
        public static CloudApiCredential Deserialize(string dataInJson)
        {
            if (!String.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<CloudApiCredential>(dataInJson);
            return new CloudApiCredential();
        }

        public static string Serialize(CloudApiCredential data)
        {
            return JsonConvert.SerializeObject(data);
        }

        [DataMember]
        public String Login
        {
            get
            {
                return _Login;
            }

            set
            {
                // Assigning the same value raises no notification, so listeners see only real
                // changes.
                if (_Login != value)
                {
                    _Login = value;
                    NotifyPropertyChanged("Login");
                }
            }
        }

        private String _Login = string.Empty;


        [DataMember]
        public String Password
        {
            get
            {
                return _Password;
            }

            set
            {
                if (_Password != value)
                {
                    _Password = value;
                    NotifyPropertyChanged("Password");
                }
            }
        }

        private String _Password = string.Empty;

        public override string ToString()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Credentials become null rather than empty, unlike a fresh instance; SelectedPosIds is
        /// left untouched.
        /// </summary>
        public void Reset()
        {
            Login = null;
            Password = null;
        }

        [DataMember]
        public List<string> SelectedPosIds
        {
            get
            {
                return _SelectedPosIds;
            }
            set
            {
                // Compares list references, not contents, so assigning an equal copy still
                // notifies, while editing items in place does not.
                if (_SelectedPosIds != value)
                {
                    _SelectedPosIds = value;
                    NotifyPropertyChanged("SelectedPosIds");
                }
            }
        }

        private List<string> _SelectedPosIds = new List<string>();

    }
}
