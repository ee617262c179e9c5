/*
 * Holds one entry of a preparation profile: an integer Location and an Ip string, both
 * data-contract members. Each setter stores the new value and calls NotifyPropertyChanged with the
 * property's name only when the value differs, so assigning an equal value raises nothing.
 */
using Brimera.ApplicationObjects;
using Brimera.Common;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    /// <summary>
    /// Represents a preparation profile item
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class PProfiItem : BaseObject
    {
        private int _Location;
        private string _Ip;
        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int Location
        {
            get { return _Location; }
            set
            {
                if (_Location != value)
                {
                    _Location = value;
                    NotifyPropertyChanged("Location");
                }
            }
        }

        [System.Runtime.Serialization.DataMember]
        public string Ip
        {
            get
            {
                return _Ip;
            }
            set
            {
                // String != compares contents, so an equal string held in a different instance
                // does not notify.
                if (_Ip != value)
                {
                    _Ip = value;
                    NotifyPropertyChanged("Ip");
                }
            }
        }
    }
}
