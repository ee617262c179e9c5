/*
 * Holds settings chosen by an integer API version, together with an active switch, an address,
 * credentials and a PosId, converted to and from JSON through ObjectHelper. ApiToUse is the stored
 * value, and ApiToUseEnum, UseApiV1 and UseApiV2 are views computed from it. Its setter notifies
 * all of them so bound views stay in step.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CarreFidConfig : BaseObject
    {
        [DataMember]
        public bool IsActive
        {
            get { return _IsActive; }
            set
            {
                if (_IsActive != value)
                {
                    _IsActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }
        private bool _IsActive;

        [DataMember]
        public string AT
        {
            get { return _AT; }
            set
            {
                if (_AT != value)
                {
                    _AT = value;
                    NotifyPropertyChanged("AT");
                }
            }
        }
        private string _AT;

        [DataMember]
        public string Uri
        {
            get { return _Uri; }
            set
            {
                if (_Uri != value)
                {
                    _Uri = value;
                    NotifyPropertyChanged("Uri");
                }
            }
        }
        private string _Uri;

        [DataMember]
        public string Usr
        {
            get { return _Usr; }
            set
            {
                if (_Usr != value)
                {
                    _Usr = value;
                    NotifyPropertyChanged("Usr");
                }
            }
        }
        private string _Usr;

        [DataMember]
        public string Pwd
        {
            get { return _Pwd; }
            set
            {
                if (_Pwd != value)
                {
                    _Pwd = value;
                    NotifyPropertyChanged("Pwd");
                }
            }
        }
        private string _Pwd;

        /// <summary>
        /// Only this integer carries [DataMember]; ApiToUseEnum does not.
        /// </summary>
        [DataMember]
        public int ApiToUse
        {
            get { return _ApiToUse; }
            set
            {
                if (_ApiToUse != value)
                {
                    _ApiToUse = value;
                    NotifyPropertyChanged("ApiToUse");
                    NotifyPropertyChanged("UseApiV1");
                    NotifyPropertyChanged("UseApiV2");
                    NotifyPropertyChanged("ApiToUseEnum");
                }
            }
        }
        /// <summary>
        /// Casts between the stored integer and EApiVersion in both directions. Setting it goes
        /// through ApiToUse, so the change notifications fire from there.
        /// </summary>
        public EApiVersion ApiToUseEnum 
        {
            get { return (EApiVersion)this.ApiToUse; }
            set { this.ApiToUse = (int)value; }
        }
        private int _ApiToUse;

        [DataMember]
        public string PosId
        {
            get { return _PosId; }
            set
            {
                if (_PosId != value)
                {
                    _PosId = value;
                    NotifyPropertyChanged("PosId");
                }
            }
        }
        private string _PosId;

        /// <summary>
        /// Assigns the field directly, so the default of 1 raises no notification, and UseApiV1 is
        /// true on a new instance.
        /// </summary>
        public CarreFidConfig() : base()
        {
            _ApiToUse = 1;
        }

        /// <summary>
        /// Each flag matches one exact value, so for 0 or any value other than 1 and 2 both are
        /// false.
        /// </summary>
        public bool UseApiV1 { get { return this.ApiToUse == 1; } }
        public bool UseApiV2 { get { return this.ApiToUse == 2; } }

        /// <summary>
        /// Null or empty text returns a new instance with ApiToUse 1 instead of being passed to
        /// ObjectHelper.
        /// </summary>
        public static CarreFidConfig Deserialize(string dataInJson)
        {
            if (!String.IsNullOrEmpty(dataInJson))
                return ObjectHelper.DeserializeObject<CarreFidConfig>(dataInJson);
            else return new CarreFidConfig();
        }
        public static string Serialize(CarreFidConfig data)
        {
            return ObjectHelper.SerializeObject(data);
        }

        /// <summary>
        /// ToString returns the serialized form that CarreFidSystemConfigurationStateManager writes
        /// to OpeConfig.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
