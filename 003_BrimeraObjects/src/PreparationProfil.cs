/*
 * Models a named preparation profile that holds thirteen PProfiItem entries (one receipt, four
 * kitchen, four bar and four prepa) and resolves an IP for a print location from them. The
 * constructor gives every entry a distinct Location bit. Deserialize and Serialize convert the
 * whole profile to and from JSON through Json.NET, and ToString returns that same JSON. GetIpFor
 * maps an EPrintLocation to an entry through GetProfilItem and falls back to a caller-supplied
 * default when that entry has no Ip. Every settable property calls NotifyPropertyChanged only when
 * its stored value changes.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Brimera.Objects
{
    /// <summary>
    /// Represents a preparation profil.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class PreparationProfil : BaseObject
    {
        private string _Id;
        private string _Name;
        /// <summary>
        /// The constructor fills every entry field, so a fresh profile has no null entries. The
        /// setters, and a JSON null for an entry, can still store null.
        /// </summary>
        private PProfiItem _Receipt1;
        private PProfiItem _Kitchen1;
        private PProfiItem _Kitchen2;
        private PProfiItem _Kitchen3;
        private PProfiItem _Kitchen4;
        private PProfiItem _Bar1;
        private PProfiItem _Bar2;
        private PProfiItem _Bar3;
        private PProfiItem _Bar4;
        private PProfiItem _Prepa1;
        private PProfiItem _Prepa2;
        private PProfiItem _Prepa3;
        private PProfiItem _Prepa4;

        #region Json methods

        /// <summary>
        /// Deserializes from JSON
        /// </summary>
        /// <param name="dataInJson"></param>
        /// <returns></returns>
        public static PreparationProfil Deserialize(string dataInJson)
        {
            // A null or empty string yields a new profile with the constructor's default entries
            // and never reaches Json.NET. Otherwise, properties present in the JSON overwrite the
            // constructor values and missing ones keep them.
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PreparationProfil>(dataInJson);
            else
                return new PreparationProfil();
        }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PreparationProfil()
        {
            // Each entry gets a distinct power of two as its Location: Receipt1 1, Kitchen1–4 2 to
            // 16, Bar1–4 32 to 256, Prepa1–4 512 to 4096. Because each value occupies its own bit,
            // OR-ing entries stays separable, e.g. Kitchen1 | Bar1 = 2 | 32 = 34.
            _Kitchen1 = new PProfiItem() { Location = 2 };
            _Kitchen2 = new PProfiItem() { Location = 4 };
            _Kitchen3 = new PProfiItem() { Location = 8 };
            _Kitchen4 = new PProfiItem() { Location = 16 };

            _Bar1 = new PProfiItem() { Location = 32 };
            _Bar2 = new PProfiItem() { Location = 64 };
            _Bar3 = new PProfiItem() { Location = 128 };
            _Bar4 = new PProfiItem() { Location = 256 };

            _Prepa1 = new PProfiItem() { Location = 512 };
            _Prepa2 = new PProfiItem() { Location = 1024 };
            _Prepa3 = new PProfiItem() { Location = 2048 };
            _Prepa4 = new PProfiItem() { Location = 4096 };

            // Receipt1 takes the lowest bit. Its Ip stays null, like every other entry, until it
            // is set.
            _Receipt1 = new PProfiItem() { Location = 1 };
        }

        /// <summary>
        /// Serializes
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static string Serialize(PreparationProfil options)
        {
            // Because the class carries DataContract, Json.NET writes only the DataMember
            // properties: Id, Name and the thirteen entries, each as a nested object with Location
            // and Ip. DisplayName and FullDisplayName are left out.
            return JsonConvert.SerializeObject(options);
        }

        /// <summary>
        /// Gets a string representing the instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // ToString returns the full JSON, so formatting a profile as text yields its
            // serialized form, not a display name.
            return Serialize(this);
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public String Id
        {
            get {
                return _Id; 
            }
            set {
                // Setting the same Id string again raises no notification.
                if (_Id != value)
                {
                    _Id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                    // DisplayName and FullDisplayName are computed from Name, so listeners of
                    // those names are told about the change as well.
                    NotifyPropertyChanged("DisplayName");
                    NotifyPropertyChanged("FullDisplayName");
                }
            }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // A null or empty Name falls back to the Id. Id "P1" with Name "" gives "P1"; with
                // Name "Hot" it gives "Hot".
                if (string.IsNullOrEmpty(Name))
                {
                    return Id;
                }
                else
                {
                    return Name;
                }
            }
        }

        /// <summary>
        /// Gets the full display name
        /// </summary>
        public string FullDisplayName
        {
            get
            {
                // Same fallback as DisplayName, but with a Name both parts appear. Id "P1" and
                // Name "Hot" give "P1 (Hot)"; with no Name the result is just "P1".
                if (string.IsNullOrEmpty(Name))
                {
                    return Id;
                }
                else
                {
                    return Id + " (" + Name + ")";
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Receipt1
        {
            get { return _Receipt1; }
            set
            {
                // Entry setters compare references, not contents. Assigning a different PProfiItem
                // with equal Location and Ip still notifies. A change made inside the current
                // entry notifies only on that entry, not on this profile.
                if (!ReferenceEquals(_Receipt1, value))
                {
                    _Receipt1 = value;
                    NotifyPropertyChanged("Receipt1");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Kitchen1
        {
            get { return _Kitchen1; }
            set
            {
                if (!ReferenceEquals(_Kitchen1, value))
                {
                    _Kitchen1 = value;
                    NotifyPropertyChanged("Kitchen1");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Kitchen2
        {
            get { return _Kitchen2; }
            set
            {
                if (!ReferenceEquals(_Kitchen2, value))
                {
                    _Kitchen2 = value;
                    NotifyPropertyChanged("Kitchen2");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Kitchen3
        {
            get { return _Kitchen3; }
            set
            {
                if (!ReferenceEquals(_Kitchen3, value))
                {
                    _Kitchen3 = value;
                    NotifyPropertyChanged("Kitchen3");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Kitchen4
        {
            get { return _Kitchen4; }
            set
            {
                if (!ReferenceEquals(_Kitchen4, value))
                {
                    _Kitchen4 = value;
                    NotifyPropertyChanged("Kitchen4");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Bar1
        {
            get { return _Bar1; }
            set
            {
                if (!ReferenceEquals(_Bar1, value))
                {
                    _Bar1 = value;
                    NotifyPropertyChanged("Bar1");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Bar2
        {
            get { return _Bar2; }
            set
            {
                if (!ReferenceEquals(_Bar2, value))
                {
                    _Bar2 = value;
                    NotifyPropertyChanged("Bar2");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Bar3
        {
            get { return _Bar3; }
            set
            {
                if (!ReferenceEquals(_Bar3, value))
                {
                    _Bar3 = value;
                    NotifyPropertyChanged("Bar3");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Bar4
        {
            get { return _Bar4; }
            set
            {
                if (!ReferenceEquals(_Bar4, value))
                {
                    _Bar4 = value;
                    NotifyPropertyChanged("Bar4");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Prepa1
        {
            get { return _Prepa1; }
            set
            {
                if (!ReferenceEquals(_Prepa1, value))
                {
                    _Prepa1 = value;
                    NotifyPropertyChanged("Prepa1");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Prepa2
        {
            get { return _Prepa2; }
            set
            {
                if (!ReferenceEquals(_Prepa2, value))
                {
                    _Prepa2 = value;
                    NotifyPropertyChanged("Prepa2");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Prepa3
        {
            get { return _Prepa3; }
            set
            {
                if (!ReferenceEquals(_Prepa3, value))
                {
                    _Prepa3 = value;
                    NotifyPropertyChanged("Prepa3");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public PProfiItem Prepa4
        {
            get { return _Prepa4; }
            set
            {
                if (!ReferenceEquals(_Prepa4, value))
                {
                    _Prepa4 = value;
                    NotifyPropertyChanged("Prepa4");
                }
            }
        }

        /// <summary>
        /// Maps a print location to the entry whose Ip serves it. PosPrinter gets a new PProfiItem
        /// on each call; its Ip is null, so GetIpFor returns the default for it. Any location not
        /// listed falls through to Kitchen1.
        /// </summary>
        private PProfiItem GetProfilItem(EPrintLocation printLocation)
        {
            if (printLocation == EPrintLocation.BarPrinter1)
                return Bar1;
            else if (printLocation == EPrintLocation.BarPrinter2)
                return Bar2;
            else if (printLocation == EPrintLocation.BarPrinter3)
                return Bar3;
            else if (printLocation == EPrintLocation.BarPrinter4)
                return Bar4;

            else if (printLocation == EPrintLocation.PrepaPrinter1)
                return Prepa1;
            else if (printLocation == EPrintLocation.PrepaPrinter2)
                return Prepa2;
            else if (printLocation == EPrintLocation.PrepaPrinter3)
                return Prepa3;
            else if (printLocation == EPrintLocation.PrepaPrinter4)
                return Prepa4;
            else if (printLocation == EPrintLocation.KitchenPrinter4)
                return Kitchen4;
            else if (printLocation == EPrintLocation.KitchenPrinter3)
                return Kitchen3;
            else if (printLocation == EPrintLocation.KitchenPrinter2)
                return Kitchen2;
            else if (printLocation == EPrintLocation.KitchenPrinter1)
                return Kitchen1;
            else if (printLocation == EPrintLocation.PosPrinter)
                return new PProfiItem();
            else
                return Kitchen1;

        }

        /// <summary>
        /// Returns the entry's Ip when it is non-empty, otherwise defaultIp. For example, with
        /// Bar2.Ip "" and defaultIp "d", asking for BarPrinter2 returns "d".
        /// </summary>
        public string GetIpFor(EPrintLocation printLocation, string defaultIp)
        {
            PProfiItem pi = GetProfilItem(printLocation);
            // An empty Ip counts as unset, the same as null.
            if (string.IsNullOrEmpty(pi.Ip))
                return defaultIp;
            else
                return pi.Ip;
        }
    }
}
