/*
 * Describes a storage location as a data contract whose LocalPath is the only [DataMember]
 * declared here. It serializes to and from JSON with Json.NET, and ToString returns that JSON.
 */
using System;
using Brimera.Objects;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Net.NetworkInformation;


namespace Brimera.Objects
{
    [DataContract]
    public class StoragePeripheric : BaseObject
    {
        #region Methods

        public static StoragePeripheric Deserialize(String periphericInJson)
        {
            if (!String.IsNullOrEmpty(periphericInJson))
            {
                return JsonConvert.DeserializeObject<StoragePeripheric>(periphericInJson);
            }
            else
                return new StoragePeripheric();
        }

        public static String Serialize(StoragePeripheric peripheric)
        {
            return JsonConvert.SerializeObject(peripheric);
        }


        public StoragePeripheric()
        {
            // The default path is assigned to the field directly, so construction raises no change
            // notification. Json.NET calls this constructor first, so JSON without LocalPath keeps
            // this default.
            _LocalPath = "C:\\";
        }

        #endregion

        #region Objects

        string _LocalPath;
        [DataMember]
        public String LocalPath
        {
            get
            {
                return _LocalPath;
            }
            set
            {
                // A JSON null for LocalPath still differs from the default, so it replaces it and
                // leaves LocalPath null.
                if (_LocalPath != value)
                {
                    _LocalPath = value;
                    NotifyPropertyChanged("LocalPath");
                }
            }
        }


        #endregion

        #region Methods

        public override String ToString()
        {
            return Serialize(this);
        }

        #endregion

    }
}
