/*
 * Serializable data contract pairing a product Guid with a supplier Guid to record one
 * product–supplier link.
 */
using System;
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductSupplier : BaseObject
    {
        public ProductSupplier()
        {
        }

        [DataMember]
        public Guid ProductId { get; set; }

        [DataMember]
        public Guid SupplierId { get; set; }
    }
}
