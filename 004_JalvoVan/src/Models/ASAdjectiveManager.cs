/*
 * Builds AdjectiveCategory objects, each a category name paired with the adjectives that
 * Appx.Instance.Ref.Adjectives returns for it. The categories come from a product's three
 * adjective category slots, from comma-separated category strings, or from the whole category
 * list. Every path ends in GetAdjectiveCategory, so each result makes its own lookup. The
 * productId methods read the product from ProductCache, while GetProductAdjectiveCategories takes
 * the product directly. The string overload of GetAdjectiveCategories decides how commas and "*"
 * are treated, and the product methods differ in whether they split slots, filter by required
 * flags or append the others category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimera.ApplicationObjects;
using Brimera.Objects;
using JalvoVan.Services.Dependency;

namespace JalvoVan.Models
{
    public static class ASAdjectiveManager
    {
        /// <summary>
        /// OthersCategory is what the comma-aware GetAdjectivesByCategory overload falls back to
        /// when the given category is blank.
        /// </summary>
        public const string CookingCategory = "CUISSON";
        public const string OthersCategory = "AUTRES";

        #region  Public methods

        /// <summary>
        /// Each non-empty product slot is passed whole to GetAdjectiveCategory, with no comma
        /// splitting and no "*" handling, so "GRILL,SAUCE" becomes one category with that full
        /// name. Adjective.CategoryOthers is appended whenever it is non-empty, even when the
        /// product is not cached; in that case it is the only entry.
        /// </summary>
        public static List<AdjectiveCategory> GetAdjectiveCategories(Guid productId)
        {
            List<AdjectiveCategory> results = new List<AdjectiveCategory>();
            if (Appx.Instance.Ref.Products.ProductCache.Contains(productId))
            {
                Product product = Appx.Instance.Ref.Products.ProductCache.GetInstance(productId);
                if (!string.IsNullOrEmpty(product.AdjectiveCategory))
                {
                    results.Add(GetAdjectiveCategory(product.AdjectiveCategory));
                }
                if (!string.IsNullOrEmpty(product.AdjectiveCategory2))
                {
                    results.Add(GetAdjectiveCategory(product.AdjectiveCategory2));
                }
                if (!string.IsNullOrEmpty(product.AdjectiveCategory3))
                {
                    results.Add(GetAdjectiveCategory(product.AdjectiveCategory3));
                }
            }
            if (!string.IsNullOrEmpty(Adjective.CategoryOthers))
            {
                results.Add(GetAdjectiveCategory(Adjective.CategoryOthers));
            }
            return results;
        }

        public static AdjectiveCategory GetAdjectiveCategory(string category)
        {
            AdjectiveCategory ac = new AdjectiveCategory();
            ac.Category = category;
            // ToList materialises the adjectives, so the category holds a list instead of a
            // deferred query.
            ac.Adjectives = Appx.Instance.Ref.Adjectives.GetAdjectivesByCategory(category).ToList();
            return ac;
        }

        public static IEnumerable<Adjective> GetAdjectivesByCategory(string category)
        {
            return Appx.Instance.Ref.Adjectives.GetAdjectivesByCategory(category);
        }

        /// <summary>
        /// Blank or whitespace input falls back to OthersCategory. With acceptComma only the first
        /// trimmed entry is used, so " GRILL , SAUCE" gives "GRILL". Without acceptComma the string
        /// is passed as is, commas included.
        /// </summary>
        public static IEnumerable<Adjective> GetAdjectivesByCategory(string category, bool acceptComma)
        {
            string cat = category;
            if (string.IsNullOrWhiteSpace(cat)) cat = OthersCategory;
            if (acceptComma && cat.Contains(","))
            {
                cat = cat.Split(',').First().Trim();
            }
            return Appx.Instance.Ref.Adjectives.GetAdjectivesByCategory(cat);
        }


        public static IEnumerable<Adjective> GetCookingAdjectives()
        {
            return Appx.Instance.Ref.Adjectives.GetCookingAdjectives();
        }

        public static IEnumerable<Adjective> GetOtherAdjectives()
        {
            return Appx.Instance.Ref.Adjectives.GetOtherAdjectives();
        }

       
        #endregion

        #region  Internals methods
        internal static IEnumerable<string> GetCategories(bool includeBracketCategories = true)
        {
            return Appx.Instance.Ref.Adjectives.GetCategories(includeBracketCategories);
        }

        /// <summary>
        /// Collects categories only from slots whose required flag is set. Each slot is split with
        /// the comma rule of GetAdjectiveCategories, and "*" entries are dropped because wildcards
        /// are off. When nothing is collected, including when the product is unknown, the result is
        /// the single Adjective.CategoryOthers category, so the list is never empty.
        /// </summary>
        internal static List<AdjectiveCategory> GetRequiredAdjectiveCategories(Guid productId)
        {
            List<AdjectiveCategory> results = new List<AdjectiveCategory>();
            if (Appx.Instance.Ref.Products.ProductCache.Contains(productId))
            {
                Product product = Appx.Instance.Ref.Products.ProductCache.GetInstance(productId);
                if (!string.IsNullOrEmpty(product.AdjectiveCategory) && product.IsAdjectiveRequired)
                {
                    results.AddRange(GetAdjectiveCategories(product.AdjectiveCategory, false));
                }
                if (!string.IsNullOrEmpty(product.AdjectiveCategory2) && product.IsAdjective2Required)
                {
                    results.AddRange(GetAdjectiveCategories(product.AdjectiveCategory2, false));
                }
                if (!string.IsNullOrEmpty(product.AdjectiveCategory3) && product.IsAdjective3Required)
                {
                    results.AddRange(GetAdjectiveCategories(product.AdjectiveCategory3, false));
                }
            }
            if (results.Count == 0)
            {
                results.Add(GetAdjectiveCategory(Adjective.CategoryOthers));
            }
            return results;
        }

        /// <summary>
        /// With withWildCard and a "*" anywhere in category, the string is otherwise ignored and
        /// every category from GetCategories(false) is returned, which leaves bracket categories
        /// out. Otherwise the string is split on commas without trimming, and blank entries and
        /// entries containing "*" are skipped: "GRILL,,*,SAUCE" yields GRILL and SAUCE. category
        /// must not be null when withWildCard is true, because Contains runs before any null check.
        /// </summary>
        public static List<AdjectiveCategory> GetAdjectiveCategories(string category, bool withWildCard = false)
        {
            List<AdjectiveCategory> results = new List<AdjectiveCategory>();
            if (withWildCard && category.Contains("*"))
            {
                IEnumerable<string> categories = GetCategories(false);
                foreach (string cat in categories)
                {
                    results.Add(GetAdjectiveCategory(cat));
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(category))
                {
                    string[] cats = category.Split(new char[] { ',' });
                    foreach (var cat in cats)
                    {
                        if (string.IsNullOrWhiteSpace(cat)) continue;
                        if (cat.Contains("*"))
                        {
                            continue;
                        }
                        results.Add(GetAdjectiveCategory(cat));
                    }
                }
            }
            return results;
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Gives one AdjectiveCategory per name from GetCategories. Unlike GetCategories, this
        /// overload leaves bracket categories out by default.
        /// </summary>
        internal static List<AdjectiveCategory> GetAdjectiveCategories(bool includeBracketCategories = false)
        {
            var results = new List<AdjectiveCategory>();
            var cats = GetCategories(includeBracketCategories);
            foreach (var cat in cats)
            {
                results.Add(GetAdjectiveCategory(cat));
            }
            return results;
        }
        #endregion

        /// <summary>
        /// All three non-empty slots go through GetAdjectiveCategories with the given wildcard
        /// mode, so a single wildcard slot can bring in every category, and duplicates between
        /// slots are kept. The others category is appended only when addCategoryOthers is set and
        /// no collected entry has exactly that Category name, compared case-sensitively with ==.
        /// </summary>
        internal static List<AdjectiveCategory> GetProductAdjectiveCategories(Product product, bool withWildCard = false, bool addCategoryOthers = false)
        {
            var categories = new List<AdjectiveCategory>();
            if (!string.IsNullOrEmpty(product.AdjectiveCategory))
            {
                categories.AddRange(GetAdjectiveCategories(product.AdjectiveCategory, withWildCard));
            }
            if (!string.IsNullOrEmpty(product.AdjectiveCategory2))
            {
                categories.AddRange(GetAdjectiveCategories(product.AdjectiveCategory2, withWildCard));
            }
            if (!string.IsNullOrEmpty(product.AdjectiveCategory3))
            {
                categories.AddRange(GetAdjectiveCategories(product.AdjectiveCategory3, withWildCard));
            }
            if (addCategoryOthers)
            {
                var alreadyAdded = false;
                foreach (var cat in categories)
                {
                    if (cat.Category == Adjective.CategoryOthers)
                    {
                        alreadyAdded = true; break;
                    }
                }
                if (!alreadyAdded) categories.Add(GetAdjectiveCategory(Adjective.CategoryOthers));
            }
            return categories;
        }

    }
}
