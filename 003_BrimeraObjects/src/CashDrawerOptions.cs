/*
 * Holds the cash drawer settings that are kept as JSON text and converts them both ways with
 * Json.NET. Deserialize starts from the constructor's defaults and lets the JSON overwrite only
 * the members it carries. Serialize and ToString write the four data members back out. Each setter
 * raises a change notice through the base class only when the value really differs.
 */
namespace Brimera.Objects
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;

    [DataContract]
    public class CashDrawerOptions : BaseObject
    {
        public static CashDrawerOptions Deserialize(string optionsInJson)
        {
            // A null or empty input yields a fresh instance carrying the constructor defaults
            // rather than null.
            if (!string.IsNullOrEmpty(optionsInJson))
            {
                // Json.NET builds the object with the default constructor first, so keys absent
                // from the JSON keep the defaults set there; because DataContract is present, only
                // DataMember members are read.
                return JsonConvert.DeserializeObject<CashDrawerOptions>(optionsInJson);
            }
            return new CashDrawerOptions();
        }

        public static string Serialize(CashDrawerOptions options)
        {
            return JsonConvert.SerializeObject(options);
        }

        public CashDrawerOptions()
        {
            // Default command list, kept as comma-separated numbers in a single string.
            CommandsInBytes = "27,112,0,50,250";
            CheckClosing = false;
        }

        public override string ToString()
        {
            // Returns the JSON form, so logging or displaying an instance shows the same text
            // Serialize would store.
            return Serialize(this);
        }

        private string _CommandsInBytes;
        [DataMember]
        public string CommandsInBytes {
            get { return _CommandsInBytes; }
            set {
                // The equality guard means assigning the current value again raises no
                // PropertyChanged.
                if (_CommandsInBytes != value)
                {
                    _CommandsInBytes = value;
                    this.NotifyPropertyChanged("CommandsInBytes");
                }
            }
        }

        private bool _CheckClosing;
        /// <summary>
        /// Indique si la clôture du tiroir caisse est obligatoire à la fermeture de la session depuis l'extension
        /// </summary>
        [DataMember]
        public bool CheckClosing
        {
            get { return _CheckClosing; }
            set
            {
                if (_CheckClosing != value)
                {
                    _CheckClosing = value;
                    this.NotifyPropertyChanged("CheckClosing");
                }
            }
        }

        // Personalisation de l'exe du tiroir caisse
        private bool _IsCustomExe;
        [DataMember]
        public bool IsCustomExe
        {
            get { return _IsCustomExe; }
            set
            {
                if (_IsCustomExe != value)
                {
                    _IsCustomExe = value;
                    this.NotifyPropertyChanged("IsCustomExe");
                }
            }
        }

        private string _CustomExePath;
        [DataMember]
        public string CustomExePath
        {
            get { return _CustomExePath; }
            set
            {
                if (_CustomExePath != value)
                {
                    _CustomExePath = value;
                    this.NotifyPropertyChanged("CustomExePath");
                }
            }
        }
    }
}
