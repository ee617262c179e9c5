/*
 * Two item kinds; SalesOrderDetail (0) is the default value, SalesOrderDetailAdjective is 1.
 */
namespace Brimera.Objects
{
    public enum EViewItemType
    {
        SalesOrderDetail = 0,
        SalesOrderDetailAdjective = 1
    }
}
