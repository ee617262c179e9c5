/*
 * Groups a sales order with three related detail lines into one serializable result.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Only the four DataMember properties take part in data-contract serialization.
    /// </summary>
    [DataContract]
    public class ChangeQtySalesOrderDetailResult
    {
        [DataMember]
        public SalesOrder SalesOrder { get; set; }

        [DataMember]
        public SalesOrderDetail RootSalesOrderDetail { get; set; }

        [DataMember]
        public SalesOrderDetail NegativeRootSalesOrderDetail { get; set; }

        [DataMember]
        public SalesOrderDetail AddedRootSalesOrderDetail { get; set; }
    }
}
