/*
 * Normal (0) is the only named weight, so a default value is Normal.
 */
namespace Brimera.Objects
{
    public enum EFontWeight
    {
        Normal = 0
    }
}
