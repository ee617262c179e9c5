/*
 * Return envelope for a query on supplier order lines. It carries the matching lines plus a
 * numeric result code and a message.
 */
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SupplierOrderLineGetResult : BaseObject
    {
        [DataMember]
        public SupplierOrderLine[] SupplierOrderLines { get; set; }

        [DataMember]
        public int ResultCode { get; set; }

        [DataMember]
        public string ResultMessage { get; set; }
    }
}
