/*
 * Two sections of the closed sales orders dialog: Sales at 0 and CashIn at 1.
 */
namespace JalvoVan.ViewModels
{
    public enum EClosedSalesOrdersDialogSection
    {
        Sales,
        CashIn
    }
}
