using Brimera.Objects;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Carries the configurable product whose configurations (colour, size) are listed.
    /// </summary>
    public class ProductConfigurationListDialogConfig
    {
        public Product Product { get; set; }
    }
}
