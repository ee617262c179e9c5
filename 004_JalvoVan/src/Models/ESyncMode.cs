/*
 * Names two sync modes, Direct at ordinal 0 and BackGround at 1.
 */
namespace JalvoVan.Models
{
    public enum ESyncMode
    {
        Direct,
        BackGround,
    }
}
