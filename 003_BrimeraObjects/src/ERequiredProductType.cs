/*
 * Two required types; None (0) is the default and Product is 1.
 */
namespace Brimera.Objects
{
    public enum ERequiredProductType
    {
        None = 0,
        Product = 1
    }
}
