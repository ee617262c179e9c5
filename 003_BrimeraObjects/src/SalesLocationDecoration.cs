/*
 * Describes a decoration placed on a sales location: text or an image, a rectangle given by Top,
 * Left, Width and Height, and two colours. SalesLocationId links it to its location. Editable
 * properties store into private fields and call the inherited NotifyPropertyChanged only when the
 * value actually changes. The decoration's own identifier and modification date are
 * auto-properties that stay silent.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesLocationDecoration : BaseObject
    {
        /// <summary>
        /// Backing fields for the notifying properties; assigning them directly skips
        /// NotifyPropertyChanged.
        /// </summary>
        private string _Text;
        private string _ImageSource;

        private Guid _SalesLocationId;
        private int _Top;
        private int _Left;
        private int _Width;
        private int _Height;
        private string _BackColor;
        private string _ForeColor;


        /// <summary>
        /// Static and shared by all instances, so it is not part of a serialized decoration.
        /// </summary>
        public static readonly string FilePrefix = "SLD_";


        public SalesLocationDecoration()
        {
            // Default
        }


        /// <summary>
        /// Auto-property with no change notification, unlike the geometry and content properties.
        /// </summary>
        [DataMember]
        public Guid SalesLocationDecorationId { get; set; }

        [DataMember]
        public string Text
        {
            get { return _Text; }

            set
            {
                if (_Text != value)
                {
                    _Text = value;
                    NotifyPropertyChanged("Text");
                }
            }
        }

        [DataMember]
        public string ImageSource
        {
            get { return _ImageSource; }

            set
            {
                if (_ImageSource != value)
                {
                    _ImageSource = value;
                    // A second notification under the name ImageSourceUri lets anything observing
                    // that name re-read it whenever the image source changes. Without it, such
                    // observers would keep the old value.
                    NotifyPropertyChanged("ImageSource");
                    NotifyPropertyChanged("ImageSourceUri");
                }
            }
        }

        [DataMember]
        public DateTime xModifiedDate { get; set; }



        [DataMember]
        public Guid SalesLocationId
        {
            get { return _SalesLocationId; }

            set
            {
                // Guids compare by value, so re-linking to the same location raises no
                // notification.
                if (_SalesLocationId != value)
                {
                    _SalesLocationId = value;
                    NotifyPropertyChanged("SalesLocationId");
                }
            }
        }

        [DataMember]
        public int Top
        {
            get { return _Top; }

            set
            {
                // Only a changed coordinate notifies, so setting an item to its current position
                // raises no event.
                if (_Top != value)
                {
                    _Top = value;
                    NotifyPropertyChanged("Top");
                }
            }
        }

        [DataMember]
        public int Left
        {
            get { return _Left; }

            set
            {
                if (_Left != value)
                {
                    _Left = value;
                    NotifyPropertyChanged("Left");
                }
            }
        }

        [DataMember]
        public int Width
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

        [DataMember]
        public int Height
        {
            get { return _Height; }

            set
            {
                if (_Height != value)
                {
                    _Height = value;
                    NotifyPropertyChanged("Height");
                }
            }
        }

        [DataMember]
        public string BackColor
        {
            get { return _BackColor; }

            set
            {
                if (_BackColor != value)
                {
                    _BackColor = value;
                    NotifyPropertyChanged("BackColor");
                }
            }
        }

        [DataMember]
        public string ForeColor
        {
            get { return _ForeColor; }

            set
            {
                if (_ForeColor != value)
                {
                    _ForeColor = value;
                    NotifyPropertyChanged("ForeColor");
                }
            }
        }
    }
}
