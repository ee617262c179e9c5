/*
 * Bundles a last-modified timestamp with arrays of products, recipes, recipe products, pages,
 * sets, set pages, items and configurations into one serializable object. It has no logic of its
 * own.
 */
using System;
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductKeyboardExport
    {
        /// <summary>
        /// Leaves every array null, so consumers must allow for an empty export where nothing was
        /// assigned.
        /// </summary>
        public ProductKeyboardExport()
        {
        }
        [DataMember]
        public DateTime xLastModifiedDate { get; set; }
        [DataMember]
        public Product[] Products { get; set; }
        [DataMember]
        public Recipe[] Recipes { get; set; }
        [DataMember]
        public RecipeProduct[] RecipeProducts { get; set; }

        [DataMember]
        public ProductPage[] ProductPages { get; set; }
        [DataMember]
        public ProductSet[] ProductSets { get; set; }
        [DataMember]
        public ProductSetPage[] ProductSetPages { get; set; }
        [DataMember]
        public ProductItem[] ProductItems { get; set; }

        [DataMember]
        public ProductConfiguration[] ProductConfigurations { get; set; }
    }
}
