/*
 * Data contract for one terminal as the server sends it in the downloaded configuration. It
 * carries the terminal's identity, its device type code, its licence fields, the system
 * configuration it belongs to, and its rectangle and image on the map.
 */
using System;
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    /// <summary>
    /// A terminal known to the server: a till or a hand-held order terminal, with its licence and
    /// its place on the map.
    /// </summary>
    [DataContract]
    public class PosMachine : BaseObject
    {
        [DataMember]
        public Guid PosMachineId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        /// <summary>
        /// Code of the device type (see DeviceType).
        /// </summary>
        [DataMember]
        public string DeviceType { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsActivated { get; set; }

        [DataMember]
        public string LicenceKey { get; set; }

        [DataMember]
        public string LicenceKeyExtension { get; set; }

        [DataMember]
        public int PosMachineIndex { get; set; }

        [DataMember]
        public string CashDrawerCode { get; set; }

        [DataMember]
        public string ServiceId { get; set; }

        /// <summary>
        /// When it is not set, this stays ESystemConfiguration.Null (also named None, value 0), so
        /// an unset value means no configuration.
        /// </summary>
        [DataMember]
        public ESystemConfiguration SystemConfiguration { get; set; }

        [DataMember]
        public Guid PosMachineProfilId { get; set; }

        /// <summary>
        /// Height, Width, Top and Left give the terminal's rectangle on the map; for example, Left
        /// 10 with Width 50 spans from 10 to 60 horizontally.
        /// </summary>
        [DataMember]
        public double Height { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Top { get; set; }

        [DataMember]
        public double Left { get; set; }

        [DataMember]
        public string ImageSource { get; set; }

        [DataMember]
        public string LocalIp { get; set; }

        [DataMember]
        public DateTime xModifiedDate { get; set; }

        /// <summary>
        /// Returns Name, so a terminal shown as text appears under its name; this is null when Name
        /// is unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
