/*
 * Carries the sales order and its detail lines into the bill-split dialog.
 */
using System.Collections.Generic;
using Brimera.Objects;

namespace JalvoVan.ViewModels
{
    public class SalesOrderSplitDialogConfig
    {
        public SalesOrder SalesOrder { get; set; }
        public List<SalesOrderDetail> SalesOrderDetails { get; set; }
    }
}
