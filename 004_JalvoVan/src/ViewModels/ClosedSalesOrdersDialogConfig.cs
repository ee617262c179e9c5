namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Passed when the closed orders dialog is opened; it carries no setting.
    /// </summary>
    public class ClosedSalesOrdersDialogConfig
    {
    }
}
