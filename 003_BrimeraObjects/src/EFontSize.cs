/*
 * Two font sizes; Normal is 0, the value an unset field holds.
 */
namespace Brimera.Objects
{
    public enum EFontSize
    {
        Normal = 0,
        Title = 1
    }
}
