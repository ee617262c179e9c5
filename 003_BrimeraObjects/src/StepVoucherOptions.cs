/*
 * Voucher settings stored as JSON: condition text, validity start and duration in days, voucher
 * value and step, all doubles except the text. Unlike the sibling options types, Deserialize
 * returns null for empty input. StepVoucherSystemConfigurationStateManager covers that case with
 * its own fallback.
 */
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class StepVoucherOptions : BaseObject
    {
        public static StepVoucherOptions Deserialize(string optionsInJson)
        {
            // Null or empty text returns null, not a default, so callers must handle it, as the
            // manager does.
            if (!string.IsNullOrEmpty(optionsInJson))
                return JsonConvert.DeserializeObject<StepVoucherOptions>(optionsInJson);
            else
                return null;
        }

        public static string Serialize(StepVoucherOptions options)
        {
            return JsonConvert.SerializeObject(options);
        }

        /// <summary>
        /// Defaults are VoucherValue 1, Step 10, StartValidityInDay 1 and DurationInDay 30. Fields
        /// absent from stored JSON keep these values.
        /// </summary>
        public StepVoucherOptions()
        {
            _VoucherValue = 1;

            _Step = 10;

            _StartValidityInDay = 1;

            _DurationInDay = 30;

            // string.Format with no placeholders returns the text unchanged.
            _Condition = string.Format("A UTILISER LORS DE VOTRE PROCHAIN REPAS. PAS DE RENDU MONNAIE.");
        }

        private string _Condition;
        [DataMember]
        public string Condition
        {
            get { return _Condition; }
            set
            {
                if (_Condition != value)
                {
                    _Condition = value;
                    NotifyPropertyChanged("Condition");
                }
            }
        }

        private double _StartValidityInDay;
        [DataMember]
        public double StartValidityInDay
        {
            get { return _StartValidityInDay; }
            set
            {
                // Doubles compare exactly, so 1.0 and 1 count as equal and raise no notification.
                if (_StartValidityInDay != value)
                {
                    _StartValidityInDay = value;
                    NotifyPropertyChanged("StartValidityInDay");
                }
            }
        }

        private double _DurationInDay;
        [DataMember]
        public double DurationInDay
        {
            get { return _DurationInDay; }
            set
            {
                if (_DurationInDay != value)
                {
                    _DurationInDay = value;
                    NotifyPropertyChanged("DurationInDay");
                }
            }
        }

        private double _VoucherValue;
        [DataMember]
        public double VoucherValue
        {
            get { return _VoucherValue; }
            set
            {
                if (_VoucherValue != value)
                {
                    _VoucherValue = value;
                    NotifyPropertyChanged("VoucherValue");
                }
            }
        }

        private double _Step;
        [DataMember]
        public double Step
        {
            get { return _Step; }
            set
            {
                // Step is a double like the others, so fractional values such as 2.5 are kept as
                // given.
                if (_Step != value)
                {
                    _Step = value;
                    NotifyPropertyChanged("Step");
                }
            }
        }

        public override string ToString()
        {
            // Returns the JSON form, not a readable summary.
            return Serialize(this);
        }
    }
}
