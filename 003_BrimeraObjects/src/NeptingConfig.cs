/*
 * Wraps three string settings in a JSON-serializable object and pairs it with a manager that loads
 * and saves it through a SystemConfigurationState. The manager parses OpeConfig into a cached
 * NeptingConfig on the first read of Config. Edits go to that instance, Synchronize writes its
 * JSON back to OpeConfig and clears TechConfig, and CancelChanges drops the cache so the next read
 * parses the stored text again.
 */
namespace Brimera.Objects
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// DataContract makes Json.NET serialize only the DataMember properties, so the private fields
    /// stay out of the JSON.
    /// </summary>
    [DataContract]
    public class NeptingConfig : BaseObject
    {
        // Fields...
        private string _StoreId;
        private string _MerchantCode;
        private string _WebServiceUrl;

        // Constructors...
        public NeptingConfig()
        {
        }

        // Methods...
        public static NeptingConfig Deserialize(string dataInJson)
        {
            // Null or empty text gives a default instance without parsing. Malformed JSON throws,
            // and the literal text null returns null.
            if (!String.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<NeptingConfig>(dataInJson);
            return new NeptingConfig();
        }
        public static string Serialize(NeptingConfig data)
        {
            return JsonConvert.SerializeObject(data);
        }

        // Properties...
        [DataMember]
        public string MerchantCode
        {
            get
            {
                return _MerchantCode;
            }
            set
            {
                // String != compares by value, so assigning an equal string raises no
                // notification.
                if (_MerchantCode != value)
                {
                    _MerchantCode = value;
                    NotifyPropertyChanged("MerchantCode");
                }
             }
        }

        [DataMember]
        public string WebServiceUrl
        {
            get
            {
                return _WebServiceUrl;
            }
            set
            {
                if (_WebServiceUrl != value)
                {
                    _WebServiceUrl = value;
                    NotifyPropertyChanged("WebServiceUrl");
                }
             }
        }

        // Methods...
        public override string ToString()
        {
            return Serialize(this);
        }

        [DataMember]
        public string StoreId
        {
            get
            {
                return _StoreId;
            }
            set
            {
                if (_StoreId != value)
                {
                    _StoreId = value;
                    NotifyPropertyChanged("StoreId");
                }
            }
        }

    }

    public class NeptingSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        // Fields...
        private NeptingConfig _Config;

        // Constructors...
        public NeptingSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        // Methods...
        public override void Synchronize()
        {
            // Reading Config here loads it from OpeConfig when nothing is cached, so a call
            // without edits simply rewrites the stored settings.
            SystemConfigurationState.TechConfig = null;
            SystemConfigurationState.OpeConfig = Config.ToString();
        }
        public void CancelChanges()
        {
            // Unsynchronized edits on the cached instance are lost, and the next Config read
            // parses OpeConfig again.
            _Config = null;
        }

        // Properties...
        public NeptingConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    var config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? NeptingConfig.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    // Catches a null from Deserialize, such as OpeConfig holding the JSON literal
                    // null, so Config never returns null.
                    if (config == null)
                        config = new NeptingConfig();
                    _Config = config;
                }

                return _Config;
            }
        }

        public override string Info
        {
            get
            {
                return null;
            }
        }

}

}
