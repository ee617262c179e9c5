/*
 * Options listing product ids and a target preparation status, stored as JSON. The status is kept
 * as an int, TargetPreparationStatusWhenTouchValue, and exposed as ESendStatus through a cast
 * wrapper. Both setters go through the int, so notifications fire for both property names.
 */
using System;
using System.Collections.Generic;
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    public class PreparationPerProductOptions : BaseObject
    {
        public static PreparationPerProductOptions Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PreparationPerProductOptions>(dataInJson);
            else
                return new PreparationPerProductOptions();
        }

        public static string Serialize(PreparationPerProductOptions data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// Starts with an empty id list and a status value of 5; deserialization begins from these
        /// defaults.
        /// </summary>
        public PreparationPerProductOptions()
        {
            _ProductIds = new List<Guid>();
            _TargetPreparationStatusWhenTouchValue = 5;
        }

        private List<Guid> _ProductIds;
        [DataMember]
        public List<Guid> ProductIds
        {
            get { return _ProductIds; }
            set
            {
                // Compares list references, so adding or removing ids in place raises no
                // notification.
                if (_ProductIds != value)
                {
                    _ProductIds = value;
                    NotifyPropertyChanged("ProductIds");
                }
            }
        }

        public override string ToString()
        {
            return Serialize(this);
        }

        private int _TargetPreparationStatusWhenTouchValue;
        [DataMember]
        public int TargetPreparationStatusWhenTouchValue
        {
            get { return _TargetPreparationStatusWhenTouchValue; }
            set
            {
                if (_TargetPreparationStatusWhenTouchValue != value)
                {
                    _TargetPreparationStatusWhenTouchValue = value;
                    NotifyPropertyChanged("TargetPreparationStatusWhenTouchValue");
                    // Also raising the enum-named property keeps bindings on
                    // TargetPreparationStatusWhenTouch in step with the int.
                    NotifyPropertyChanged("TargetPreparationStatusWhenTouch");
                }
            }
        }
        public ESendStatus TargetPreparationStatusWhenTouch
        {
            // The cast has no range check, so an int with no matching ESendStatus member still
            // comes back carrying that number.
            get { return (ESendStatus)TargetPreparationStatusWhenTouchValue; }
            set
            {
                TargetPreparationStatusWhenTouchValue = (int) value;
            }
        }
    }
}
