/*
 * Bundles one sales order for serialization: the order header plus lists of its detail lines,
 * payments, event logs and POS machine events. The lists start as null because nothing here
 * initializes them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Only members marked DataMember take part in data-contract serialization.
    /// </summary>
    [DataContract]
    public class SalesOrderModel : BaseObject
    {
        [DataMember]
        public SalesOrder SalesOrder { get; set; }

        [DataMember]
        public List<SalesOrderDetail> SalesOrderDetails { get; set; }

        [DataMember]
        public List<SalesOrderPayment> SalesOrderPayments { get; set; }

        [DataMember]
        public List<EventLog> EventLogs { get; set; }

        [DataMember]
        public List<PosMachineEvent> PosMachineEvents { get; set; }
    }
}
