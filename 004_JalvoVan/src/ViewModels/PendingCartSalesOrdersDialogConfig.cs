using Brimera.Objects;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Carries the pending online carts into the cart list dialog.
    /// </summary>
    public class PendingCartSalesOrdersDialogConfig
    {
        public SalesOrder[] CartSalesOrders { get; set; }
    }
}
