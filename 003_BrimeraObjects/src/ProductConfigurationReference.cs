/*
 * Groups a product configuration with its color, size and product objects; it is not a data
 * contract.
 */
namespace Brimera.Objects
{
    public class ProductConfigurationReference : BaseObject
    {
        public ProductConfiguration ProductConfiguration { get; set; }
        public ProductColor ProductColor { get; set; }
        public ProductSize ProductSize { get; set; }
        public Product Product { get; set; }
    }

}
