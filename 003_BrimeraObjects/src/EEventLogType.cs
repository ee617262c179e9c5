namespace Brimera.Objects
{
    /// <summary>
    /// Type d'événement journalisé. Les noms de l'application reprennent les valeurs des types
    /// de la bibliothèque qu'ils désignent (libellé EventLog.TypeName).
    /// </summary>
    public enum EEventLogType
    {
        CancelSalesOrder = 0,
        CreateNegativeSalesOrder = 1,
        CreateNegativeSalesOrderDetail = 2,
        DuplicateSalesOrderPrint = 3,
        DownQtySalesOrderDetail = 4,
        DownSalesOrderPayment = 5,
        DownTotalDueSalesOrder = 6,
        DownTotalDueSalesOrderDetail = 7,
        FreeSalesOrder = 8,
        FreeSalesOrderDetail = 9,
        ManualOpenCashDrawer = 10,
        QuantityDown = DownQtySalesOrderDetail,
        Free = FreeSalesOrderDetail,
        LineDiscount = DownTotalDueSalesOrderDetail,
        CaseOpen = ManualOpenCashDrawer,
        PaymentDown = DownSalesOrderPayment,
        Reprint = DuplicateSalesOrderPrint
    }
}
