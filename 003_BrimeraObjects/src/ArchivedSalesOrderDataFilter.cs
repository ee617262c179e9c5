using Brimera.ApplicationObjects;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Filter for select archived order
    /// </summary>
    [DataContract]
    public class ArchivedSalesOrderDataFilter : BaseObject
    {
        /// <summary>
        /// Begin interval of archive date
        /// </summary>
        [DataMember]
        public DateTime BeginArchiveDate { get; set; }

        /// <summary>
        /// End interval of archive date
        /// </summary>
        [DataMember]
        public DateTime EndArchiveDate { get; set; }

        /// <summary>
        /// Order id
        /// </summary>
        [DataMember]
        public Guid? SalesOrderId { get; set; }

        /// <summary>
        /// Flag "with sales order details"
        /// </summary>
        [DataMember]
        public bool WithSalesOrderDetails { get; set; }

        /// <summary>
        /// Flag "with sales orders"
        /// </summary>
        [DataMember]
        public bool WithSalesOrders { get; set; }

        /// <summary>
        /// Flag "with sales order payments"
        /// </summary>
        [DataMember]
        public bool WithSalesOrderPayments { get; set; }
    }
}
