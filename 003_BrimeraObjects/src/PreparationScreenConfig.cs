/*
 * Holds six on/off options for the preparation screen, all false by default, and converts them to
 * and from JSON with Json.NET. Deserialize and Serialize form the round trip, and ToString returns
 * the same JSON text. Each setter calls NotifyPropertyChanged with its property name only when the
 * value actually changes.
 */
using Brimera.ApplicationObjects;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Brimera.Objects
{
    /// <summary>
    /// Represents the preparation screen options.
    /// </summary>

    [System.Runtime.Serialization.DataContract]
    public class PreparationScreenConfig : BaseObject
    {
        /// <summary>
        /// Each flag is a plain bool and is never null, so a new instance, an empty input string
        /// and the JSON "{}" all leave all six false.
        /// </summary>
        private bool _DisplayCashInStatus;
        private bool _LineUpActive;
        private bool _GroupByPlanificationSlot;
        private bool _ColorItems;
        private bool _DisplayTarget;
        private bool _DisplayDuration;

        #region Json methods

        /// <summary>
        /// Deserializes from JSON
        /// </summary>
        /// <param name="dataInJson"></param>
        /// <returns></returns>
        public static PreparationScreenConfig Deserialize(string dataInJson)
        {
            // Null or empty input skips Json.NET and returns the all-false defaults. For non-empty
            // JSON, flags absent from the text keep the false set by the constructor, so JSON that
            // lacks a flag still loads with that flag off.
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PreparationScreenConfig>(dataInJson);
            else
                return new PreparationScreenConfig();
        }

        /// <summary>
        /// Serializes
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string Serialize(PreparationScreenConfig data)
        {
            // DataContract makes Json.NET write only the six DataMember flags, as an object keyed
            // by their property names. That output feeds back into Deserialize unchanged.
            return JsonConvert.SerializeObject(data);
        }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PreparationScreenConfig()
        {
            // These assignments match the bool default of false. They are also the values kept by
            // any flag missing from deserialized JSON.
            _LineUpActive = false;
            _GroupByPlanificationSlot = false;
            _DisplayDuration = false;
            _DisplayTarget = false;
            _ColorItems = false;
            _DisplayCashInStatus = false;
        }

        [System.Runtime.Serialization.DataMember]
        public bool DisplayCashInStatus
        {
            get
            {
                return _DisplayCashInStatus;
            }
            set
            {
                // Comparing first means that setting a flag to its current value raises no
                // notification.
                if (_DisplayCashInStatus != value)
                {
                    _DisplayCashInStatus = value;
                    NotifyPropertyChanged("DisplayCashInStatus");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public bool LineUpActive
        {
            get
            {
                return _LineUpActive;
            }
            set
            {
                if (_LineUpActive != value)
                {
                    _LineUpActive = value;
                    NotifyPropertyChanged("LineUpActive");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public bool GroupByPlanificationSlot
        {
            get
            {
                return _GroupByPlanificationSlot;
            }
            set
            {
                if (_GroupByPlanificationSlot != value)
                {
                    _GroupByPlanificationSlot = value;
                    NotifyPropertyChanged("GroupByPlanificationSlot");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public bool ColorItems
        {
            get
            {
                return _ColorItems;
            }
            set
            {
                if (_ColorItems != value)
                {
                    _ColorItems = value;
                    NotifyPropertyChanged("ColorItems");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public bool DisplayTarget
        {
            get
            {
                return _DisplayTarget;
            }
            set
            {
                if (_DisplayTarget != value)
                {
                    _DisplayTarget = value;
                    NotifyPropertyChanged("DisplayTarget");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public bool DisplayDuration
        {
            get
            {
                return _DisplayDuration;
            }
            set
            {
                if (_DisplayDuration != value)
                {
                    _DisplayDuration = value;
                    NotifyPropertyChanged("DisplayDuration");
                }
            }
        }

        /// <summary>
        /// Gets a string representing the instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // ToString yields the JSON form rather than a readable summary, so the text of this
            // object carries all six flags.
            return Serialize(this);
        }
    }
}
