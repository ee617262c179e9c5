/*
 * Navigation data; the dialog takes its key letters from SalesType.
 */
using Brimera.Objects;

namespace JalvoVan.ViewModels {
    public class SalesOrdersByNameConfig {
        public SalesType SalesType { get; set; }

        public string DefaultValue { get; set; }
    }
}
