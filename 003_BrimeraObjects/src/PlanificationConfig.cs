/*
 * Splits a day into fixed-length slots over up to two time windows, with per-slot limits on counts
 * and item counts, default flags and a horizon in minutes, all stored as JSON through a manager
 * over a SystemConfigurationState. Helper methods turn the windows into DateTimes for a given
 * date, into display strings and into daily totals by counting slot starts in each window, and
 * they map the slot length to a column count. All four DateTime helpers write a default back
 * through a property setter when a stored time exceeds 24 hours, so calling them can change the
 * object and raise change notifications. The manager caches the parsed config, Synchronize writes
 * it back and CancelChanges drops the cache.
 */
namespace Brimera.Objects
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// Only DataMember properties are serialized, so DisplayedHorizon, the two Enum properties and
    /// the two display strings are rebuilt from stored values rather than saved.
    /// </summary>
    [DataContract]
    public class PlanificationConfig : BaseObject
    {
        // Fields...
        private bool _IsWholeDaySlot;
        private int _SlotValueInMin;
        private bool _SendToPreparationDefaultValue;
        private bool _PrintNoteDefaultValue;
        private bool _OnHoldDefaultValue;
        private int _MaxItemCountPerSlot;
        private int _MaxCountPerSlot;
        private int _AlertOption;
        private int _StatusControlOption;
        private bool _ShowCount;
        private bool _ShowItemCount;
        private bool _ShowSelectCustomer;
        private TimeSpan _BeginTime1;
        private TimeSpan _EndTime1;
        private bool _IsTime2Active;
        private TimeSpan _BeginTime2;
        private TimeSpan _EndTime2;

        // Constructors...
        public PlanificationConfig()
        {
            // Json.NET runs this constructor before applying stored values, so these defaults
            // survive for missing keys. Window 2 starts as 00:00 to 00:00, an empty range, so
            // although IsTime2Active starts true the window adds no slots until its times are set.
            // StatusControlOption and ShowSelectCustomer keep their type defaults.
            _BeginTime1 = new TimeSpan(8, 0, 0);
            _EndTime1 = new TimeSpan(22, 30, 0);
            _BeginTime2 = new TimeSpan(0, 0, 0);
            _EndTime2 = new TimeSpan(0, 0, 0);
            _SendToPreparationDefaultValue = true;
            _PrintNoteDefaultValue = false;
            _OnHoldDefaultValue = false;
            _IsTime2Active = true;
            _IsWholeDaySlot = false;
            _MaxCountPerSlot = 10;
            _MaxItemCountPerSlot = 50;
            _SlotValueInMin = 30;
            _AlertOption = 1;
            _ShowCount = true;
            _ShowItemCount = false;
        }

        // Methods...
        public static PlanificationConfig Deserialize(string dataInJson)
        {
            if (!String.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PlanificationConfig>(dataInJson);
            return new PlanificationConfig();
        }
        public static string Serialize(PlanificationConfig data)
        {
            return JsonConvert.SerializeObject(data);
        }

        // Properties...
        [DataMember]
        public bool IsWholeDaySlot
        {
            get
            {
                return _IsWholeDaySlot;
            }
            set
            {
                if (_IsWholeDaySlot != value)
                {
                    _IsWholeDaySlot = value;
                    NotifyPropertyChanged("IsWholeDaySlot");
                }
             }
        }

    /// <summary>
    /// Lengths of 60, 20 and 30 minutes map to the fixed counts 4, 6 and 8. Any other length takes
    /// the whole number of slots per hour by integer division, so 15 gives 4, 45 gives 1, 90 gives
    /// 0 and 0 throws DivideByZeroException.
    /// </summary>
    public int GetColumnCount()
        {
            if (SlotValueInMin == 60)
            {
                return 4;
            }
            else if (SlotValueInMin == 20)
            {
                return 6;
            }
            else if (SlotValueInMin == 20)
            {
                return 3;
            }
            else if (SlotValueInMin == 30)
            {
                return 8;
            }
            else
            {
                return 60 / SlotValueInMin;
            }
        }

        [DataMember]
        public int SlotValueInMin
        {
            get
            {
                return _SlotValueInMin;
            }
            set
            {
                if (_SlotValueInMin != value)
                {
                    _SlotValueInMin = value;
                    NotifyPropertyChanged("SlotValueInMin");
                }
             }
        }

        /// <summary>
        /// Set by initializer rather than in the constructor, and 720 minutes displays as 12H00.
        /// </summary>
        private int _HorizonInMin = 720;

        [DataMember]
        public int HorizonInMin
        {
            get
            {
                return _HorizonInMin;
            }
            set
            {
                if (_HorizonInMin != value)
                {
                    _HorizonInMin = value;
                    NotifyPropertyChanged("HorizonInMin");
                    // DisplayedHorizon is derived from HorizonInMin, so its listeners are told it
                    // changed too.
                    NotifyPropertyChanged("DisplayedHorizon");
                }
             }
        }

        public string DisplayedHorizon
        {
            get
            {
                // Under 60 the raw minutes are shown, e.g. 45 gives "45 MINUTES". From 60 up, the
                // hours come from Math.Floor of TotalHours, so they can pass 23, and minutes are
                // padded to two digits: 90 gives 1H30 and 1500 gives 25H00.
                if (HorizonInMin < 60)
                {
                    return HorizonInMin.ToString() + " MINUTES";
                }
                else
                {
                    TimeSpan time = TimeSpan.FromMinutes(HorizonInMin);
                    return string.Format("{0}H{1}", Math.Floor(time.TotalHours), time.Minutes.ToString("00"));
                }
            }
        }

    [DataMember]
        public bool SendToPreparationDefaultValue
        {
            get
            {
                return _SendToPreparationDefaultValue;
            }
            set
            {
                if (_SendToPreparationDefaultValue != value)
                {
                    _SendToPreparationDefaultValue = value;
                    NotifyPropertyChanged("SendToPreparationDefaultValue");
                }
             }
        }

        [DataMember]
        public bool PrintNoteDefaultValue
        {
            get
            {
                return _PrintNoteDefaultValue;
            }
            set
            {
                if (_PrintNoteDefaultValue != value)
                {
                    _PrintNoteDefaultValue = value;
                    NotifyPropertyChanged("PrintNoteDefaultValue");
                }
             }
        }

        [DataMember]
        public bool OnHoldDefaultValue
        {
            get
            {
                return _OnHoldDefaultValue;
            }
            set
            {
                if (_OnHoldDefaultValue != value)
                {
                    _OnHoldDefaultValue = value;
                    NotifyPropertyChanged("OnHoldDefaultValue");
                }
             }
        }

        [DataMember]
        public int MaxItemCountPerSlot
        {
            get
            {
                return _MaxItemCountPerSlot;
            }
            set
            {
                if (_MaxItemCountPerSlot != value)
                {
                    _MaxItemCountPerSlot = value;
                    NotifyPropertyChanged("MaxItemCountPerSlot");
                }
             }
        }

        [DataMember]
        public int MaxCountPerSlot
        {
            get
            {
                return _MaxCountPerSlot;
            }
            set
            {
                if (_MaxCountPerSlot != value)
                {
                    _MaxCountPerSlot = value;
                    NotifyPropertyChanged("MaxCountPerSlot");
                }
             }
        }

        [DataMember]
        public int AlertOption
        {
            get
            {
                return _AlertOption;
            }
            set
            {
                if (_AlertOption != value)
                {
                    _AlertOption = value;
                    NotifyPropertyChanged("AlertOption");
                    // AlertOptionEnum reads this same field, so its listeners are notified along
                    // with the int.
                    NotifyPropertyChanged("AlertOptionEnum");
                }
             }
        }

        // Generated from field named 'AlertOption'
        public EPlanificationAlertOption AlertOptionEnum
        {
            get
            {
                // A plain cast with no range check, so an int with no named enum member comes back
                // as that numeric enum value.
                return (EPlanificationAlertOption)AlertOption;
            }
            set
            {
                // Goes through AlertOption so the equality check and both notifications apply.
                AlertOption = (int)value;
            }
        }
        [DataMember]
        public int StatusControlOption
        {
            get
            {
                return _StatusControlOption;
            }
            set
            {
                if (_StatusControlOption != value)
                {
                    _StatusControlOption = value;
                    NotifyPropertyChanged("StatusControlOption");
                    // StatusControlOptionEnum is derived from this field and is notified with it.
                    NotifyPropertyChanged("StatusControlOptionEnum");
                }
             }
        }

        // Generated from field named 'StatusControlOption'
        public EPlanificationStatusControlOption StatusControlOptionEnum
        {
            get
            {
                return (EPlanificationStatusControlOption)StatusControlOption;
            }
            set
            {
                // Routes through StatusControlOption for the same equality check and double
                // notification, and reading casts without a range check.
                StatusControlOption = (int)value;
            }
        }
        [DataMember]
        public bool ShowCount
        {
            get
            {
                return _ShowCount;
            }
            set
            {
                if (_ShowCount != value)
                {
                    _ShowCount = value;
                    NotifyPropertyChanged("ShowCount");
                }
             }
        }

        [DataMember]
        public bool ShowItemCount
        {
            get
            {
                return _ShowItemCount;
            }
            set
            {
                if (_ShowItemCount != value)
                {
                    _ShowItemCount = value;
                    NotifyPropertyChanged("ShowItemCount");
                }
             }
        }

        [DataMember]
        public bool ShowSelectCustomer
        {
            get
            {
                return _ShowSelectCustomer;
            }
            set
            {
                if (_ShowSelectCustomer != value)
                {
                    _ShowSelectCustomer = value;
                    NotifyPropertyChanged("ShowSelectCustomer");
                }
             }
        }

        [DataMember]
        public TimeSpan BeginTime1
        {
            get
            {
                return _BeginTime1;
            }
            set
            {
                if (_BeginTime1 != value)
                {
                    _BeginTime1 = value;
                    NotifyPropertyChanged("BeginTime1");
                }
             }
        }


        public DateTime GetBeginDateTime1(DateTime date)
        {
            // Builds midnight of the given date. Its time of day is discarded, and the result's
            // Kind is Unspecified whatever the input's Kind.
            DateTime dateTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            // A time above 24 hours is replaced by 08:00 through the setter, which changes the
            // object and raises a notification. Exactly 24:00 is kept and lands on the next
            // midnight.
            if (BeginTime1.TotalHours > 24)
                BeginTime1 = new TimeSpan(8, 0, 0);
            dateTime = dateTime.Add(BeginTime1);
            return dateTime;
        }

        [DataMember]
        public TimeSpan EndTime1
        {
            get
            {
                return _EndTime1;
            }
            set
            {
                if (_EndTime1 != value)
                {
                    _EndTime1 = value;
                    NotifyPropertyChanged("EndTime1");
                }
             }
        }

        public DateTime GetEndDateTime1(DateTime date)
        {
            DateTime dateTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            // Same guard as GetBeginDateTime1, with 22:30 as the replacement value written through
            // the setter.
            if (EndTime1.TotalHours > 24)
                EndTime1 = new TimeSpan(22, 30, 0);
            dateTime = dateTime.Add(EndTime1);
            return dateTime;
        }

        [DataMember]
        public bool IsTime2Active
        {
            get
            {
                return _IsTime2Active;
            }
            set
            {
                if (_IsTime2Active != value)
                {
                    _IsTime2Active = value;
                    NotifyPropertyChanged("IsTime2Active");
                }
             }
        }

        [DataMember]
        public TimeSpan BeginTime2
        {
            get
            {
                return _BeginTime2;
            }
            set
            {
                if (_BeginTime2 != value)
                {
                    _BeginTime2 = value;
                    NotifyPropertyChanged("BeginTime2");
                }
             }
        }

    public DateTime GetBeginDateTime2(DateTime date)
        {
            // Builds midnight of the given date plus BeginTime2, e.g. 18:30 gives that date at
            // 18:30.
            DateTime dateTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            dateTime = dateTime.Add(BeginTime2);
            if (BeginTime2.TotalHours > 24)
                BeginTime2 = new TimeSpan(18, 30, 0);
            return dateTime;
        }

    [DataMember]
        public TimeSpan EndTime2
        {
            get
            {
                return _EndTime2;
            }
            set
            {
                if (_EndTime2 != value)
                {
                    _EndTime2 = value;
                    NotifyPropertyChanged("EndTime2");
                }
             }
        }

    public DateTime GetEndDateTime2(DateTime date)
        {
            DateTime dateTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            // Times over 24 hours are replaced by 22:30 through the setter before the comparison
            // below.
            if (EndTime2.TotalHours > 24)
                EndTime2 = new TimeSpan(22, 30, 0);
            // An end earlier than the begin marks a window that runs past midnight, so the end
            // goes on the next day: begin 18:30 and end 01:00 give 01:00 of the following day.
            // Equal times stay on the given date.
            if (EndTime2 < BeginTime2)
            {
                dateTime = dateTime.AddDays(1).Add(EndTime2);
            }
            else
            {
                dateTime = dateTime.Add(EndTime2);
            }
            return dateTime;
        }

        public string Time1DisplayString
        {
            get
            {
                // In TimeSpan custom formats, hh is the two-digit hours part and mm the minutes
                // part, and each time is passed twice to fill both. The defaults give 08H00-22H30,
                // and any whole-day part is dropped, so 25:00 prints as 01H00.
                return String.Format("{0:hh}H{1:mm}-{2:hh}H{3:mm}", BeginTime1, BeginTime1, EndTime1, EndTime1);
            }
        }

        public string Time2DisplayString
        {
            get
            {
                // Same layout for window 2, and the default empty window prints 00H00-00H00.
                return String.Format("{0:hh}H{1:mm}-{2:hh}H{3:mm}", BeginTime2, BeginTime2, EndTime2, EndTime2);
            }
        }

    /// <summary>
    /// One MaxCountPerSlot is counted for each slot start before the window end, so a partial last
    /// slot counts in full. Windows that cross midnight, where End is earlier than Begin, add
    /// nothing. Window 2 adds nothing while IsTime2Active is false. A SlotValueInMin of 0 or less never ends the loop
    /// when Begin is earlier than End.
    /// </summary>
    public int GetMaxCountPerDay()
        {
            // With defaults the slot starts run 08:00, 08:30 and so on up to 22:00, 29 in all, so
            // window 1 gives 29 × 10 = 290. The default window 2, from 00:00 to 00:00, adds none.
            int total = 0;
            for (TimeSpan ts = BeginTime1; ts < EndTime1; ts = ts.Add(new TimeSpan(0, SlotValueInMin, 0)))
            {
                total += MaxCountPerSlot;
            }
            for (TimeSpan ts = BeginTime2; IsTime2Active && ts < EndTime2; ts = ts.Add(new TimeSpan(0, SlotValueInMin, 0)))
            {
                total += MaxCountPerSlot;
            }
            return total;
        }
        /// <summary>
        /// Counts slot starts the same way as GetMaxCountPerDay but adds MaxItemCountPerSlot for
        /// each, so the defaults give 29 × 50 = 1450. The same slot-length, midnight and
        /// IsTime2Active rules apply.
        /// </summary>
        public int GetMaxItemCountPerDay()
        {
            int total = 0;
            for (TimeSpan ts = BeginTime1; ts < EndTime1; ts = ts.Add(new TimeSpan(0, SlotValueInMin, 0)))
            {
                total += MaxItemCountPerSlot;
            }
            for (TimeSpan ts = BeginTime2; IsTime2Active && ts < EndTime2; ts = ts.Add(new TimeSpan(0, SlotValueInMin, 0)))
            {
                total += MaxItemCountPerSlot;
            }
            return total;
        }

    // Methods...
        public override string ToString()
        {
            // The manager's Synchronize saves this string as OpeConfig.
            return Serialize(this);
        }

}

    public class PlanificationSystemConfigurationStateManager : SystemConfigurationStateManager
    {
        // Fields...
        private PlanificationConfig _Config;

        // Constructors...
        public PlanificationSystemConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        // Methods...
        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            // Reading Config first parses OpeConfig if nothing is cached, so an unedited call
            // rewrites the stored text with constructor defaults filled in for missing keys.
            SystemConfigurationState.OpeConfig = Config.ToString();
        }
        public void CancelChanges()
        {
            // Forgets the cached instance and discards edits not yet synchronized, so the next
            // Config read parses OpeConfig again.
            _Config = null;
        }

        // Properties...
        public PlanificationConfig Config
        {
            get
            {
                if (_Config == null)
                {
                    // A malformed OpeConfig throws from Deserialize and leaves _Config null, so
                    // the parse is retried on each read.
                    var config = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? PlanificationConfig.Deserialize(SystemConfigurationState.OpeConfig) : null;
                    // Covers Deserialize returning null for the JSON literal null, so Config never
                    // returns null.
                    if (config == null)
                        config = new PlanificationConfig();
                    _Config = config;
                }

                return _Config;
            }
        }

        public override string Info
        {
            get
            {
                // No info text is provided.
                return null;
            }
        }

}

}
