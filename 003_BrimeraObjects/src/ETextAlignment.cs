/*
 * Three alignments; Left (0) is the default of an unset field.
 */
namespace Brimera.Objects
{
    public enum ETextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }
}
