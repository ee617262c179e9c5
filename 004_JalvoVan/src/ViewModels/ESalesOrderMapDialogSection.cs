/*
 * Two sections of the sales order map dialog: List at 0 and Grid at 1.
 */
namespace JalvoVan.ViewModels
{
    public enum ESalesOrderMapDialogSection
    {
        List,
        Grid
    }
}
