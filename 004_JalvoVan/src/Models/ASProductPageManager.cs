/*
 * Looks up product pages held in separate per-type caches under Appx.Instance.Ref.ProductPages.
 * GetObjectCacheManager maps a page type to its cache for listing, and GetProductPage searches the
 * caches one after another for a page id. GetNextStandardProductPage and
 * GetPreviousStandardProductPage step through the ring made of Standard and Alternate1 to
 * Alternate20. The side-dish helpers choose a page from the side-dish cache, by name or by page
 * index, and fall back to the first page there. The composition helpers find the first page of a
 * product's composition set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera;
using Brimera.Objects;
using JalvoVan.Caching;

namespace JalvoVan.Models
{
    public static class ASProductPageManager
    {
        #region Methods

        /// <summary>
        /// Returns every page in the cache picked for the type, with no filtering or ordering; the
        /// public overload adds those.
        /// </summary>
        private static IEnumerable<ProductPage> GetProductPages(EProductPageType pageType)
        {
            var cacheManager = GetObjectCacheManager(pageType);
            return cacheManager.GetInstances();
        }

        /// <summary>
        /// Results are ordered by PageIndex ascending, and with onlyVisible pages whose IsVisible
        /// is false are dropped. The LINQ query is deferred, so it only runs when the caller
        /// enumerates the result.
        /// </summary>
        public static IEnumerable<ProductPage> GetProductPages(EProductPageType pageType, bool onlyVisible)
        {
            var productPages = GetProductPages(pageType);
            

            if(onlyVisible)
                return productPages.Where(pp => pp.IsVisible).OrderBy(pp => pp.PageIndex);
            else
                return productPages.OrderBy(pp => pp.PageIndex);
        }

        /// <summary>
        /// Maps each listed page type to its own cache. Main uses StandardProductPageCache, and any
        /// value not matched falls back to that cache as well, so this method never returns null
        /// unless a cache property itself is null.
        /// </summary>
        static ObjectCacheManager<ProductPage> GetObjectCacheManager(EProductPageType productPageType)
        {
            ObjectCacheManager<ProductPage> objectCacheManager = null;
            // The comparisons run in order and stop at the first match. A new page type needs its
            // own branch here, or it will silently list the standard pages.
            if (productPageType == EProductPageType.SideDish)
                objectCacheManager = Appx.Instance.Ref.ProductPages.SideDishProductPageCache;
            else if (productPageType == EProductPageType.Set)
                objectCacheManager = Appx.Instance.Ref.ProductPages.SetProductPageCache;
            else if (productPageType == EProductPageType.DiscountVoucher)
                objectCacheManager = Appx.Instance.Ref.ProductPages.DiscountVoucherProductPageCache;
            else if (productPageType == EProductPageType.WithOrWithout)
                objectCacheManager = Appx.Instance.Ref.ProductPages.WithOrWithoutProductPageCache;
            else if (productPageType == EProductPageType.Main)
                objectCacheManager = Appx.Instance.Ref.ProductPages.StandardProductPageCache;
            else if (productPageType == EProductPageType.Alternate1)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate1ProductPageCache;
            else if (productPageType == EProductPageType.Alternate2)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate2ProductPageCache;
            else if (productPageType == EProductPageType.Alternate3)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate3ProductPageCache;
            else if (productPageType == EProductPageType.Alternate4)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate4ProductPageCache;
            else if (productPageType == EProductPageType.Alternate5)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate5ProductPageCache;
            else if (productPageType == EProductPageType.Alternate6)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate6ProductPageCache;
            else if (productPageType == EProductPageType.Alternate7)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate7ProductPageCache;
            else if (productPageType == EProductPageType.Alternate8)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate8ProductPageCache;
            else if (productPageType == EProductPageType.Alternate9)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate9ProductPageCache;
            else if (productPageType == EProductPageType.Alternate10)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate10ProductPageCache;
            else if (productPageType == EProductPageType.Alternate11)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate11ProductPageCache;
            else if (productPageType == EProductPageType.Alternate12)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate12ProductPageCache;
            else if (productPageType == EProductPageType.Alternate13)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate13ProductPageCache;
            else if (productPageType == EProductPageType.Alternate14)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate14ProductPageCache;
            else if (productPageType == EProductPageType.Alternate15)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate15ProductPageCache;
            else if (productPageType == EProductPageType.Alternate16)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate16ProductPageCache;
            else if (productPageType == EProductPageType.Alternate17)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate17ProductPageCache;
            else if (productPageType == EProductPageType.Alternate18)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate18ProductPageCache;
            else if (productPageType == EProductPageType.Alternate19)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate19ProductPageCache;
            else if (productPageType == EProductPageType.Alternate20)
                objectCacheManager = Appx.Instance.Ref.ProductPages.Alternate20ProductPageCache;
            else
                objectCacheManager = Appx.Instance.Ref.ProductPages.StandardProductPageCache;
            return objectCacheManager;
        }

        /// <summary>
        /// Searches only the modifier cache. It checks Contains before GetInstance, so an unknown
        /// id gives null instead of reaching GetInstance.
        /// </summary>
        public static ProductPage GetProductModifierPage(Guid productPageId)
        {
            if (Appx.Instance.Ref.ProductPages.ProductModifierPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.ProductModifierPageCache.GetInstance(productPageId);
            else
                return null;
        }
        /// <summary>
        /// Searches the caches in a fixed order and returns the first hit. The order is Standard,
        /// SideDish, ProductModifier, Alternate1 to Alternate4, Set, DiscountVoucher,
        /// WithOrWithout, then Alternate5 to Alternate20. If an id sits in more than one cache, the
        /// earlier cache wins. An id found in none of them gives null.
        /// </summary>
        public static ProductPage GetProductPage(Guid productPageId)
        {
            // Each branch guards GetInstance with Contains, so GetInstance is only called on a
            // cache that reports holding the id.
            if (Appx.Instance.Ref.ProductPages.StandardProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.StandardProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.SideDishProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.SideDishProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.ProductModifierPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.ProductModifierPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate1ProductPageCache.Contains(productPageId))
                    return Appx.Instance.Ref.ProductPages.Alternate1ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate2ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate2ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate3ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate3ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate4ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate4ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.SetProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.SetProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.DiscountVoucherProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.DiscountVoucherProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.WithOrWithoutProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.WithOrWithoutProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate5ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate5ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate6ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate6ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate7ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate7ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate8ProductPageCache.Contains(productPageId))
                    return Appx.Instance.Ref.ProductPages.Alternate8ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate9ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate9ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate10ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate10ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate11ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate11ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate12ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate12ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate13ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate13ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate14ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate14ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate15ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate15ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate16ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate16ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate17ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate17ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate18ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate18ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate19ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate19ProductPageCache.GetInstance(productPageId);
            else if (Appx.Instance.Ref.ProductPages.Alternate20ProductPageCache.Contains(productPageId))
                return Appx.Instance.Ref.ProductPages.Alternate20ProductPageCache.GetInstance(productPageId);
            else
                return null;
        }

        /// <summary>
        /// The callback runs synchronously before this method returns, with the page or null and an
        /// exception argument that is always null.
        /// </summary>
        public static void GetProductPage(Action<ProductPage, Exception> callback, Guid productPageId)
        {
            callback(GetProductPage(productPageId), null);
        }

        /// <summary>
        /// Steps forward around a ring of 21 values: Standard, Alternate1, Alternate2 and so on up
        /// to Alternate20, then back to Standard. Any value outside that ring, such as SideDish or
        /// Set, also gives Standard.
        /// </summary>
        public static EProductPageType GetNextStandardProductPage(EProductPageType productPageType)
        {
            // For example, Standard gives Alternate1, Alternate7 gives Alternate8, and Alternate20
            // wraps back to Standard.
            if (productPageType == EProductPageType.Standard)
                return EProductPageType.Alternate1;
            else if (productPageType == EProductPageType.Alternate1)
                return EProductPageType.Alternate2;
            else if (productPageType == EProductPageType.Alternate2)
                return EProductPageType.Alternate3;
            else if (productPageType == EProductPageType.Alternate3)
                return EProductPageType.Alternate4;
            else if (productPageType == EProductPageType.Alternate4)
                return EProductPageType.Alternate5;
            else if (productPageType == EProductPageType.Alternate5)
                return EProductPageType.Alternate6;
            else if (productPageType == EProductPageType.Alternate6)
                return EProductPageType.Alternate7;
            else if (productPageType == EProductPageType.Alternate7)
                return EProductPageType.Alternate8;
            else if (productPageType == EProductPageType.Alternate8)
                return EProductPageType.Alternate9;
            else if (productPageType == EProductPageType.Alternate9)
                return EProductPageType.Alternate10;
            else if (productPageType == EProductPageType.Alternate10)
                return EProductPageType.Alternate11;
            else if (productPageType == EProductPageType.Alternate11)
                return EProductPageType.Alternate12;
            else if (productPageType == EProductPageType.Alternate12)
                return EProductPageType.Alternate13;
            else if (productPageType == EProductPageType.Alternate13)
                return EProductPageType.Alternate14;
            else if (productPageType == EProductPageType.Alternate14)
                return EProductPageType.Alternate15;
            else if (productPageType == EProductPageType.Alternate15)
                return EProductPageType.Alternate16;
            else if (productPageType == EProductPageType.Alternate16)
                return EProductPageType.Alternate17;
            else if (productPageType == EProductPageType.Alternate17)
                return EProductPageType.Alternate18;
            else if (productPageType == EProductPageType.Alternate18)
                return EProductPageType.Alternate19;
            else if (productPageType == EProductPageType.Alternate19)
                return EProductPageType.Alternate20;
            else if (productPageType == EProductPageType.Alternate20)
                return EProductPageType.Standard;
            else
                return EProductPageType.Standard;
        }

        /// <summary>
        /// Steps backward around the same 21-value ring. It undoes GetNextStandardProductPage for
        /// every value on the ring: Next(Alternate20) is Standard and Previous(Standard) is
        /// Alternate20. Values off the ring give Standard.
        /// </summary>
        public static EProductPageType GetPreviousStandardProductPage(EProductPageType productPageType)
        {
            if (productPageType == EProductPageType.Standard)
                return EProductPageType.Alternate20;
            else if (productPageType == EProductPageType.Alternate1)
                return EProductPageType.Standard;
            else if (productPageType == EProductPageType.Alternate2)
                return EProductPageType.Alternate1;
            else if (productPageType == EProductPageType.Alternate3)
                return EProductPageType.Alternate2;
            else if (productPageType == EProductPageType.Alternate4)
                return EProductPageType.Alternate3;
            else if (productPageType == EProductPageType.Alternate5)
                return EProductPageType.Alternate4;
            else if (productPageType == EProductPageType.Alternate6)
                return EProductPageType.Alternate5;
            else if (productPageType == EProductPageType.Alternate7)
                return EProductPageType.Alternate6;
            else if (productPageType == EProductPageType.Alternate8)
                return EProductPageType.Alternate7;
            else if (productPageType == EProductPageType.Alternate9)
                return EProductPageType.Alternate8;
            else if (productPageType == EProductPageType.Alternate10)
                return EProductPageType.Alternate9;
            else if (productPageType == EProductPageType.Alternate11)
                return EProductPageType.Alternate10;
            else if (productPageType == EProductPageType.Alternate12)
                return EProductPageType.Alternate11;
            else if (productPageType == EProductPageType.Alternate13)
                return EProductPageType.Alternate12;
            else if (productPageType == EProductPageType.Alternate14)
                return EProductPageType.Alternate13;
            else if (productPageType == EProductPageType.Alternate15)
                return EProductPageType.Alternate14;
            else if (productPageType == EProductPageType.Alternate16)
                return EProductPageType.Alternate15;
            else if (productPageType == EProductPageType.Alternate17)
                return EProductPageType.Alternate16;
            else if (productPageType == EProductPageType.Alternate18)
                return EProductPageType.Alternate17;
            else if (productPageType == EProductPageType.Alternate19)
                return EProductPageType.Alternate18;
            else if (productPageType == EProductPageType.Alternate20)
                return EProductPageType.Alternate19;
            else
                return EProductPageType.Standard;
        }

        /// <summary>
        /// Chooses the side-dish page for a product. If the product names no side-dish page (null
        /// or empty), the page with PageIndex 1 is used; otherwise the page is chosen by name.
        /// Either way the result falls back to the first side-dish page, and it is null only when
        /// the side-dish cache is empty.
        /// </summary>
        internal static ProductPage GetExtraProductPage(Product product)
        {
            var extraProductPageName = product.SideDishProductPageName;
            // An empty name is treated the same as a missing one, so it goes to the page-index
            // lookup, not the name lookup.
            if(string.IsNullOrEmpty(extraProductPageName))
            {
                return GetSideDishProductPage();
            }
            else{
                return GetExtraProductPage(extraProductPageName);
            }
        }        

        /// <summary>
        /// Linear scan of the side-dish cache for the first page whose Name equals the given name
        /// exactly; the == comparison is ordinal and case-sensitive.
        /// </summary>
        static ProductPage GetExtraProductPage(string extraProductPageName)
        {
            ProductPage extraProductPage = null;
            // When the cache is empty the scan and the fallback are both skipped, so null is
            // returned; this guard keeps First() from throwing on an empty sequence.
            if (Appx.Instance.Ref.ProductPages.SideDishProductPageCache.Count > 0)
            {
                foreach (var productPage in Appx.Instance.Ref.ProductPages.SideDishProductPageCache.GetInstances())
                {
                    // Stops at the first match, so when several pages share a name, the one
                    // enumerated first is returned.
                    if (productPage.Name == extraProductPageName)
                    {
                        extraProductPage = productPage;
                        break;
                    }
                }

                // No page matched the name, so the first page in enumeration order is used in its
                // place.
                if (extraProductPage == null)
                    extraProductPage = Appx.Instance.Ref.ProductPages.SideDishProductPageCache.GetInstances().First();
            }
            return extraProductPage;
        }
        
        /// <summary>
        /// Picks the side-dish page whose PageIndex is 1, falling back to the first page in
        /// enumeration order, or null when the cache is empty.
        /// </summary>
        static ProductPage GetSideDishProductPage()
        {
            ProductPage extraProductPage = null;
            if (Appx.Instance.Ref.ProductPages.SideDishProductPageCache.Count > 0)
            {
                foreach (var productPage in Appx.Instance.Ref.ProductPages.SideDishProductPageCache.GetInstances())
                {
                    // Only a PageIndex of exactly 1 counts. The fallback takes enumeration order,
                    // not the lowest PageIndex, so it may return a page other than the
                    // lowest-indexed one.
                    if (productPage.PageIndex == 1)
                    {
                        extraProductPage = productPage;
                        break;
                    }
                }

                if (extraProductPage == null)
                    extraProductPage = Appx.Instance.Ref.ProductPages.SideDishProductPageCache.GetInstances().First();
            }
            return extraProductPage;
        }

        /// <summary>
        /// Returns the page behind the first ProductSetPage of the product's composition set, found
        /// through GetProductPage across all page caches. It returns null when the product has no
        /// composition set, when the set has no pages, or when that first page id is in no cache.
        /// </summary>
        internal static ProductPage GetCompoProductPage(Product product)
        {
            ProductPage productPage = null;
            // Checks the composition cache before GetInstance, keyed by the product id.
            if(Appx.Instance.Ref.ProductSets.CompositionProductSetInCachesCache.Contains(product.ProductId))
            {
                var productSetPages = Appx.Instance.Ref.ProductSets.CompositionProductSetInCachesCache.GetInstance(product.ProductId).ProductSetPages;
                                
                // The loop breaks after one pass, so only the first ProductSetPage in enumeration
                // order is used and the rest are ignored.
                foreach(var productSetPage in productSetPages)
                {
                    productPage = GetProductPage(productSetPage.ProductPageId);
                    break;
                }
            }            
            return productPage;
        }

        /// <summary>
        /// Same selection as GetCompoProductPage but returns the ProductSetPage entry itself,
        /// without resolving it to a page. It is null when the product has no composition set or
        /// the set has no pages.
        /// </summary>
        internal static ProductSetPage GetCompoProductSetPage(Product product)
        {
            ProductSetPage productPage = null;
            if(Appx.Instance.Ref.ProductSets.CompositionProductSetInCachesCache.Contains(product.ProductId))
            {
                var productSetPages = Appx.Instance.Ref.ProductSets.CompositionProductSetInCachesCache.GetInstance(product.ProductId).ProductSetPages;
                                
                // Takes only the first entry in enumeration order, the same entry
                // GetCompoProductPage resolves, as long as ProductSetPages enumerates in the same
                // order each time.
                foreach(var productSetPage in productSetPages)
                {
                    productPage = productSetPage;
                    break;
                }
            }            
            return productPage;
        }        
        
        #endregion
    }
}
