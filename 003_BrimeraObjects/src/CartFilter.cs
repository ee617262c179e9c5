/*
 * Carries four independent boolean options that are serialized as data members. Each raises a
 * change notification only when its value actually changes. A new filter starts with all four
 * false, since the fields have no initializers.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CartFilter : BaseObject
    {
        /// <summary>
        /// The constructor sets nothing, so every option starts false and a default filter has all
        /// four switches off.
        /// </summary>
        public CartFilter()
        {
        }

        #region WithStarted

        private bool _WithStarted;
        [DataMember]
        public bool WithStarted
        {
            get { return _WithStarted; }
            set
            {
                // The equality guard means re-assigning the current value raises no notification,
                // so a binding that sets the same flag repeatedly causes no refresh.
                if (_WithStarted != value)
                {
                    _WithStarted = value;
                    NotifyPropertyChanged(nameof(WithStarted));
                }
            }
        }

        #endregion WithStarted

        #region WithObsolete

        private bool _WithObsolete;
        [DataMember]
        public bool WithObsolete
        {
            get { return _WithObsolete; }
            set
            {
                if (_WithObsolete != value)
                {
                    _WithObsolete = value;
                    NotifyPropertyChanged(nameof(WithObsolete));
                }
            }
        }

        #endregion WithObsolete

        #region WithClosed

        private bool _WithClosed;
        [DataMember]
        public bool WithClosed
        {
            get { return _WithClosed; }
            set
            {
                if (_WithClosed != value)
                {
                    _WithClosed = value;
                    NotifyPropertyChanged(nameof(WithClosed));
                }
            }
        }

        #endregion WithClosed

        #region WithCanceled

        private bool _WithCanceled;
        [DataMember]
        public bool WithCanceled
        {
            get { return _WithCanceled; }
            set
            {
                if (_WithCanceled != value)
                {
                    _WithCanceled = value;
                    NotifyPropertyChanged(nameof(WithCanceled));
                }
            }
        }

        #endregion WithCanceled
    }
}
