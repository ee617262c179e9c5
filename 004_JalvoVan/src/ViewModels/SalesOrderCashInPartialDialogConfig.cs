/*
 * Carries a sales order and an amount to collect into the partial cash-in dialog, which the split
 * dialog opens per selection.
 */
using Brimera.Objects;
using JalvoVan.Services;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    public class SalesOrderCashInPartialDialogConfig
    {
        public SalesOrder SalesOrder { get; set; }
        public decimal TargetTotalPayment { get; set; }
        public bool IsSplitOperation { get; set; }
    }
}
