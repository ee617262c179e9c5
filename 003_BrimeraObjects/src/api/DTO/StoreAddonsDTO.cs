/*
 * Named add-on entries, each carrying its data as one string, grouped under a POS id.
 */
using System.Collections.Generic;

namespace Brimera.Objects.api.DTO
{
    public class StoreAddon
    {
        public string Name { get; set; }
        public string Data { get; set; }
    }

    public class StoreAddons
    {
        public string PosId { get; set; }
        public IEnumerable<StoreAddon> Addons { get; set; }
    }
}
