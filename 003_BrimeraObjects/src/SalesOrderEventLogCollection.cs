/*
 * Data contract collecting the event logs of one sales order; the constructor fixes the order id
 * and starts with an empty list.
 */
namespace Brimera.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class SalesOrderEventLogCollection
    {
        public SalesOrderEventLogCollection(Guid salesOrderId)
        {
            this.SalesOrderId = salesOrderId;
            this.Requests = new List<EventLog>();
        }

        [DataMember]
        public Guid SalesOrderId { get; set; }
        [DataMember]
        public List<EventLog> Requests { get; set; }
    }
}
