/*
 * Carries the order, the parent and root detail lines and the product pages that a composition
 * dialog needs to start.
 */
using Brimera.Objects;

namespace JalvoVan.ViewModels
{
    public class SalesOrderCompoDialogConfig
    {
        public SalesOrder SalesOrder { get; set; }

        public SalesOrderDetail ParentSalesOrderDetail { get; set; }
        public SalesOrderDetail RootSalesOrderDetail { get; set; }
        public ProductSetPage ProductSetPage { get; set; }
        public ProductPage ProductPage { get; set; }
    }
}
