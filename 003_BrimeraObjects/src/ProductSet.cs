using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Menu ou composition d'un produit ; ProductSetType vaut un EProductSetType.
    /// </summary>
    [DataContract]
    public class ProductSet : BaseObject
    {
        [DataMember]
        public Guid ProductSetId { get; set; }
        [DataMember]
        public Guid ProductId { get; set; }
        [DataMember]
        public int ProductSetType { get; set; }
    }
}
