/*
 * Two item kinds; SalesOrderDetail (0) is the default value, ModifierSalesOrderDetail is 1.
 */
namespace Brimera.Objects
{
    public enum EModifierViewItemType
    {
        SalesOrderDetail = 0,
        ModifierSalesOrderDetail = 1
    }
}
