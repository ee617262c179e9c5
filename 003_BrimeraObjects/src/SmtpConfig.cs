/*
 * Mail sending settings serialized to JSON. A flag chooses a custom server, with its host, port,
 * sender address, password and SSL switch; another flag and host cover the Brimera service.
 * SmtpConfigurationStateManager stores this object in TechConfig and bases its Info on
 * IsCustomSmtp and CustomSmtpEmail. Each setter stores and notifies only on change.
 */
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class SmtpConfig: BaseObject
    {
        public static SmtpConfig Deserialize(string configInJson)
        {
            // Empty input gives a default instance: flags false, strings null and port 0.
            if (!string.IsNullOrEmpty(configInJson))
                return JsonConvert.DeserializeObject<SmtpConfig>(configInJson);
            else
                return new SmtpConfig();
        }

        /// <summary>
        /// Because of DataContract, the JSON carries the DataMember properties declared here, under
        /// their property names.
        /// </summary>
        public static string Serialize(SmtpConfig config)
        {
            return JsonConvert.SerializeObject(config);
        }

        /// <summary>
        /// Nothing is set here, so a new config has IsCustomSmtp false and CustomSmtpPort 0 until
        /// it is edited or loaded.
        /// </summary>
        public SmtpConfig()
        {
            
        }

        private bool _IsCustomSmtp;
        [DataMember]
        public bool IsCustomSmtp
        {
            get { return _IsCustomSmtp; }
            set
            {
                if (_IsCustomSmtp != value)
                {
                    _IsCustomSmtp = value;
                    NotifyPropertyChanged("IsCustomSmtp");
                }
            }
        }

        private string _CustomSmtpHost;
        [DataMember]
        public string CustomSmtpHost
        {
            get { return _CustomSmtpHost; }
            set
            {
                if (_CustomSmtpHost != value)
                {
                    _CustomSmtpHost = value;
                    NotifyPropertyChanged("CustomSmtpHost");
                }
            }
        }

        /// <summary>
        /// Any int is accepted and stored; a fresh instance holds 0.
        /// </summary>
        private int _CustomSmtpPort;
        [DataMember]
        public int CustomSmtpPort
        {
            get { return _CustomSmtpPort; }
            set
            {
                if (_CustomSmtpPort != value)
                {
                    _CustomSmtpPort = value;
                    NotifyPropertyChanged("CustomSmtpPort");
                }
            }
        }

        /// <summary>
        /// SmtpConfigurationStateManager.Info shows this value when IsCustomSmtp is true.
        /// </summary>
        private string _CustomSmtpEmail;
        [DataMember]
        public string CustomSmtpEmail
        {
            get { return _CustomSmtpEmail; }
            set
            {
                if (_CustomSmtpEmail != value)
                {
                    _CustomSmtpEmail = value;
                    NotifyPropertyChanged("CustomSmtpEmail");
                }
            }
        }

        /// <summary>
        /// This is a DataMember, so it is part of the JSON written to TechConfig.
        /// </summary>
        private string _CustomSmtpPassword;
        [DataMember]
        public string CustomSmtpPassword
        {
            get { return _CustomSmtpPassword; }
            set
            {
                if (_CustomSmtpPassword != value)
                {
                    _CustomSmtpPassword = value;
                    NotifyPropertyChanged("CustomSmtpPassword");
                }
            }
        }

        /// <summary>
        /// Independent of IsCustomSmtp in this class; each value is stored whatever the other
        /// holds.
        /// </summary>
        private bool _IsCustomEnableSsl;
        [DataMember]
        public bool IsCustomEnableSsl
        {
            get { return _IsCustomEnableSsl; }
            set
            {
                if (_IsCustomEnableSsl != value)
                {
                    _IsCustomEnableSsl = value;
                    NotifyPropertyChanged("IsCustomEnableSsl");
                }
            }
        }

        /// <summary>
        /// UseBrimeraService and IsCustomSmtp are separate flags, and nothing here stops both from
        /// being true at once.
        /// </summary>
        private bool _UseBrimeraService;
        [DataMember]
        public bool UseBrimeraService
        {
            get { return _UseBrimeraService; }
            set
            {
                if (_UseBrimeraService != value)
                {
                    _UseBrimeraService = value;
                    NotifyPropertyChanged("UseBrimeraService");
                }
            }
        }

        /// <summary>
        /// Host for that service; null until it is set or loaded.
        /// </summary>
        private string _BrimeraServiceHost;
        [DataMember]
        public string BrimeraServiceHost
        {
            get { return _BrimeraServiceHost; }
            set
            {
                if (_BrimeraServiceHost != value)
                {
                    _BrimeraServiceHost = value;
                    NotifyPropertyChanged("BrimeraServiceHost");
                }
            }
        }

        /// <summary>
        /// Returns the JSON text, which the manager stores as given.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
