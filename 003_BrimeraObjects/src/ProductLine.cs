/*
 * Represents one product for catalog and stock listings and derives display and stock figures from
 * its stored fields. Serialized members hold identity, pricing, a tax rate, stock quantities,
 * thresholds, print routing and a packed integer of flags. Read-only properties compute the price
 * without tax, remaining quantity, refill amount, stock level and formatted strings from those
 * fields. Several booleans are views onto xFlags through ProductFlagsHelper, and writing one of
 * them rewrites the whole xFlags value. ProductLineComparer treats lines as equal by name, and
 * ProductLineResult carries an array of lines with totals.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Resources;
using System.Diagnostics.Contracts;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    #region ProductLine

    [DataContract]
    public class ProductLine : IProductInStockLine
    {
        public ProductLine()
        {
        }

        [DataMember]
        public string AdditionalProperties { get; set; }
        [DataMember]
        public DateTime xModifiedDate { get; set; }
        [DataMember]
        public DateTime ModifiedDate { get; set; }
        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public Guid ProductId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Family { get; set; }
        [DataMember]
        public string InternalCode { get; set; }
        [DataMember]
        public string BarCode { get; set; }
        [DataMember]
        public string NameAlias1 { get; set; }
        [DataMember]
        public string NameAlias2 { get; set; }
        [DataMember]
        public string BackColor { get; set; }
        [DataMember]
        public string ForeColor { get; set; }

        [DataMember]
        public double? TaxRate { get; set; }
        /// <summary>
        /// A rate of 0 is returned as null, so a display hides a zero rate the same way it hides a
        /// missing one.
        /// </summary>
        public double? DisplayTaxRate { get { return (TaxRate.HasValue && TaxRate.Value != 0) ? TaxRate.Value : default(double?); } }

        /// <summary>
        /// Tax is the gross price minus the price without tax. With a price of 12 and TaxRate 0.2,
        /// 12 - 10 gives 2. The result is null when no rate is set.
        /// </summary>
        public decimal? TaxAmount { get { return (TaxRate.HasValue) ? (StandardUnitSellPrice - StandardUnitSellPriceWoTax.Value) : default(decimal?); } }
        [DataMember]
        public decimal? UnitCostPriceTaxExcluding { get; set; }
        [DataMember]
        public decimal StandardUnitSellPrice { get; set; }
		/// <summary>
		/// Divides the tax-inclusive price by 1 + rate, so TaxRate is a fraction: 12 / 1.2 gives
		/// 10. The double rate is converted to decimal first, so the result stays decimal.
		/// </summary>
		public decimal? StandardUnitSellPriceWoTax { get { return (TaxRate.HasValue) ? (StandardUnitSellPrice / (1 + (decimal)TaxRate.Value)) : default(decimal?); } }
        [DataMember]
        public decimal LowUnitSellPrice { get; set; }
        [DataMember]
        public decimal HighUnitSellPrice { get; set; }
        [DataMember]
        public decimal SetUnitSellPrice { get; set; }

        [DataMember]
        public string ProductSubCategoryName { get; set; }
        [DataMember]
        public string ProductCategoryName { get; set; }
        [DataMember]
        public string ImageSource { get; set; }
        [DataMember]
        public string UpcCode { get; set; }

        [DataMember]
        public bool IsFree { get; set; }
        [DataMember]
        public bool IsAdjectiveRequired { get; set; }
        [DataMember]
        public bool IsAdjective2Required { get; set; }
        [DataMember]
        public bool IsAdjective3Required { get; set; }
        [DataMember]
        public string AdjectiveCategory { get; set; }
        [DataMember]
        public string AdjectiveCategory2 { get; set; }
        [DataMember]
        public string AdjectiveCategory3 { get; set; }
        [DataMember]
        public bool IsCompositionRequired { get; set; }
        [DataMember]
        public bool IsSetRequired { get; set; }
        [DataMember]
        public bool IsStockBinding { get; set; }
        [DataMember]
        public bool IsReadBalanceRequired { get; set; }
        [DataMember]
        public bool IsUsedForGuestCount { get; set; }
        [DataMember]
        public bool IsSideDishRequired { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string PricingPerQtyRulesString { get; set; }
        [DataMember]
        public string ExtraS1 { get; set; }

        /// <summary>
        /// True for any non-empty rule string; the rules themselves are not parsed here.
        /// </summary>
        public bool HasPricingPerQty { get { return !string.IsNullOrEmpty(PricingPerQtyRulesString); } }
        [DataMember]
        public int? GuestValue { get; set; }

		[DataMember]
		public int InProductPageCount { get; set; }

		[DataMember]
        public decimal? QtyInStock { get; set; }
        [DataMember]
        public decimal? PendingOrdersQty { get; set; }

        [DataMember]
        public EPrintLocation PrintLocations { get; set; }

        [DataMember]
        public string AccountingAccountGroupCode { get; set; }

        [DataMember]
        public EProductStatus ProductStatus { get; set; }
        [DataMember]
        public EProductType ProductType { get; set; }

        [DataMember]
        public string GroupName { get; set; }

        [DataMember]
        public int? ExtraI1 { get; set; }
        /// <summary>
        /// Reads ExtraI1 under another name. There is no setter, so writes go through ExtraI1.
        /// </summary>
        public int? FidSellValue { get { return ExtraI1; } }
        [DataMember]
        public int? FidValue { get; set; }
        /// <summary>
        /// Exposes FidValue, which is stored in hundredths, as a coefficient: FidValue 125 reads as
        /// 1.25.
        /// </summary>
        public double? FidCoeff
        {
            get
            {
                if (!FidValue.HasValue)
                {
                    return default(double?);
                }
                else
                {
                    return FidValue.Value / 100.0;
                }
            }
            set
            {
                if (!value.HasValue)
                {
                    FidValue = default(int?);
                }
                else
                {
                    // Scaling through decimal and casting to int truncates toward zero, so 1.257
                    // becomes 125 and reads back as 1.25. Values too large for int make the cast
                    // throw OverflowException.
                    FidValue = (int)((decimal)value.Value * 100);
                }
            }
        }
        public bool UseFidCoeff
        {
            get { return xFlags.HasValue ? ProductFlagsHelper.GetUseFidCoeff((EProductFlags)xFlags.Value) : false; }
            // A null xFlags is treated as zero before the bit is changed, so setting this property
            // always leaves xFlags with a value, even when setting false.
            set { xFlags = (int)ProductFlagsHelper.SetUseFidCoeff((EProductFlags)xFlags.GetValueOrDefault(), value); }
        }

        [DataMember]
        public int? ExtraI2 { get; set; }
        /// <summary>
        /// Any ExtraI2 value, including 0, marks configuration as required; only null clears it.
        /// </summary>
        public bool IsConfigurationRequired { get { return (ExtraI2 != null); } }
        public bool IsModifierRequired { get { return xFlags.HasValue ? ProductFlagsHelper.GetIsModifierRequired((EProductFlags)xFlags.Value) : false; } }
        public bool IsAttachedProduct { get { return xFlags.HasValue ? ProductFlagsHelper.GetIsAttachedProduct((EProductFlags)xFlags.Value) : false; } }
        public bool IsSendStatusToReady { get { return xFlags.HasValue ? ProductFlagsHelper.GetIsSendStatusToReady((EProductFlags)xFlags.Value) : false; } }

        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SeasonName { get; set; }
        [DataMember]
        public string SeasonYear { get; set; }
        [DataMember]
        public string BrandName { get; set; }
        [DataMember]
        public Guid? BrandId { get; set; }
        [DataMember]
        public Guid? RecipeId { get; set; }

        [DataMember]
        public decimal? MaxLevel { get; set; }
        [DataMember]
        public decimal? LowLevel { get; set; }
        [DataMember]
        public int? LowLevelAction { get; set; }
        /// <summary>
        /// Maps the code to its name through LowLevelActionObject.GetByCode, and returns null when
        /// no action code is set.
        /// </summary>
        public string LowLevelActionString { get { if (LowLevelAction != null) { return LowLevelActionObject.GetByCode(LowLevelAction.Value).Name; } else { return null; } } }
        [DataMember]
        public int? OutOfStockAction { get; set; }
        [DataMember]
        public decimal? LastInventoryQty { get; set; }
        [DataMember]
        public DateTime? LastInventoryDate { get; set; }
        [DataMember]
        public decimal? LastLastInventoryQty { get; set; }
        [DataMember]
        public DateTime? LastLastInventoryDate { get; set; }

        /// <summary>
        /// Subtracts pending orders from stock and treats a missing pending quantity as none: 10 in
        /// stock and 3 pending gives 7. The result is null whenever QtyInStock is null.
        /// </summary>
        public decimal? RemainingQty { get { return (QtyInStock.HasValue) ? ((PendingOrdersQty.HasValue) ? (QtyInStock.Value - PendingOrdersQty.Value) : QtyInStock.Value) : default(decimal?); } }

        public string RemainingQtyString
        {
            get
            {
                if (RemainingQty.HasValue)
                {
                    // With positive pending orders, the text is pending/remaining followed by the
                    // unit; 3 pending and 7 remaining give "3/7" and the unit. Otherwise only
                    // QtyInStock is shown. The 0.### format keeps up to three decimals and drops
                    // trailing zeros.
                    if (PendingOrdersQty.HasValue && PendingOrdersQty.Value > 0)
                        return string.Format("{0:0.###}/{1:0.###} {2}", PendingOrdersQty.Value, RemainingQty.Value, DisplayedUnitCode);
                    else
                        return string.Format("{0:0.###} {1}", QtyInStock.Value, DisplayedUnitCode);
                }
                else
                    return null;
            }
        }
        public string LastInventoryQtyString
        {
            get
            {
                if (LastInventoryQty.HasValue)
                    return string.Format("{0:0.###} {1}", LastInventoryQty.Value, DisplayedUnitCode);
                else
                    return null;
            }
        }
        public string LastLastInventoryQtyString
        {
            get
            {
                if (LastLastInventoryQty.HasValue)
                    return string.Format("{0:0.###} {1}", LastLastInventoryQty.Value, DisplayedUnitCode);
                else
                    return null;
            }
        }

        public string QtyToRefillString
        {
            get
            {
                decimal qty = QtyToRefill;
                // Zero or negative refill amounts give null. The unit label is chosen for the
                // refill quantity, not for the stock quantity.
                if (qty > 0)
                    return string.Format("{0:0.###} {1} à recaver", qty, Brimera.Objects.UnitCode.GetDisplayCode(UnitCode, qty));
                else
                    return null;
            }
        }
        public decimal QtyToRefill
        {
            get
            {
                // A refill amount is computed only when MaxLevel is positive. Without LowLevel it
                // is MaxLevel minus stock, which goes negative when stock exceeds MaxLevel. With
                // LowLevel it tops up only below the threshold: MaxLevel 20, LowLevel 5 and stock
                // 3 give 17, while stock 6 gives 0. Unknown stock counts as empty, so the result
                // is MaxLevel.
                if (MaxLevel.HasValue && MaxLevel.Value > 0)
                {
                    if (LowLevel == null)
                    {
                        if (QtyInStock == null)
                            return MaxLevel.Value;
                        else
                            return MaxLevel.Value - QtyInStock.Value;
                    }
                    else
                    {
                        if (QtyInStock == null)
                            return MaxLevel.Value;
                        else
                        {
                            if (QtyInStock.Value < LowLevel.Value)
                                return MaxLevel.Value - QtyInStock.Value;
                            else
                                return 0;
                        }
                    }
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Both totals are null when QtyInStock is null, and the cost total also needs a cost
        /// price.
        /// </summary>
        public decimal? TotalCostPriceTaxExcluding { get { return (UnitCostPriceTaxExcluding != null && QtyInStock != null) ? UnitCostPriceTaxExcluding.Value * QtyInStock.Value : default(decimal?); } }

        public decimal? TotalSellPrice { get { return (QtyInStock != null) ? StandardUnitSellPrice * QtyInStock.Value : default(decimal?); } }

        public EStockLevel StockLevel
        {
            get
            {
                // The level is based on RemainingQty, so pending orders lower it, while
                // QtyToRefill looks at QtyInStock. A missing LowLevel counts as 0, which leaves
                // only OutOfStock or Normal. Remaining 0 or less is OutOfStock; remaining 4 with
                // LowLevel 5 is Low; remaining 7 is Normal.
                if (RemainingQty == null)
                {
                    return EStockLevel.Null;
                }
                else
                {
                    if (RemainingQty.Value <= 0)
                        return EStockLevel.OutOfStock;
                    else if (RemainingQty.Value <= LowLevel.GetValueOrDefault())
                        return EStockLevel.Low;
                    else
                        return EStockLevel.Normal;
                }
            }
        }

        [DataMember]
        public bool IsConfigurable { get; set; }

        [DataMember]
        public string UnitCode { get; set; }

        [DataMember]
        public int? AffectedLevel { get; set; }

        /// <summary>
        /// Holds the packed flag bits that UseFidCoeff, PrintProductVoucher, OffSales,
        /// IsModifierRequired, IsAttachedProduct and IsSendStatusToReady read through
        /// ProductFlagsHelper. When it is null, each of those getters returns false.
        /// </summary>
        [DataMember]
        public int? xFlags { get; set; }

        public bool PrintProductVoucher
        {
            get { return xFlags.HasValue ? ProductFlagsHelper.GetPrintProductVoucher((EProductFlags)xFlags.Value) : false; }
            set { xFlags = (int)ProductFlagsHelper.SetPrintProductVoucher((EProductFlags)xFlags.GetValueOrDefault(), value); }
        }
        public bool OffSales
        {
			get { return xFlags.HasValue ? ProductFlagsHelper.GetOffSales((EProductFlags)xFlags.Value) : false; }
			set { xFlags = (int)ProductFlagsHelper.SetOffSales((EProductFlags)xFlags.GetValueOrDefault(), value); }
		}

        [DataMember]
        public decimal? Duration { get; set; }

        // Bar Printer 4
        public bool IsPrintOnBarPrinter1 { get { return (PrintLocations & EPrintLocation.BarPrinter1) == EPrintLocation.BarPrinter1; } }
        /// <summary>
        /// Each of these tests is true only when every bit of its flag is set in PrintLocations, so
        /// a combined value reports true for each printer it includes.
        /// </summary>
        public bool IsPrintOnBarPrinter2 { get { return (PrintLocations & EPrintLocation.BarPrinter2) == EPrintLocation.BarPrinter2; } }
        public bool IsPrintOnBarPrinter3 { get { return (PrintLocations & EPrintLocation.BarPrinter3) == EPrintLocation.BarPrinter3; } }
        public bool IsPrintOnBarPrinter4 { get { return (PrintLocations & EPrintLocation.BarPrinter4) == EPrintLocation.BarPrinter4; } }
        // Kitchen Printer 4
        public bool IsPrintOnKitchenPrinter1 { get { return (PrintLocations & EPrintLocation.KitchenPrinter1) == EPrintLocation.KitchenPrinter1; } }
        public bool IsPrintOnKitchenPrinter2 { get { return (PrintLocations & EPrintLocation.KitchenPrinter2) == EPrintLocation.KitchenPrinter2; } }
        public bool IsPrintOnKitchenPrinter3 { get { return (PrintLocations & EPrintLocation.KitchenPrinter3) == EPrintLocation.KitchenPrinter3; } }
        public bool IsPrintOnKitchenPrinter4 { get { return (PrintLocations & EPrintLocation.KitchenPrinter4) == EPrintLocation.KitchenPrinter4; } }
        // Prepa Printer 4
        public bool IsPrintOnPrepaPrinter1 { get { return (PrintLocations & EPrintLocation.PrepaPrinter1) == EPrintLocation.PrepaPrinter1; } }
        public bool IsPrintOnPrepaPrinter2 { get { return (PrintLocations & EPrintLocation.PrepaPrinter2) == EPrintLocation.PrepaPrinter2; } }
        public bool IsPrintOnPrepaPrinter3 { get { return (PrintLocations & EPrintLocation.PrepaPrinter3) == EPrintLocation.PrepaPrinter3; } }
        public bool IsPrintOnPrepaPrinter4 { get { return (PrintLocations & EPrintLocation.PrepaPrinter4) == EPrintLocation.PrepaPrinter4; } }

        public bool HasRecipe { get { return RecipeId != null; } }

        /// <summary>
        /// Passes QtyInStock so that UnitCode.GetDisplayCode can choose the label according to the
        /// quantity; the refill text passes the refill quantity instead.
        /// </summary>
        public string DisplayedUnitCode { get { return Brimera.Objects.UnitCode.GetDisplayCode(this.UnitCode, this.QtyInStock); } }

        public string DisplayedCategories
        {
            get
            {
                // Null parts concatenate as empty text, so the separators always appear. Text of
                // 42 characters or more is cut to 42 and gets "...", so a 42-character string
                // comes back as 45 characters.
                string temp = ProductCategoryName + " / " + ProductSubCategoryName + " " + Family;
                if (temp.Length < 42)
                    return temp;
                else
                    return temp.Substring(0, 42) + "...";
            }
        }
        public string DisplayedSmallCategories
        {
            get
            {
                // Uses the same layout, cut at 14 characters plus "...".
                string temp = ProductCategoryName + " / " + ProductSubCategoryName + " " + Family;
                if (temp.Length < 14)
                    return temp;
                else
                    return temp.Substring(0, 14) + "...";
            }
        }
        /// <summary>
        /// Null codes become empty text, so a line with no barcode shows its internal code followed
        /// by "-".
        /// </summary>
        public string DisplayedBarCodes { get { return InternalCode + "-" + BarCode; } }
        public string DisplayedSeason { get { return SeasonName + " " + SeasonYear; } }

		/// <summary>
		/// These virtual display strings let derived lines replace the text shown for name, unit
		/// and quantity. A null quantity shows as empty text.
		/// </summary>
		public virtual string NameString => Name;

		public virtual string UnitCodeString => DisplayedUnitCode;

		public virtual string QtyInStockString => QtyInStock.HasValue ? QtyInStock.Value.ToString("0.###") : string.Empty;
	}

	public class ProductLineComparer : IEqualityComparer<ProductLine>
    {
        /// <summary>
        /// Equality rests on Name alone, so lines with different ProductId values but the same name
        /// count as duplicates, for example in Distinct. GetHashCode calls Name.GetHashCode, so a
        /// null Name throws NullReferenceException there, and null lines throw in both methods.
        /// </summary>
        public bool Equals(ProductLine x, ProductLine y)
        {
            return x.Name == y.Name;
        }

        public int GetHashCode(ProductLine obj)
        {
            return obj.Name.GetHashCode();
        }
    }

    /// <summary>
    /// Carries an array of lines together with totals and counts set by whoever fills the object;
    /// nothing here derives them from ProductLines.
    /// </summary>
    [DataContract]
    public class ProductLineResult
    {
        [DataMember]
        public ProductLine[] ProductLines { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public decimal? TotalCostPriceTaxExcluding { get; set; }
        [DataMember]
        public decimal? TotalSellPrice { get; set; }
        [DataMember]
        public decimal? QtyInStock { get; set; }
        [DataMember]
        public int TotalInaccessible { get; set; }
    }
    #endregion

}
