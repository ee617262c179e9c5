/*
 * Holds label printer layout and timing settings as a bindable object that round-trips through
 * JSON. Defaults come from field initializers rather than the empty constructor. Newtonsoft.Json
 * overwrites only the members present in the JSON, so missing keys keep those defaults. The print
 * method is stored as an int with a typed ELabelPrintMethod view, and ToString yields the JSON
 * that the label printer state manager stores in OpeConfig.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class LabelPrinterConfig : BaseObject
    {

        public static LabelPrinterConfig Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<LabelPrinterConfig>(dataInJson);
            else
                return new LabelPrinterConfig();
        }

        public static string Serialize(LabelPrinterConfig data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public LabelPrinterConfig()
        {
        }

        /// <summary>
        /// Field initializers run before the constructor body, so both new LabelPrinterConfig() and
        /// Deserialize start from these values. For example, JSON holding only {"Width":60} gives
        /// Width 60 and BlockMaxLine 1.
        /// </summary>
        private int _BlockMaxLine = 1;

        [DataMember]
        public int BlockMaxLine
        {
            get { return _BlockMaxLine; }
            set
            {
                if (_BlockMaxLine != value)
                {
                    _BlockMaxLine = value;
                    NotifyPropertyChanged("BlockMaxLine");
                }
            }
        }

        private string _FontName = "A0";

        [DataMember]
        public string FontName
        {
            get { return _FontName; }
            set
            {
                if (_FontName != value)
                {
                    _FontName = value;
                    NotifyPropertyChanged("FontName");
                }
            }
        }

        /// <summary>
        /// Doubles are compared with exact !=, so any bit-level difference, such as 2.5 versus
        /// 2.5000001, counts as a change and notifies.
        /// </summary>
        private double _MarginLeft = 2.5;

        [DataMember]
        public double MarginLeft
        {
            get { return _MarginLeft; }
            set
            {
                if (_MarginLeft != value)
                {
                    _MarginLeft = value;
                    NotifyPropertyChanged("MarginLeft");
                }
            }
        }

        private double _MarginTop = 8;

        [DataMember]
        public double MarginTop
        {
            get { return _MarginTop; }
            set
            {
                if (_MarginTop != value)
                {
                    _MarginTop = value;
                    NotifyPropertyChanged("MarginTop");
                }
            }
        }

        private double _Width = 50;

        [DataMember]
        public double Width
        {
            get { return _Width; }
            set
            {
                if (_Width != value)
                {
                    _Width = value;
                    NotifyPropertyChanged("Width");
                }
            }
        }

        private double _LineHeight = 5;

        [DataMember]
        public double LineHeight
        {
            get { return _LineHeight; }
            set
            {
                if (_LineHeight != value)
                {
                    _LineHeight = value;
                    NotifyPropertyChanged("LineHeight");
                }
            }
        }

        private double _HeaderFontSize = 4;

        [DataMember]
        public double HeaderFontSize
        {
            get { return _HeaderFontSize; }
            set
            {
                if (_HeaderFontSize != value)
                {
                    _HeaderFontSize = value;
                    NotifyPropertyChanged("HeaderFontSize");
                }
            }
        }

        private double _NormalFontSize = 3;

        [DataMember]
        public double NormalFontSize
        {
            get { return _NormalFontSize; }
            set
            {
                if (_NormalFontSize != value)
                {
                    _NormalFontSize = value;
                    NotifyPropertyChanged("NormalFontSize");
                }
            }
        }

        /// <summary>
        /// Persisted as an int defaulting to ELabelPrintMethod.StringFormat. The setter also
        /// notifies PrintMethod, because that enum property reads this field and is not itself a
        /// [DataMember].
        /// </summary>
        private int _PrintMethodValue = (int)ELabelPrintMethod.StringFormat;

        [DataMember]
        public int PrintMethodValue
        {
            get { return _PrintMethodValue; }
            set
            {
                if (_PrintMethodValue != value)
                {
                    _PrintMethodValue = value;
                    NotifyPropertyChanged("PrintMethodValue");
                    NotifyPropertyChanged("PrintMethod");
                }
            }
        }

        /// <summary>
        /// Casts without a range check, so an int from JSON that matches no ELabelPrintMethod
        /// member still returns an enum value instead of failing.
        /// </summary>
        public ELabelPrintMethod PrintMethod
        {
            get { return (ELabelPrintMethod)PrintMethodValue; }
            set { PrintMethodValue = (int)value; }
        }

        /// <summary>
        /// No bound is enforced, so zero or negative values from JSON are stored as given.
        /// </summary>
        private int _SleepBetweenPrintInS = 3;

        [DataMember]
        public int SleepBetweenPrintInS
        {
            get { return _SleepBetweenPrintInS; }
            set
            {
                if (_SleepBetweenPrintInS != value)
                {
                    _SleepBetweenPrintInS = value;
                    NotifyPropertyChanged("SleepBetweenPrintInS");
                }
            }
        }

        /// <summary>
        /// Returns the JSON that LabelPrinterSystemConfigurationStateManager.Synchronize writes to
        /// OpeConfig, so changing this output changes what is persisted.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
