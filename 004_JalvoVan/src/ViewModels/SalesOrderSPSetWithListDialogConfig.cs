/*
 * Holds a sales order, a parent detail line, a product and a direct-level flag as settable values.
 */
using Brimera.Objects;

namespace JalvoVan.ViewModels;

public class SalesOrderSPSetWithListDialogConfig
{
    public SalesOrder SalesOrder { get; set; }
    public SalesOrderDetail ParentSalesOrderDetail { get; set; }
    public bool SetToDirectLevelEnabled { get; set; }
    public Product Product { get; set; }
}
