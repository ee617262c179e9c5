/*
 * Holds URL, credential, identifier and category settings in a JSON-serializable object whose
 * constructor supplies defaults, plus a manager that loads and stores it through a
 * SystemConfigurationState. Config parses OpeConfig once and caches the result. Callers edit that
 * instance, then Synchronize writes its JSON to OpeConfig and clears TechConfig, while
 * CancelChanges forgets the cache. GetBeverageCategories splits the comma-separated
 * BeverageCategories text into a list.
 */
namespace Brimera.Objects
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// Only DataMember properties reach the JSON, so GetBeverageCategories and the private fields
    /// do not.
    /// </summary>
    [DataContract]
    public class NetRestoConfig : BaseObject
    {
        // Fields...
        private bool _IsActive;
        private string _BeverageCategories;
        private string _Url;
        private string _UserName;
        private string _Password;
        private string _Token;
        private string _DomainId;
        private string _SiteId;

        // Constructors...
        public NetRestoConfig()
        {
            // Json.NET creates the object through this constructor before applying stored values.
            // These defaults therefore remain for any key missing from the JSON, while a key
            // present with null replaces them.
            _Url = "https://premium.netresto.com/api/1.0/accounting/sales";
            _Token = @"";
            _BeverageCategories = "LIQUIDE,BOISSON,CAVE";
        }

        // Methods...
        public static NetRestoConfig Deserialize(string dataInJson)
        {
            // Empty text gives a default instance. The literal text null makes Json.NET return
            // null, which the manager's Config getter replaces.
            if (!String.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<NetRestoConfig>(dataInJson);
            return new NetRestoConfig();
        }
        public static string Serialize(NetRestoConfig data)
        {
            return JsonConvert.SerializeObject(data);
        }

        // Properties...
        [DataMember]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                // The change notification fires only when the value actually differs.
                if (_IsActive != value)
                {
                    _IsActive = value;
                    NotifyPropertyChanged("IsActive");
                }
             }
        }

        [DataMember]
        public string BeverageCategories
        {
            get
            {
                return _BeverageCategories;
            }
            set
            {
                if (_BeverageCategories != value)
                {
                    _BeverageCategories = value;
                    NotifyPropertyChanged("BeverageCategories");
                }
             }
        }

        /// <summary>
        /// Builds a new list on every call, so editing it leaves BeverageCategories unchanged.
        /// Empty entries are dropped but entries are not trimmed: "A,,B" gives A and B, while "A,
        /// B" gives A and " B". Duplicates are kept, and null or empty text gives an empty list,
        /// never null.
        /// </summary>
        public List<string> GetBeverageCategories()
        {
            List<string> list = new List<string>();
            if (!String.IsNullOrEmpty(BeverageCategories))
            {
                list.AddRange(BeverageCategories.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
            return list;
        }

        [DataMember]
        public string Url
        {
            get
            {
                return _Url;
            }
            set
            {
                if (_Url != value)
                {
                    _Url = value;
                    NotifyPropertyChanged("Url");
                }
             }
        }

        [DataMember]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                if (_UserName != value)
                {
                    _UserName = value;
                    NotifyPropertyChanged("UserName");
                }
             }
        }

        [DataMember]
        public string Password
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

        [DataMember]
        public string Token
        {
            get
            {
                return _Token;
            }
            set
            {
                if (_Token != value)
                {
                    _Token = value;
                    NotifyPropertyChanged("Token");
                }
             }
        }

        // Methods...
        public override string ToString()
        {
            // Synchronize stores exactly this JSON text in OpeConfig.
            return Serialize(this);
        }

        [DataMember]
        public string DomainId
        {
            get
            {
                return _DomainId;
            }
            set
            {
                if (_DomainId != value)
                {
                    _DomainId = value;
                    NotifyPropertyChanged("DomainId");
                }
             }
        }

        [DataMember]
        public string SiteId
        {
            get
            {
                return _SiteId;
            }
            set
            {
                if (_SiteId != value)
                {
                    _SiteId = value;
                    NotifyPropertyChanged("SiteId");
                }
             }
        }

}

    public class NetRestoSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        // Fields...
        private NetRestoConfig _Config;

        // Constructors...
        public NetRestoSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        // Methods...
        public override void Synchronize()
        {
            // Reading Config first loads it from OpeConfig if no instance is cached, so the
            // constructor defaults fill any keys the stored text lacked.
            SystemConfigurationState.TechConfig = null;
            SystemConfigurationState.OpeConfig = Config.ToString();
        }
        public void CancelChanges()
        {
            // Drops the cached instance with any unsynchronized edits, and the next Config read
            // parses OpeConfig again.
            _Config = null;
        }

        // Properties...
        public NetRestoConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    // A malformed OpeConfig makes Deserialize throw here. _Config then stays null,
                    // so every later read tries the parse again.
                    var config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? NetRestoConfig.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    // Deserialize returns null for the JSON literal null, and this fallback keeps
                    // Config from ever returning null.
                    if (config == null)
                        config = new NetRestoConfig();
                    _Config = config;
                }

                return _Config;
            }
        }

        public override string Info
        {
            get
            {
                // The manager supplies no info text.
                return null;
            }
        }

}

}
