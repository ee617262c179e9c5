/*
 * Serializable filter holding one optional product identifier, which is null when unset.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class GiftCardProductFilter : BaseObject
    {
        public GiftCardProductFilter() { }
        [DataMember]
        public Guid? ProductId { get; set; }
    }
}
