/*
 * Holds the cached product set pages for one product, identified by its Guid, as serializable data
 * members.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    public sealed class ProductSetInCache : BaseObject
    {
        [DataMember]
        public Guid ProductId { get; set; }

        [DataMember]
        public ProductSetPage[] ProductSetPages { get; set; }
    }
}
