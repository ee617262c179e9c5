/*
 * Holds a sales location's display and ordering settings as a data-contract object whose
 * properties report changes. Each editable property keeps a private backing field. It calls the
 * inherited NotifyPropertyChanged with its own name only when the new value differs, so listeners
 * hear only about real edits. The identifier and modification date are plain auto-properties that
 * raise no notification.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesLocation : BaseObject
    {
        /// <summary>
        /// Backing fields for the notifying properties below; writing them directly bypasses change
        /// notification.
        /// </summary>
        private string _Name;
        private string _ImageSource;
        private string _BackColor;
        private bool _IsPosMachineVisible;
        private int _OrderIndex;
        private string _Description;
        private string _AdditionalProperties;


        /// <summary>
        /// Static prefix shared by all instances; being static, it is not a data member and is not
        /// serialized with a location.
        /// </summary>
        public static readonly string FilePrefix = "SL_";


        public SalesLocation()
        {
            // Default
        }


        /// <summary>
        /// Auto-property, so assigning a new identifier raises no change notification.
        /// </summary>
        [DataMember]
        public Guid SalesLocationId { get; set; }

        [DataMember]
        public string Name
        {
            get { return _Name; }

            set
            {
                // Strings compare by value here, so assigning an equal string, or null over null,
                // raises nothing. Going from null to an empty string does notify, since the two
                // differ.
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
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
        public bool IsPosMachineVisible
        {
            get { return _IsPosMachineVisible; }

            set
            {
                if (_IsPosMachineVisible != value)
                {
                    _IsPosMachineVisible = value;
                    NotifyPropertyChanged("IsPosMachineVisible");
                }
            }
        }

        [DataMember]
        public int OrderIndex
        {
            get { return _OrderIndex; }

            set
            {
                if (_OrderIndex != value)
                {
                    _OrderIndex = value;
                    NotifyPropertyChanged("OrderIndex");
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
        /// No backing field or notification, so updating this date stays silent to listeners.
        /// </summary>
        [DataMember]
        public DateTime xModifiedDate { get; set; }
    }
}
