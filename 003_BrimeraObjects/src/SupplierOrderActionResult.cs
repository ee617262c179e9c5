/*
 * Return envelope for an action on a supplier order. It carries the resulting order header and its
 * lines, plus a numeric code and a message describing the outcome.
 */
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;


namespace Brimera.Objects
{
    [DataContract]
    public class SupplierOrderActionResult : BaseObject
    {
        [DataMember]
        public SupplierOrder SupplierOrder { get; set; }

        [DataMember]
        public SupplierOrderLine[] SupplierOrderLines { get; set; }

        [DataMember]
        public int ResultCode { get; set; }

        [DataMember]
        public string ResultMessage { get; set; }
    }
}
