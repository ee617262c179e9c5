/*
 * Named product event for a POS, with an offset-aware time and an array of items. Each item's
 * price defaults to 0, while its stock and availability are nullable and may be absent.
 */
using System;

namespace Brimera.Objects.api
{
    public class ProductEventItem
    {
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductCategory { get; set; }
        public decimal ProductPrice { get; set; }
        public decimal? ProductStock { get; set; }
        public bool? ProductAvailability { get; set; }
    }

    public class ProductEvent
    {
        public string EventName { get; set; }
        public DateTimeOffset? EventTime { get; set; }
        public string PosId { get; set; }
        public ProductEventItem[] Items { get; set; }
    }
}
