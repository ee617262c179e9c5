/*
 * Holds the settings for a product list dialog: a price type, three optional filters, a group name
 * and a title.
 */
using Brimera.Objects;

namespace JalvoVan.ViewModels
{
    public class ProductListDialogConfig
    {
        public int PriceType { get; set; }
        public EProductTypeFilter? ProductTypeFilter { get; set; }
        public bool? IsSetRequired { get; set; }
        public bool? IsActive { get; set; }
        public string GroupName { get; set; }
        public string Title { get; set; }
    }
}
