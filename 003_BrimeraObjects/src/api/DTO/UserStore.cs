/*
 * Per-POS entry with active and online flags.
 */
namespace Brimera.Objects.api.DTO
{
    public class UserStore
    {
        public string PosId { get; set; }
        public bool Active { get; set; }
        public bool Online { get; set; }
    }
}
