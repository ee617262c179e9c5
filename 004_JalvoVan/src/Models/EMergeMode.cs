/*
 * Defines three mode values, New, Merge and Read, whose ordinals are 0, 1 and 2.
 */
namespace JalvoVan.Models
{
    public enum EMergeMode
    {
        New,
        Merge,
        Read
    }
}
