/*
 * Defines the three fixed accounting groups a product can belong to, and lookups that map a stored
 * code or a shown name back to one of these shared instances.
 */
using System.Collections.Generic;

namespace Brimera.Objects
{
    /// <summary>
    /// Groupes comptables d'un produit : marchandise (achat revendu), produit (fabriqué) ou
    /// service. Un code ou un nom inconnu donne GOOD.
    /// </summary>
    public class ProductAccountingAccountGroup
    {
        /// <summary>
        /// The lookups hand out these same instances, so writing to their settable properties
        /// changes them for every caller.
        /// </summary>
        public static readonly ProductAccountingAccountGroup GOOD = new ProductAccountingAccountGroup { AccountingAccountGroupCode = "GOOD", Name = "MARCHANDISE" };
        public static readonly ProductAccountingAccountGroup PRODUCT = new ProductAccountingAccountGroup { AccountingAccountGroupCode = "PRODUCT", Name = "PRODUIT" };
        public static readonly ProductAccountingAccountGroup SERVICE = new ProductAccountingAccountGroup { AccountingAccountGroupCode = "SERVICE", Name = "SERVICE" };

        public static IEnumerable<ProductAccountingAccountGroup> ProductAccountingAccountGroups
        {
            // A new array is built on each call, so callers cannot replace entries of the shared
            // set; the order is GOOD, PRODUCT, SERVICE.
            get { return new[] { GOOD, PRODUCT, SERVICE }; }
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "PRODUCT" gives PRODUCT, while "product" or null
        /// falls through to GOOD.
        /// </summary>
        public static ProductAccountingAccountGroup GetByCode(string code)
        {
            foreach (var g in ProductAccountingAccountGroups)
                if (g.AccountingAccountGroupCode == code)
                    return g;
            return GOOD;
        }

        public static ProductAccountingAccountGroup GetByName(string name)
        {
            foreach (var g in ProductAccountingAccountGroups)
                if (g.Name == name)
                    return g;
            return GOOD;
        }

        public string AccountingAccountGroupCode { get; set; }
        public string Name { get; set; }
    }
}
