/*
 * Three line grouping modes; None (0) is the default value, then ProductName and Qty.
 */
namespace Brimera.Objects
{
    public enum EPrintPreparationLineGroupMode
    {
        None = 0,
        ProductName = 1,
        Qty = 2
    }
}
