/*
 * Two import modes for sales orders, New at ordinal 0 and Merge at 1.
 */
namespace JalvoVan.Models
{
    public enum ESalesOrderImportMode
    {
        New,
        Merge
    }
}
