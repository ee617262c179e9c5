/*
 * Reads products and product configurations from the in-memory caches reached through
 * Appx.Instance.Ref and flattens them into line objects for display. GetProductLines drops orphan
 * products, narrows the rest by whichever optional filters are given, orders them by name and
 * prices each one at the requested price type. GetProductConfigurationLines expands one product
 * into one line per configuration and works out each line's effective price. The callback overload
 * of GetProductById runs the plain lookup synchronously and passes its result to the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera;
using Brimera.Objects;
using JalvoVan.Caching;

namespace JalvoVan.Models
{
    public static class ASProductManager
    {
        #region Methods

        /// <summary>
        /// Delegates straight to the product cache, keyed by id; what comes back for an unknown id
        /// is up to ProductCache.GetInstance.
        /// </summary>
        public static Product GetProductById(Guid productId)
        {
            return Appx.Instance.Ref.Products.ProductCache.GetInstance(productId);
        }

        /// <summary>
        /// The callback runs before this method returns, and its exception argument is always null.
        /// An exception thrown by the lookup propagates to the caller and never reaches the
        /// callback.
        /// </summary>
        public static void GetProductById(Action<Product, Exception> callback, Guid productId)
        {
            callback(GetProductById(productId), null);
        }

        /// <summary>
        /// Name and StandardUnitSellPrice on every line come from the passed product, not from the
        /// configuration; only ids, colour, size and the custom-price data come from each
        /// configuration.
        /// </summary>
        public static List<ProductConfigurationLine> GetProductConfigurationLines(Product product)
        {
            var configurationProducts = new List<ProductConfigurationLine>();
            // Produces one line per configuration returned for this product's id, so a product
            // with no configurations gives an empty list.
            foreach (var productConfiguration in Appx.Instance.Ref.ProductConfigurations.GetProductConfigurations(product.ProductId))
            {
                var configurationProduct = new ProductConfigurationLine();
                configurationProduct.ProductId = productConfiguration.ProductId;
                configurationProduct.ProductConfigurationId = productConfiguration.ProductConfigurationId;
                configurationProduct.Name = product.Name;
                configurationProduct.ProductConfigurationColorName = productConfiguration.ProductColorName;
                configurationProduct.ProductConfigurationSizeName = productConfiguration.ProductSizeName;
                configurationProduct.StandardUnitSellPrice = product.StandardUnitSellPrice;
                configurationProduct.ProductConfigurationIsCustomStandardUnitSellPrice = productConfiguration.IsCustomStandardUnitSellPrice;

                // Works out the effective configuration price. For example, with a product price
                // of 10 and a configuration marked custom at 12, the line shows 12; if the
                // configuration is not marked custom, it shows 10 whatever price the configuration
                // stores.
                if(productConfiguration.IsCustomStandardUnitSellPrice)
                {
                    configurationProduct.ProductConfigurationStandardUnitSellPrice = productConfiguration.StandardUnitSellPrice;
                }else{
                    configurationProduct.ProductConfigurationStandardUnitSellPrice = product.StandardUnitSellPrice;
                }
				

                configurationProducts.Add(configurationProduct);
            }
            return configurationProducts;
        }

        /// <summary>
        /// Each filter whose parameter is null is skipped, and the filters narrow the list one
        /// after another. With only priceType given, every non-orphan product is returned.
        /// </summary>
        public static List<ProductLine> GetProductLines(int priceType, string groupName = null, bool? isActive = null, bool? isSetRequired = null, EProductTypeFilter? productTypeFilter = null)
        {
            var productLines = new List<ProductLine>();

            // Orphan products are excluded before any other filter, whatever parameters are
            // passed.
            var products = Appx.Instance.Ref.Products.ProductCache.GetInstances().Where(it => it.ProductStatus != EProductStatus.Orphan).ToList();

            if (isActive != null)
                products =  products.Where(it => it.IsActive == isActive.Value).ToList();

            if (isSetRequired != null)
                products = products.Where(it => it.IsSetRequired == isSetRequired.Value).ToList();

            if (groupName != null)
                products = products.Where(it => it.GroupName == groupName).ToList();
            
            // etablir le filtre du type de produit
            if (productTypeFilter != null)
            {
                // Produit keeps Standard, Composite and Complement products.
                if (productTypeFilter == EProductTypeFilter.Produit)
                {
                    products = products.Where(it => ((it.ProductType == EProductType.Standard)
                                                           || (it.ProductType == EProductType.Composite))
                                                          || (it.ProductType == EProductType.Complement)).ToList();
                }
                else if (productTypeFilter == EProductTypeFilter.Classique)
                {
                    // Classique keeps Standard products only when they are not set-required.
                    products = products.Where(it => it.ProductType == EProductType.Standard && !it.IsSetRequired).ToList();
                }
                else
                {
                    // Any other filter value keeps every Standard product, set-required or not.
                    var productType = productTypeFilter.Value;
                    products = products.Where(it => it.ProductType == EProductType.Standard).ToList();
                }
            }

            // Lines come out in name order. The price is read through GetUnitPrice(priceType), so
            // the same product can carry different prices in calls with different price types.
            foreach (var product in products.OrderBy(it => it.Name))
            {
                ProductLine productLine = new ProductLine();

                productLine.ProductId = product.ProductId;
                productLine.Name = product.Name;
                productLine.IsStockBinding = product.IsStockBinding;
                productLine.StandardUnitSellPrice = product.GetUnitPrice(priceType);
                productLine.ProductCategoryName = product.ProductCategoryName;
                productLine.ProductSubCategoryName = product.ProductSubCategoryName;
                productLines.Add(productLine);
            }

            return productLines;
        }

        /// <summary>
        /// Plain lookup by configuration id in the configuration store.
        /// </summary>
        public static ProductConfiguration GetProductConfiguration(Guid productConfigurationId)
        {
            return Appx.Instance.Ref.ProductConfigurations.GetProductConfigurationById(productConfigurationId);
        }

        #endregion
    }
}
