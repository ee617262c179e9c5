/*
 * Normal (0) is the only named style, so a default value is Normal.
 */
namespace Brimera.Objects
{
    public enum EFontStyle
    {
        Normal = 0
    }
}
