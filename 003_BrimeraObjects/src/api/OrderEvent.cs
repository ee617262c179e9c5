/*
 * Order event value with cart, order, POS and external ids, an event name, a preparation level and
 * one nullable timestamp per lifecycle stage. Because it is a struct, it is copied on assignment,
 * so edits to a copy leave the original unchanged.
 */
using System;

namespace Brimera.Objects.api
{
    public struct OrderEvent
    {
        public string CartId { get; set; }
        public string OrderId { get; set; }
        public string PosId { get; set; }
        public string ExternalId { get; set; }
        public string EventName { get; set; }

        public DateTime? CreatedTime { get; set; }
        public DateTime? AcceptedTime { get; set; }
        public DateTime? PaidTime { get; set; }
        public DateTime? SentToPreparationTime { get; set; }
        public int? PreparationLevel { get; set; }
        public DateTime? PreparedTime { get; set; }
        public DateTime? ShippedTime { get; set; }
        public DateTime? DeniedTime { get; set; }
        public DateTime? CanceledTime { get; set; }
        public DateTime? PlanificationTime { get; set; }
    }
}
