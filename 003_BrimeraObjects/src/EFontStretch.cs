/*
 * Three stretch levels; the default value 0 is Normal, then Condensed and UltraCondensed.
 */
namespace Brimera.Objects
{
    public enum EFontStretch
    {
        Normal = 0,
        Condensed = 1,
        UltraCondensed = 2
    }
}
