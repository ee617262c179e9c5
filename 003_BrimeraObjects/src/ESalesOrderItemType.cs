namespace Brimera.Objects
{
    /// <summary>
    /// Type d'une ligne affichée (SalesOrderItem). Les noms de l'application désignent les mêmes lignes :
    /// PRODUCT = SalesOrderLine, DETAIL = SalesOrderDetailItem, ADJECTIVE, LEVEL, SPECIAL_OFFER.
    /// </summary>
    public enum ESalesOrderItemType
    {
        SalesOrderDetail = 0,
        SalesOrderLine = 1,
        SalesOrderDetailItem = 2,
        SalesOrderDetailAdjective = 3,
        SalesOrderDetailSpecialOffer = 4,
        SalesOrderDetailLevel = 5,
        PRODUCT = SalesOrderLine,
        DETAIL = SalesOrderDetailItem,
        ADJECTIVE = SalesOrderDetailAdjective,
        SPECIAL_OFFER = SalesOrderDetailSpecialOffer,
        LEVEL = SalesOrderDetailLevel
    }
}
