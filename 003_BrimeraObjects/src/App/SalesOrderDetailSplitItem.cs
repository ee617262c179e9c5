using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// One unit (or one whole line) of an order that can be moved to another order when the order
    /// is split. Price is what the unit weighs in the order total.
    /// </summary>
    [DataContract]
    public class SalesOrderDetailSplitItem : BaseObject
    {
        [DataMember]
        public Guid SalesOrderDetailId { get; set; }

        [DataMember]
        public double Qty { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public decimal Price { get; set; }
    }
}
