/*
 * Groups six numbered post-action entries into one JSON-serializable object, each entry holding an
 * active flag, a deferrable flag, a URL, credentials and an authentication type. Three managers
 * with identical logic each keep such a group in the OpeConfig of their own
 * SystemConfigurationState. The constructor pre-creates the six entries with Ids 1 to 6,
 * HasActiveAction tells whether any entry is switched on, and Items exposes them as a list. Each
 * manager parses OpeConfig once into a cached PostActions, Synchronize writes it back as JSON and
 * clears TechConfig, and CancelChanges drops the cache so the stored text is read again.
 */
namespace Brimera.Objects
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// Only Post1 to Post6 are DataMember, so HasActiveAction, Items and the _Items cache are never
    /// written to the JSON.
    /// </summary>
    [DataContract]
    public class PostActions : BaseObject
    {
        // Fields...
        private PostAction _Post1;
        private PostAction _Post2;
        private PostAction _Post3;
        private PostAction _Post4;
        private PostAction _Post5;
        private PostAction _Post6;
        private List<PostAction> _Items;

        // Constructors...
        public PostActions()
        {
            // Json.NET runs this constructor before applying stored values, so JSON lacking a
            // PostN key still yields that entry with its Id. A fresh entry is inactive with null
            // strings.
            _Post1 = new PostAction { Id = "1" };
            _Post2 = new PostAction { Id = "2" };
            _Post3 = new PostAction { Id = "3" };
            _Post4 = new PostAction { Id = "4" };
            _Post5 = new PostAction { Id = "5" };
            _Post6 = new PostAction { Id = "6" };
        }

        // Methods...
        public static PostActions Deserialize(string dataInJson)
        {
            // Empty text gives the six default entries. The literal text null returns null, which
            // each manager replaces with a new instance.
            if (!String.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PostActions>(dataInJson);
            return new PostActions();
        }
        public static string Serialize(PostActions data)
        {
            return JsonConvert.SerializeObject(data);
        }

        // Properties...


        [DataMember]
        public PostAction Post1
        {
            get
            {
                return _Post1;
            }
            set
            {
                if (_Post1 != value)
                {
                    _Post1 = value;
                    NotifyPropertyChanged("Post1");
                }
             }
        }
        [DataMember]
        public PostAction Post2
        {
            get
            {
                return _Post2;
            }
            set
            {
                if (_Post2 != value)
                {
                    _Post2 = value;
                    NotifyPropertyChanged("Post2");
                }
             }
        }
        [DataMember]
        public PostAction Post3
        {
            get
            {
                return _Post3;
            }
            set
            {
                if (_Post3 != value)
                {
                    _Post3 = value;
                    NotifyPropertyChanged("Post3");
                }
             }
        }
        [DataMember]
        public PostAction Post4
        {
            get
            {
                return _Post4;
            }
            set
            {
                if (_Post4 != value)
                {
                    _Post4 = value;
                    NotifyPropertyChanged("Post4");
                }
             }
        }
        [DataMember]
        public PostAction Post5
        {
            get
            {
                return _Post5;
            }
            set
            {
                if (_Post5 != value)
                {
                    _Post5 = value;
                    NotifyPropertyChanged("Post5");
                }
             }
        }
        [DataMember]
        public PostAction Post6
        {
            get
            {
                return _Post6;
            }
            set
            {
                if (_Post6 != value)
                {
                    _Post6 = value;
                    NotifyPropertyChanged("Post6");
                }
             }
        }


        // Methods...
        public override string ToString()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Recomputed on every read from the current Post1 to Post6, stopping at the first active
        /// entry: with only Post4 active it checks Post1 through Post4 and returns true.
        /// </summary>
        public bool HasActiveAction => Post1.IsActive || Post2.IsActive || Post3.IsActive || Post4.IsActive || Post5.IsActive || Post6.IsActive;

        public List<PostAction> Items
        {
            get
            {
                // Built once, on first read, from the Post1 to Post6 objects present at that
                // moment, in that order. It holds the same references, so edits to those entries
                // show through. An entry later replaced through a PostN setter is not swapped into
                // the list.
                if (_Items == null)
                {
                    _Items = new List<PostAction>(new[] { Post1, Post2, Post3, Post4, Post5, Post6 });
                }

                return _Items;
            }
        }
    }

    /// <summary>
    /// Holds one entry's settings. With no constructor of its own, every field starts at its type
    /// default (false, null or default(EAuthenticationType)) until set or deserialized.
    /// </summary>
    [DataContract]
    public class PostAction : BaseObject
    {
        // Fields...
        private bool _IsActive;
        private bool _IsDeferrable;
        private string _Id;
        private string _Url;
        private string _UserName;
        private string _Password;
        private string _Token;
        private EAuthenticationType _AuthenticationType;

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
                // As in every setter here, NotifyPropertyChanged runs only when the new value
                // differs.
                if (_IsActive != value)
                {
                    _IsActive = value;
                    NotifyPropertyChanged("IsActive");
                }
             }
        }

        [DataMember]
        public bool IsDeferrable
        {
            get
            {
                return _IsDeferrable;
            }
            set
            {
                if (_IsDeferrable != value)
                {
                    _IsDeferrable = value;
                    NotifyPropertyChanged("IsDeferrable");
                }
             }
        }

        [DataMember]
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    _Id = value;
                    NotifyPropertyChanged("Id");
                }
             }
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

        [DataMember]
        public EAuthenticationType AuthenticationType
        {
            get
            {
                return _AuthenticationType;
            }
            set
            {
                if (_AuthenticationType != value)
                {
                    _AuthenticationType = value;
                    NotifyPropertyChanged("AuthenticationType");
                }
             }
        }

    }

    /// <summary>
    /// Keeps one PostActions group in the OpeConfig of the state it receives, and the order-status
    /// and receipt managers below repeat this logic for their own states.
    /// </summary>
    public class PostCartStatusDocumentSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        // Fields...
        private PostActions _PostActions;

        // Constructors...
        public PostCartStatusDocumentSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        // Methods...
        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            // Reading PostActions first parses OpeConfig if nothing is cached, so an unedited call
            // rewrites the stored text, with constructor-created entries for any PostN keys it
            // lacked.
            SystemConfigurationState.OpeConfig = PostActions.ToString();
        }
        public void CancelChanges()
        {
            // Discards edits not yet synchronized, so the next PostActions read parses OpeConfig
            // again.
            _PostActions = null;
        }

        // Properties...
        public PostActions PostActions
        {
            get
            {
                if (_PostActions == null)
                {
                    // Malformed JSON throws from Deserialize and leaves the cache null, so the
                    // parse is retried on each read.
                    var config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? Brimera.Objects.PostActions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    // Covers a null from Deserialize, so the PostActions property never returns
                    // null.
                    if (config == null)
                        config = new PostActions();
                    _PostActions = config;
                }

                return _PostActions;
            }
        }

        public override string Info
        {
            get
            {
                // No info text is provided.
                return null;
            }
        }

}

    /// <summary>
    /// Same load, cache, write-back and cancel steps as the cart-status manager, applied to its own
    /// state.
    /// </summary>
    public class PostOrderStatusDocumentSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        // Fields...
        private PostActions _PostActions;

        // Constructors...
        public PostOrderStatusDocumentSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        // Methods...
        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            // Clears TechConfig and stores the full JSON of the cached or freshly parsed group.
            SystemConfigurationState.OpeConfig = PostActions.ToString();
        }
        public void CancelChanges()
        {
            // Drops the cache, so unsynchronized edits are lost.
            _PostActions = null;
        }

        // Properties...
        public PostActions PostActions
        {
            get
            {
                if (_PostActions == null)
                {
                    var config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? Brimera.Objects.PostActions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    // A null from Deserialize falls back to six default entries.
                    if (config == null)
                        config = new PostActions();
                    _PostActions = config;
                }

                return _PostActions;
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

    /// <summary>
    /// Same steps again for the receipt state. Each manager has its own cache, so editing one
    /// manager's cached group does not touch the others' caches.
    /// </summary>
    public class PostReceiptDocumentSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        // Fields...
        private PostActions _PostActions;

        // Constructors...
        public PostReceiptDocumentSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        // Methods...
        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            // Overwrites OpeConfig with this manager's group and clears TechConfig.
            SystemConfigurationState.OpeConfig = PostActions.ToString();
        }
        public void CancelChanges()
        {
            // Forgets the cached group, so OpeConfig is reparsed on next access.
            _PostActions = null;
        }

        // Properties...
        public PostActions PostActions
        {
            get
            {
                if (_PostActions == null)
                {
                    var config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? Brimera.Objects.PostActions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    // Falls back to six default entries when Deserialize returns null.
                    if (config == null)
                        config = new PostActions();
                    _PostActions = config;
                }

                return _PostActions;
            }
        }

        public override string Info
        {
            get
            {
                // No info text.
                return null;
            }
        }

}

}
