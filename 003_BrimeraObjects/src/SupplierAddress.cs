/*
 * Data contract that links a supplier to an address record of a given address type, and builds a
 * composite key string from those three identifiers.
 */
using Brimera.ApplicationObjects;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Supplier address object
    /// </summary>
    [DataContract]
    public class SupplierAddress : BaseObject
    {
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        [DataMember]
        public Guid AddressId { get; set; }

        [DataMember]
        public string AddressTypeId { get; set; }

        [DataMember]
        public Guid SupplierId { get; set; }

        /// <summary>
        /// Joins SupplierId, AddressId and AddressTypeId with commas in that order, each Guid in
        /// its default hyphenated form. A null AddressTypeId gives an empty last part, so the key
        /// then ends with a comma.
        /// </summary>
        public string GetUniqueId()
        {
            return string.Format("{0},{1},{2}", SupplierId, AddressId, AddressTypeId);
        }

        public static readonly string FilePrefix = "SPRA";
    }
}
