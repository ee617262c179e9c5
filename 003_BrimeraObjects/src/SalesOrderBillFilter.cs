/*
 * Carries one optional criterion, a nullable sales order id, for selecting bills.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderBillFilter : BaseObject
    {
        public SalesOrderBillFilter() { }

        [DataMember]
        public Guid? SalesOrderId { get; set; }
    }
}
