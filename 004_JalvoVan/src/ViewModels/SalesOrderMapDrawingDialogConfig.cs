/*
 * Plain holder pairing a selected sales location with active sales orders.
 */
using Brimera.Objects;

namespace JalvoVan.ViewModels {
    public class SalesOrderMapDrawingDialogConfig {
        public SalesLocation SelectedSalesLocation { get; set; }

        public SalesOrder[] ActiveSalesOrders { get; set; }
    }
}
