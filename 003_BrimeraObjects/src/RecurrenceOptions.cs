/*
 * Holds backup scheduling options that Json.NET stores through the [DataContract] attributes. Of
 * this class's properties, only the [DataMember] integer and boolean ones are persisted;
 * Recurrence and BackUpMethod are computed wrappers over the stored ids. Every setter skips equal
 * values and otherwise raises a change notification. GetNextSplitDate turns SplitDay and SplitHour
 * into the next split moment, measured from the month base that MonthObject provides.
 */
using System;
using Brimera.Objects;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Newtonsoft.Json.Bson;


namespace Brimera.Objects
{
    [DataContract]
    public class RecurrenceOptions : BaseObject
    {
        #region Life

        /// <summary>
        /// Json.NET runs this constructor before applying JSON values, so members missing from
        /// stored JSON keep these defaults. BackUpMethodValue and AutoSplit stay at 0 and false.
        /// </summary>
        public RecurrenceOptions()
        {
            RecurrenceValue = Recurrence.EndOfService.Id;
            SplitDay = 6;
            MaxMonthCountInDbBeforeSplit = 18;
            SplitHour = 5;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The JSON text null deserializes to null rather than to a default instance; the backup
        /// manager replaces that with a new RecurrenceOptions.
        /// </summary>
        public static RecurrenceOptions Deserialize(String optionsInJson)
        {
            if (!String.IsNullOrEmpty(optionsInJson))
                return JsonConvert.DeserializeObject<RecurrenceOptions>(optionsInJson);
            else
                return new RecurrenceOptions();
        }

        public static String Serialize(RecurrenceOptions options)
        {
            return JsonConvert.SerializeObject(options);
        }

        #endregion

        #region Objects

        private int _RecurrenceValue;
        [DataMember]
        public int RecurrenceValue
        {
            get
            {
                return _RecurrenceValue;
            }
            set
            {
                if (_RecurrenceValue == value)
                    return;

                _RecurrenceValue = value;
                NotifyPropertyChanged("RecurrenceValue");
            }
        }

        private int _BackUpMethodValue;
        [DataMember]
        public int BackUpMethodValue
        {
            get
            {
                return _BackUpMethodValue;
            }
            set
            {
                if (_BackUpMethodValue == value)
                    return;

                _BackUpMethodValue = value;
                NotifyPropertyChanged("BackUpMethodValue");
            }
        }


        public Recurrence Recurrence
        {
            get
            {
                // Recurrence is resolved from RecurrenceValue on every read; it carries no
                // [DataMember], so only the id is saved.
                return Recurrence.GetById(RecurrenceValue);
            }
            set
            {
                if (this.Recurrence == value)
                    return;

                // Null maps to Recurrence.None's id. The change notification comes from the
                // RecurrenceValue setter, which raises "RecurrenceValue" but not "Recurrence".
                RecurrenceValue = value == null ? Recurrence.None.Id : value.Id;
            }
        }

        public BackUpMethod BackUpMethod
        {
            get
            {
                return BackUpMethod.GetById(BackUpMethodValue);
            }
            set
            {
                if (this.BackUpMethod == value)
                    return;

                // Null falls back to BackUpMethod.Default's id, and, as with Recurrence, only
                // "BackUpMethodValue" is notified.
                BackUpMethodValue = value == null ? BackUpMethod.Default.Id : value.Id;
            }
        }

        private Int32 _MaxMonthCountInDbBeforeSplit;
        /// <summary>
        /// en mois,si 18 mois alors le 19éme mois on splitte l'historique comptable
        /// </summary>
        [DataMember]
        public Int32 MaxMonthCountInDbBeforeSplit
        {
            get { return _MaxMonthCountInDbBeforeSplit; }
            set
            {
                if (_MaxMonthCountInDbBeforeSplit != value)
                {
                    _MaxMonthCountInDbBeforeSplit = value;
                    NotifyPropertyChanged("MaxMonthCountInDbBeforeSplit");
                }
            }
        }

        private Boolean _AutoSplit;
        [DataMember]
        public Boolean AutoSplit
        {
            get { return _AutoSplit; }
            set
            {
                if (_AutoSplit != value)
                {
                    _AutoSplit = value;
                    NotifyPropertyChanged("AutoSplit");
                }
            }
        }

        private Int32 _SplitDay;
        [DataMember]
        public Int32 SplitDay
        {
            get
            {
                return _SplitDay;
            }
            set
            {
                if (_SplitDay != value)
                {
                    _SplitDay = value;
                    NotifyPropertyChanged("SplitDay");
                }
            }
        }

        private int _SplitHour;
        [DataMember]
        public int SplitHour
        {
            get
            {
                return _SplitHour;
            }
            set
            {
                if (_SplitHour == value)
                    return;

                _SplitHour = value;
                NotifyPropertyChanged("SplitHour");
            }
        }

        #endregion

        #region Methods

        public override String ToString()
        {
            return Serialize(this);
        }

        public DateTime GetNextSplitDate()
        {
            // SplitDay and SplitHour are added to this base as offsets, so with a base of midnight
            // on the 1st the defaults 6 and 5 give the 7th at 05:00.
            DateTime thisDay = MonthObject.GetThisMonthDateTime();
            thisDay = thisDay.AddDays(SplitDay);
            // Hours are added after days, so a SplitHour of 24 or more rolls into later days.
            thisDay = thisDay.AddHours(SplitHour);
            //date du jours plus grosse,faudra attendre le mois prochain 
            if (thisDay < DateTime.Now)              
                thisDay = thisDay.AddMonths(1);

            // The result is the offset moment in this month, or the same offset one month later
            // when the moment was already earlier than local DateTime.Now.
            return thisDay;
        }

        #endregion
    }
}
