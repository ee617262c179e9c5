/*
 * Carries optional product search criteria and a sort key, and moves both to and from JSON text
 * with Json.NET. ProductFilters holds nullable flags, enum selectors and text fragments, so any
 * criterion can be left unset. ProductOrderby holds a single Name. Each class pairs a static
 * Serialize with a static Deserialize. Because both classes are marked [DataContract], Json.NET
 * reads and writes only members marked [DataMember].
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Resources;
using System.Diagnostics.Contracts;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Brimera.Objects
{
    #region ProductFilters

    [DataContract]
    public class ProductFilters
    {
        /// <summary>
        /// Null or empty text yields null instead of an object. Malformed JSON makes Json.NET
        /// throw, and by default JSON members with no matching property are ignored.
        /// Serialize(null) produces the text null, which this method also turns back into null.
        /// </summary>
        public static ProductFilters Deserialize(string productFiltersInJson)
        {
            if (!string.IsNullOrEmpty(productFiltersInJson))
                return JsonConvert.DeserializeObject<ProductFilters>(productFiltersInJson);
            else
                return null;
        }

        public static string Serialize(ProductFilters productFilters)
        {
            return JsonConvert.SerializeObject(productFilters);
        }

        [DataMember]
        public string NameStartWith { get; set; }
        [DataMember]
        public bool? IsReadBalanceRequired { get; set; }
        [DataMember]
        public bool? IsBarCode { get; set; }
        [DataMember]
        public bool? IsAdjectiveRequired { get; set; }
        [DataMember]
        public bool? IsSetRequired { get; set; }
        [DataMember]
        public bool? IsCompositionRequired { get; set; }
        [DataMember]
        public bool? IsConfigurable { get; set; }
        [DataMember]
        public bool? IsPrintLocationAffected { get; set; }
        [DataMember]
        public bool? IsStockManagement { get; set; }

        /// <summary>
        /// Under Json.NET's default settings these enum members are written as numbers. Renaming
        /// enum values keeps stored text readable, but renumbering them changes what a stored
        /// filter selects.
        /// </summary>
        [DataMember]
        public EProductTypeFilter? ProductTypeFilter { get; set; }
        [DataMember]
        public EPrintLocation? PrintLocation { get; set; }

        [DataMember]
        public bool? IsSideDishRequired { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }

        [DataMember]
        public string ProductCategoryNameStartWith { get; set; }
        [DataMember]
        public string ProductSubCategoryNameStartWith { get; set; }

        [DataMember]
        public string Keywords { get; set; }
        [DataMember]
        public string BarCode { get; set; }

        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string BrandName { get; set; }
        [DataMember]
        public string SeasonName { get; set; }
        [DataMember]
        public string SeasonYear { get; set; }
        [DataMember]
        public string SizeName { get; set; }
        [DataMember]
        public string ColorName { get; set; }

        [DataMember]
        public Guid? ProductId { get; set; }

        [DataMember]
        public string AccountingAccountGroupCode { get; set; }

        [DataMember]
        public EProductPageType? ProductPageType { get; set; }

        [DataMember]
        public string GroupName { get; set; }

        [DataMember]
        public bool? IsLesserThanMinStock { get; set; }
    }
    #endregion

    #region ProductOrderby

    [DataContract]
    public class ProductOrderby
    {
        /// <summary>
        /// Follows the same rule as ProductFilters.Deserialize: null or empty text gives null, not
        /// an empty sort order.
        /// </summary>
        public static ProductOrderby Deserialize(string productOrderbyInJson)
        {
            if (!string.IsNullOrEmpty(productOrderbyInJson))
                return JsonConvert.DeserializeObject<ProductOrderby>(productOrderbyInJson);
            else
                return null;
        }

        public static string Serialize(ProductOrderby productOrderby)
        {
            return JsonConvert.SerializeObject(productOrderby);
        }
        [DataMember]
        public string Name { get; set; }
    }
    #endregion
}
