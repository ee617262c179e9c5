/*
 * Holds the label printer's connection details (port, IP text and name) as a bindable object
 * stored as JSON in the state's TechConfig. Deserialize returns a default instance for null or
 * empty input, and ToString gives the JSON that the label printer state manager writes back.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class LabelPrinterConnection : BaseObject
    {
        public static LabelPrinterConnection Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<LabelPrinterConnection>(dataInJson);
            else
                return new LabelPrinterConnection();
        }

        public static string Serialize(LabelPrinterConnection data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public LabelPrinterConnection()
        {
            // The default port 9100 applies to new instances and to JSON without a Port key; Ip
            // and Name start null.
            _Port = 9100;
        }

        private int _Port;

        [DataMember]
        public int Port
        {
            get { return _Port; }
            set
            {
                if (_Port != value)
                {
                    _Port = value;
                    NotifyPropertyChanged("Port");
                }
            }
        }

        /// <summary>
        /// Kept as plain text with no format check, so any string, including an empty one, is
        /// stored and serialized as is.
        /// </summary>
        private string _Ip;

        [DataMember]
        public string Ip
        {
            get { return _Ip; }
            set
            {
                if (_Ip != value)
                {
                    _Ip = value;
                    NotifyPropertyChanged("Ip");
                }
            }
        }

        private string _Name;

        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
