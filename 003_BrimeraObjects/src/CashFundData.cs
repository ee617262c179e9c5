/*
 * JSON-backed cash fund settings: an amount (ESPValue), two flags, and a spelled-out text form of
 * the amount, with change notification on each setter. Deserialize, and ToString through
 * Serialize, round-trip it through Newtonsoft.Json. Because the class carries DataContract, only
 * DataMember properties are written.
 */
using System;
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.Globalization;

namespace Brimera.Objects
{
    [DataContract]
    public class CashFundData : BaseObject
    {
        public static CashFundData Deserialize(string dataInJson)
        {
            // Empty or null input yields a new instance with the constructor defaults instead of
            // null.
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<CashFundData>(dataInJson);
            else
                return new CashFundData();
        }

        public static string Serialize(CashFundData data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public CashFundData()
        {
            // These defaults also apply to fields missing from stored JSON, because
            // deserialization starts from this constructor.
            _PromptESPValue = false;
            _IsBindedWithCashBook = true;
        }

        private decimal _ESPValue;
        [DataMember]
        public decimal ESPValue
        {
            get
            {
                return _ESPValue;
            }
            set
            {
                // Notifies only on a real change, so setting the same amount twice raises nothing.
                if (_ESPValue != value)
                {
                    _ESPValue = value;
                    NotifyPropertyChanged("ESPValue");
                }
            }
        }

        public string AlphanumericESPValueString
        {
            get
            {
                // Formats with two decimals in invariant culture and turns the point into the
                // currency word. For example, 12.5 gives "12 " + symbol + " ET 50CTS", and -3.07
                // gives "MOINS 3 " + symbol + " ET 07CTS". This property is not a DataMember, so
                // it is never serialized.
                if (_ESPValue >= 0)
                {
                    return _ESPValue.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", " " + SystemConfig.CurrencySymbol + " ET ") + "CTS";
                }
                else
                {
                    return "MOINS " + Math.Abs(_ESPValue).ToString("0.00", CultureInfo.InvariantCulture).Replace(".", " " + SystemConfig.CurrencySymbol + " ET ") + "CTS";
                }
            }
        }

        private bool _PromptESPValue;
        [DataMember]
        public bool PromptESPValue
        {
            get
            {
                return _PromptESPValue;
            }
            set
            {
                if (_PromptESPValue != value)
                {
                    _PromptESPValue = value;
                    NotifyPropertyChanged("PromptESPValue");
                }
            }
        }

        private bool _IsBindedWithCashBook;
        [DataMember]
        public bool IsBindedWithCashBook
        {
            get
            {
                return _IsBindedWithCashBook;
            }
            set
            {
                if (_IsBindedWithCashBook != value)
                {
                    _IsBindedWithCashBook = value;
                    NotifyPropertyChanged("IsBindedWithCashBook");
                }
            }
        }

        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
