/*
 * Describes one product configuration as a flat line that adds the configuration's own nullable
 * stock, price and inventory values to the inherited product fields. Each "Final" value picks
 * either the configuration's own figure or the inherited product figure, based on
 * ProductConfigurationIsCustomStandardUnitSellPrice. That one flag governs both the sell price and
 * the cost. Remaining quantity, totals, tax, margin and stock level are derived on read from the
 * chosen values and return null whenever an input is missing. The overrides at the end replace the
 * inherited name and stock strings with configuration-specific text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductConfigurationLine : ProductLine,IProductInStockLine
    {
        public ProductConfigurationLine()
        {
        }

        [DataMember]
        public Guid ProductConfigurationId { get; set; }

        [DataMember]
        public string ProductConfigurationBarCode { get; set; }

        [DataMember]
        public decimal? ProductConfigurationPendingOrdersQty { get; set; }

        [DataMember]
        public decimal? ProductConfigurationQtyInStock { get; set; }

        [DataMember]
        public decimal? ProductConfigurationLowLevel { get; set; }

        [DataMember]
        public Guid ProductConfigurationColorId { get; set; }

        [DataMember]
        public string ProductConfigurationColorName { get; set; }

        [DataMember]
        public Guid ProductConfigurationSizeId { get; set; }

        [DataMember]
        public string ProductConfigurationSizeName { get; set; }

        [DataMember]
        public decimal? ProductConfigurationStandardUnitSellPrice { get; set; }

        /// <summary>
        /// With the custom flag set, the configuration price is used even when it is null;
        /// otherwise the inherited product price is wrapped as a nullable value.
        /// </summary>
        public decimal? FinalProductConfigurationStandardUnitSellPrice =>
            this.ProductConfigurationIsCustomStandardUnitSellPrice ? ProductConfigurationStandardUnitSellPrice : new decimal?(StandardUnitSellPrice);

        [DataMember]
        public decimal? ProductConfigurationUnitCostPriceTaxExcluding { get; set; }

        [DataMember]
        public decimal? ProductConfigurationRatio { get; set; }

        [DataMember]
        public EProductStatus ProductConfigurationStatus { get; set; }

        [DataMember]
        public int ProductConfigurationCreationStatus { get; set; }

        [DataMember]
        public decimal? ProductConfigurationLastInventoryQty { get; set; }

        [DataMember]
        public DateTime? ProductConfigurationLastInventoryDate { get; set; }

        [DataMember]
        public decimal? ProductConfigurationLastLastInventoryQty { get; set; }

        [DataMember]
        public DateTime? ProductConfigurationLastLastInventoryDate { get; set; }

        [DataMember]
        public bool ProductConfigurationIsCustomStandardUnitSellPrice { get; set; }


        /// <summary>
        /// Keyed on the sell-price flag as well, so a configuration without a custom price uses the
        /// inherited cost even if its own cost is set.
        /// </summary>
        public decimal? FinalProductConfigurationUnitCostPriceTaxExcluding =>
            this.ProductConfigurationIsCustomStandardUnitSellPrice ? ProductConfigurationUnitCostPriceTaxExcluding : UnitCostPriceTaxExcluding;

        public decimal? ProductConfigurationRemainingQty
        {
            get
            {
                // Unknown stock yields null, and missing pending orders count as zero, e.g. 8 in
                // stock gives 8, or 5 when 3 are pending.
                decimal? qtyInStock = this.ProductConfigurationQtyInStock;
                if (qtyInStock.HasValue)
                {
                    decimal? pendingOrdersQty = this.ProductConfigurationPendingOrdersQty;
                    if (pendingOrdersQty.HasValue)
                    {
                        return new decimal?(qtyInStock.Value - pendingOrdersQty.Value);
                    }
                    return new decimal?(qtyInStock.Value);
                }
                return new decimal?();
            }
        }

        public string ProductConfigurationRemainingQtyString
        {
            get
            {
                if (this.ProductConfigurationRemainingQty.HasValue)
                {
                    // Shows "pending/remaining" with default number formatting, e.g. "3/5". The
                    // stock read in the else branch is known to have a value because the remaining
                    // quantity exists only when stock does. When stock is unknown the result is
                    // null.
                    if (this.ProductConfigurationPendingOrdersQty.HasValue && this.ProductConfigurationPendingOrdersQty.Value > 0m)
                    {
                        return string.Format("{0}/{1}", ProductConfigurationPendingOrdersQty.Value, ProductConfigurationRemainingQty.Value);
                    }
                    else
                    {
                        return this.ProductConfigurationQtyInStock.Value.ToString();
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        public decimal? FinalProductConfigurationTotalCostPriceTaxExcluding
        {
            get
            {
                // Stock valued at cost, e.g. a cost of 4 times 10 in stock gives 40; null if
                // either is missing.
                decimal? codeUnitCost = this.FinalProductConfigurationUnitCostPriceTaxExcluding;
                if (codeUnitCost.HasValue && this.ProductConfigurationQtyInStock.HasValue)
                    return new decimal?(codeUnitCost.Value * this.ProductConfigurationQtyInStock.Value);
                else
                    return new decimal?();
            }
        }

        public decimal? FinalProductConfigurationTotalSellPrice
        {
            get
            {
                decimal? qtyInStock = this.ProductConfigurationQtyInStock;
                // Stock valued at the final sell price, built the same way as the cost total
                // above.
                if (qtyInStock.HasValue)
                {
                    decimal? productSellPrice = this.FinalProductConfigurationStandardUnitSellPrice;
                    decimal? totalSellPrice;
                    if (!productSellPrice.HasValue)
                    {
                        totalSellPrice = new decimal?();
                    }
                    else
                    {
                        totalSellPrice = new decimal?(productSellPrice.GetValueOrDefault() * qtyInStock.Value);
                    }
                    return totalSellPrice;
                }
                else
                    return new decimal?();
            }
        }

        public EStockLevel ProductConfigurationStockLevel
        {
            get
            {
                // Unlike ProductConfiguration.StockLevel, unknown stock gives EStockLevel.Null
                // instead of a level.
                if (!this.ProductConfigurationRemainingQty.HasValue)
                    return EStockLevel.Null;
                if (this.ProductConfigurationRemainingQty.Value <= 0m)
                    return EStockLevel.OutOfStock;
                return EStockLevel.Normal;
            }
        }


        public decimal? FinalProductConfigurationTaxAmount
        {
            get
            {
                // The final price is read with .Value only when the tax-excluding price exists,
                // and that price exists only when the final price has a value.
                decimal? productConfigurationTaxExcluding = this.FinalProductConfigurationStandardUnitSellPriceTaxExcluding;
                if (productConfigurationTaxExcluding.HasValue)
                    return new decimal?(this.FinalProductConfigurationStandardUnitSellPrice.Value - productConfigurationTaxExcluding.Value);
                else
                    return new decimal?();
            }
        }

        public decimal? FinalProductConfigurationMargin
        {
            get
            {
                // Margin is the tax-excluding final price minus the final cost; it is null when
                // either is missing.
                decimal? productConfigurationTaxExcluding = this.FinalProductConfigurationUnitCostPriceTaxExcluding;
                if (productConfigurationTaxExcluding.HasValue)
                {
                    decimal? sellPriceTaxExcluding = this.FinalProductConfigurationStandardUnitSellPriceTaxExcluding;
                    decimal unitCost = this.FinalProductConfigurationUnitCostPriceTaxExcluding.Value;
                    decimal? margin;
                    if (!sellPriceTaxExcluding.HasValue)
                    {
                        margin = new decimal?();
                    }
                    else
                    {
                        margin = new decimal?(sellPriceTaxExcluding.GetValueOrDefault() - unitCost);
                    }
                    return margin;
                }
                else
                    return new decimal?();
            }
        }

        public decimal? FinalProductConfigurationStandardUnitSellPriceTaxExcluding
        {
            get
            {
                if (this.TaxRate.HasValue)
                {
                    decimal? sellPrice = this.FinalProductConfigurationStandardUnitSellPrice;
                    // The inherited tax rate is converted to decimal and added to one, so a final
                    // price of 12 at 0.2 gives 10.
                    decimal divisor = 1.0M + (decimal)this.TaxRate.Value;
                    decimal? result;
                    if (!sellPrice.HasValue)
                    {
                        result = new decimal?();
                    }
                    else
                    {
                        result = new decimal?(sellPrice.GetValueOrDefault() / divisor);
                    }
                    return result;
                }
                else
                    return new decimal?();
            }
        }

        /// <summary>
        /// Joins name, size and color with dashes, e.g. "Shirt-M-Blue"; a null part leaves an empty
        /// slot between the dashes.
        /// </summary>
        public string DisplayName =>
            string.Format("{0}-{1}-{2}", Name, ProductConfigurationSizeName, ProductConfigurationColorName);

        public override string NameString => DisplayName;

        /// <summary>
        /// Shows up to three decimals, e.g. 2.5 as "2.5"; unknown stock shows as an empty string.
        /// </summary>
        public override string QtyInStockString
        {
            get
            {
                if (this.ProductConfigurationQtyInStock.HasValue)
                    return this.ProductConfigurationQtyInStock.Value.ToString("0.###");
                return string.Empty;
            }
        }
    }
}
