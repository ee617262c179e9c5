/*
 * Holds barcode label settings: header, middle and footer text plus a barcode height. Each setting
 * raises a change notification when set to a different value. The class turns itself into JSON
 * through ToString and back through Deserialize. Properties absent from the JSON keep the
 * constructor defaults, because Json.NET builds the object with the parameterless constructor
 * before filling in members.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductBarCodeOptions : BaseObject
    {
        string _HeaderText;
        string _MiddleText;
        string _FooterText;
        int _BarCodeHeight;

        public static ProductBarCodeOptions Deserialize(string dataInJson)
        {
            // Null or empty input yields a default instance instead of throwing. Malformed JSON
            // still throws from Json.NET.
            if (!string.IsNullOrEmpty(dataInJson)) return JsonConvert.DeserializeObject<ProductBarCodeOptions>(dataInJson); else return new ProductBarCodeOptions();
        }

        public static string Serialize(ProductBarCodeOptions data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// MiddleText has no default and stays null. The footer defaults to a single line break.
        /// </summary>
        public ProductBarCodeOptions()
        {
            _HeaderText = String.Empty;
            _BarCodeHeight = 2;
            _FooterText = Environment.NewLine;
        }

        [DataMember]
        public string HeaderText
        {
            get
            {
                return _HeaderText;
            }
            set
            {
                // Strings are compared by value, so setting equal text raises no notification.
                if (_HeaderText != value)
                {
                    _HeaderText = value;
                    NotifyPropertyChanged("HeaderText");
                }
            }
        }

        [DataMember]
        public string MiddleText
        {
            get
            {
                return _MiddleText;
            }
            set
            {
                if (_MiddleText != value)
                {
                    _MiddleText = value;
                    NotifyPropertyChanged("MiddleText");
                }
            }
        }

        [DataMember]
        public string FooterText
        {
            get
            {
                return _FooterText;
            }
            set
            {
                if (_FooterText != value)
                {
                    _FooterText = value;
                    NotifyPropertyChanged("FooterText");
                }
            }
        }

        [DataMember]
        public int BarCodeHeight
        {
            get
            {
                return _BarCodeHeight;
            }
            set
            {
                if (_BarCodeHeight != value)
                {
                    // There is no range check, so zero or negative heights are stored as given.
                    _BarCodeHeight = value;
                    NotifyPropertyChanged("BarCodeHeight");
                }
            }
        }

        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
