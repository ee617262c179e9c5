/*
 * Describes one item placed on a sales location: its name, image, capacity, geometry, colours,
 * group, optional alternate position and item type. SalesLocationId ties it to its location and
 * SalesTypeId to a sales type. Every editable property follows the same pattern: compare against
 * the private field, assign, then call the inherited NotifyPropertyChanged with the property name.
 * Listeners therefore hear only about real changes. The item identifier and modification date are
 * auto-properties and raise nothing.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesLocationItem : BaseObject
    {
        /// <summary>
        /// Backing fields for the notifying properties; writing one directly changes the value
        /// without telling listeners.
        /// </summary>
        private string _Name;
        private Guid _SalesTypeId;
        private string _ImageSource;
        private int _Capacity;
        private string _Description;
        private string _AdditionalProperties;

        private Guid _SalesLocationId;
        private int _Top;
        private int _Left;
        private int _Width;
        private int _Height;
        private string _BackColor;
        private string _ForeColor;

        private string _Group;
        /// <summary>
        /// Nullable, so null means no alternate coordinate was set, which is distinct from an
        /// alternate coordinate of zero.
        /// </summary>
        private int? _AltTop1;
        private int? _AltLeft1;

        private ESalesLocationItemType _ItemType;
        private string _ProfilId;


        /// <summary>
        /// Static prefix shared by all instances; it is not a data member and is not serialized
        /// with an item.
        /// </summary>
        public static readonly string FilePrefix = "SLI_";


        public SalesLocationItem()
        {
            // Default
        }


        /// <summary>
        /// Auto-property, so changing the identifier raises no notification.
        /// </summary>
        [DataMember]
        public Guid SalesLocationItemId { get; set; }

        [DataMember]
        public string Name
        {
            get { return _Name; }

            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public Guid SalesTypeId
        {
            get { return _SalesTypeId; }

            set
            {
                // Guids compare by value, so assigning an equal sales type identifier is silent.
                if (_SalesTypeId != value)
                {
                    _SalesTypeId = value;
                    NotifyPropertyChanged("SalesTypeId");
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
                    NotifyPropertyChanged("ImageSource");
                    // Also raises a notification named ImageSourceUri, so anything observing that
                    // name refreshes together with ImageSource.
                    NotifyPropertyChanged("ImageSourceUri");
                }
            }
        }

        [DataMember]
        public int Capacity
        {
            get { return _Capacity; }

            set
            {
                // No range check is applied, so zero or negative capacities are stored and
                // announced like any other value.
                if (_Capacity != value)
                {
                    _Capacity = value;
                    NotifyPropertyChanged("Capacity");
                }
            }
        }

        [DataMember]
        public string Description
        {
            get { return _Description; }

            set
            {
                if (_Description != value)
                {
                    _Description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public string AdditionalProperties
        {
            get { return _AdditionalProperties; }

            set
            {
                if (_AdditionalProperties != value)
                {
                    _AdditionalProperties = value;
                    NotifyPropertyChanged("AdditionalProperties");
                }
            }
        }

        /// <summary>
        /// Plain auto-property: a new modification date reaches no listener.
        /// </summary>
        [DataMember]
        public DateTime xModifiedDate { get; set; }



        [DataMember]
        public Guid SalesLocationId
        {
            get { return _SalesLocationId; }

            set
            {
                // Equal Guids compare as equal, so moving the item to the location it already has
                // raises nothing.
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
                // Notifies only on a real change, so writing the current value back is silent.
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

        [DataMember]
        public string Group
        {
            get { return _Group; }

            set
            {
                // Strings compare by value, so an equal group name does not notify; null and empty
                // count as different.
                if (_Group != value)
                {
                    _Group = value;
                    NotifyPropertyChanged("Group");
                }
            }
        }

        [DataMember]
        public int? AltTop1
        {
            get { return _AltTop1; }

            set
            {
                // The lifted != on int? treats null and a value as different and two nulls as
                // equal. For example, null to 40 notifies, 40 to null notifies, and null to null
                // does not.
                if (_AltTop1 != value)
                {
                    _AltTop1 = value;
                    NotifyPropertyChanged("AltTop1");
                }
            }
        }

        [DataMember]
        public int? AltLeft1
        {
            get { return _AltLeft1; }

            set
            {
                if (_AltLeft1 != value)
                {
                    _AltLeft1 = value;
                    NotifyPropertyChanged("AltLeft1");
                }
            }
        }


        [DataMember]
        public ESalesLocationItemType ItemType
        {
            get { return _ItemType; }

            set
            {
                // Enum values compare by their underlying number, so reassigning the same item
                // type is silent.
                if (_ItemType != value)
                {
                    _ItemType = value;
                    NotifyPropertyChanged("ItemType");
                }
            }
        }

        [DataMember]
        public string ProfilId
        {
            get { return _ProfilId; }

            set
            {
                // Same value comparison as the other strings: only an actual change of ProfilId
                // notifies.
                if (_ProfilId != value)
                {
                    _ProfilId = value;
                    NotifyPropertyChanged("ProfilId");
                }
            }
        }
    }
}
