/*
 * Four stock levels numbered 0 to 3; an unset field holds Null.
 */
namespace Brimera.Objects
{
    public enum EStockLevel
    {
        Null = 0,
        Normal = 1,
        Low = 2,
        OutOfStock = 3
    }
}
