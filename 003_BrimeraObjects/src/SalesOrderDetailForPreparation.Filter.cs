/*
 * Gathers criteria for selecting sales order detail lines for preparation: status flags, a print
 * location number, two date ranges and a set of sales order ids. Each member is nullable, so each
 * criterion can be left unset in the payload.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderDetailForPreparationFilter : BaseObject
    {
        [DataMember]
        public bool? WithShipped { get; set; }

        [DataMember]
        public bool? WithRequested { get; set; }

        [DataMember]
        public bool? WithReady { get; set; }

        [DataMember]
        public bool? WithPreparing { get; set; }

        [DataMember]
        public int? PrintLocations { get; set; }

        /// <summary>
        /// Begin and End form the bounds of one planification date range, and either can be set
        /// without the other.
        /// </summary>
        [DataMember]
        public DateTime? BeginPlanificationDate { get; set; }

        [DataMember]
        public DateTime? EndPlanificationDate { get; set; }

        [DataMember]
        public DateTime? BeginSendToPreparationDate { get; set; }

        [DataMember]
        public DateTime? EndSendToPreparationDate { get; set; }

        /// <summary>
        /// Restricts the selection to specific sales orders by their Guid ids.
        /// </summary>
        [DataMember]
        public Guid[] SalesOrderIds { get; set; }
    }
}
