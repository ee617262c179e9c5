/*
 * Groups a sales order, a parent order detail, a product and one flag as settable properties, with
 * no logic.
 */
using Brimera.Objects;

namespace JalvoVan.ViewModels
{
    public class SalesOrderSPSetDialogConfig
    {
        public SalesOrder SalesOrder { get; set; }
        public SalesOrderDetail ParentSalesOrderDetail { get; set; }
        public bool SetToDirectLevelEnabled { get; set; }
        public Product Product { get; set; }
    }
}
