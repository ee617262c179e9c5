/*
 * Holds one product configuration, a variant of a product with its own color, size, bar code,
 * stock and prices, and keeps three price values tied together. Setting the cost, the sell price
 * or the ratio recomputes another of them through setters that call each other. The chain ends
 * because each of these setters returns early when the recomputed value equals the stored one.
 * Tax, margin and remaining-quantity values are computed on read, and
 * NotifyComputedPropertyChanged announces them after each price or tax change. Only members marked
 * DataMember are serialized, so the computed values and the two status properties are left out.
 */
using Brimera.Common;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductConfiguration : BaseObject
    {
        public static readonly string FilePrefix = "PDC_";
        /// <summary>
        /// Backing fields for the properties below that raise change notifications; some price
        /// setters also write them directly to skip the linked recomputation.
        /// </summary>
        private bool _IsCustomStandardUnitSellPrice;
        private decimal _QtyInStock;
        private string _BarCode;
        private decimal? _UnitCostPriceTaxExcluding;
        private decimal? _Ratio;
        private decimal _StandardUnitSellPrice;
        private decimal? _TaxRate;
        private int _ProductConfigurationCreationStatus;
        private EProductStatus _ProductStatus;

        public ProductConfiguration()
        {
        }

        #region EDITABLE
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        [DataMember]
        public Guid ProductConfigurationId { get; set; }

        [DataMember]
        public Guid ProductId { get; set; }

        [DataMember]
        public bool IsCustomStandardUnitSellPrice
        {
            get => this._IsCustomStandardUnitSellPrice;
            set
            {
                if (this._IsCustomStandardUnitSellPrice != value)
                {
                    this._IsCustomStandardUnitSellPrice = value;
                    this.NotifyPropertyChanged("IsCustomStandardUnitSellPrice");
                }
            }
        }

        [DataMember]
        public decimal PendingOrdersQty { get; set; }

        [DataMember]
        public decimal QtyInStock
        {
            get => this._QtyInStock;
            set
            {
                if (this._QtyInStock != value)
                {
                    this._QtyInStock = value;
                    this.NotifyPropertyChanged("QtyInStock");
                }
            }
        }

        [DataMember]
        public decimal? LastInventoryQty { get; set; }

        [DataMember]
        public DateTime? LastInventoryDate { get; set; }

        [DataMember]
        public decimal? LastLastInventoryQty { get; set; }

        [DataMember]
        public DateTime? LastLastInventoryDate { get; set; }


        /// <summary>
        /// Stock not already promised to pending orders, e.g. 10 in stock and 3 pending give 7; it
        /// goes negative when pending exceeds stock.
        /// </summary>
        public decimal RemainingQty => QtyInStock - PendingOrdersQty;

        public string RemainingQtyString
        {
            get
            {
                // With pending orders this shows "pending/remaining", e.g. 3 pending of 10 in
                // stock gives "3/7"; otherwise it shows only the stock with at most one decimal,
                // e.g. 12.5 as "12.5" and 12 as "12".
                if (this.PendingOrdersQty > 0m)
                {
                    return string.Format("{0:0.#}/{1:0.#}", PendingOrdersQty, RemainingQty);
                }
                else
                {
                    return QtyInStock.ToString("0.#");
                }
            }
        }

        [DataMember]
        public string BarCode
        {
            get => this._BarCode;
            set
            {
                if (this._BarCode != value)
                {
                    this._BarCode = value;
                    this.NotifyPropertyChanged("BarCode");
                }
            }
        }

        [DataMember]
        public Guid ProductColorId { get; set; }

        [DataMember]
        public string ProductColorName { get; set; }

        [DataMember]
        public Guid ProductSizeId { get; set; }

        [DataMember]
        public string ProductSizeName { get; set; }

        [DataMember]
        public decimal? UnitCostPriceTaxExcluding
        {
            get => this._UnitCostPriceTaxExcluding;
            set
            {
                if (this._UnitCostPriceTaxExcluding != value)
                {
                    this._UnitCostPriceTaxExcluding = value;
                    // A zero cost is stored as null, so no later step divides by a zero cost, and
                    // the ratio is cleared below.
                    if (this._UnitCostPriceTaxExcluding == 0m)
                        this._UnitCostPriceTaxExcluding = new decimal?();
                    this.NotifyPropertyChanged("UnitCostPriceTaxExcluding");
                    this.NotifyPropertyChanged("UnitCostPriceTaxExcludingFromRatio");
                    // Ratio becomes sell price over cost, e.g. price 25 and cost 10 give 2.5; the
                    // Ratio setter then recomputes the cost as 25 / 2.5 = 10, matches the stored
                    // value and stops.
                    if (this._UnitCostPriceTaxExcluding.HasValue && this._UnitCostPriceTaxExcluding.Value != 0)
                        this.Ratio = new decimal?(this.StandardUnitSellPrice / this._UnitCostPriceTaxExcluding.Value);
                    else
                        this.Ratio = new decimal?();
                }
            }
        }

        [DataMember]
        public decimal? Ratio
        {
            get => this._Ratio;
            set
            {
                if (this._Ratio != value)
                {
                    this._Ratio = value;
                    // A nonzero ratio drives the cost from the current sell price, e.g. price 25
                    // and ratio 2 set the cost to 12.5, whose setter finds the ratio unchanged; a
                    // zero ratio is stored as null and leaves the cost as it is.
                    if (this._Ratio.HasValue && this._Ratio.Value != 0M)
                        this.UnitCostPriceTaxExcluding = new decimal?(this.StandardUnitSellPrice / this.Ratio.Value);
                    else
                        this._Ratio = new decimal?();
                    this.NotifyPropertyChanged("Ratio");
                    this.NotifyPropertyChanged("RatioToPrice");
                    this.NotifyComputedPropertyChanged();
                }
            }
        }

        [DataMember]
        public decimal StandardUnitSellPrice
        {
            get => this._StandardUnitSellPrice;
            set
            {
                if (this._StandardUnitSellPrice != value)
                {
                    this._StandardUnitSellPrice = value;
                    // With a nonzero cost the ratio follows the new price, e.g. price 30 over cost
                    // 10 gives 3. Otherwise the ratio is cleared, and computed notifications are
                    // raised here because the Ratio setter raises them only when its value
                    // actually changes.
                    if (this.UnitCostPriceTaxExcluding.HasValue && this.UnitCostPriceTaxExcluding.Value != 0M)
                    {
                        decimal sellPrice = this._StandardUnitSellPrice;
                        decimal? costPriceTaxExcluding = this.UnitCostPriceTaxExcluding;
                        decimal valueOrDefault = costPriceTaxExcluding.GetValueOrDefault();
                        costPriceTaxExcluding = new decimal?(sellPrice / valueOrDefault);
                        this.Ratio = costPriceTaxExcluding;
                    }
                    else
                    {
                        this.Ratio = new decimal?();
                        this.NotifyComputedPropertyChanged();
                    }
                    this.NotifyPropertyChanged("StandardUnitSellPrice");
                    this.NotifyPropertyChanged("StandardUnitSellPriceFromRatio");
                }
            }
        }
        [DataMember]
        public decimal? TaxRate
        {
            get => this._TaxRate;
            set
            {
                if (this._TaxRate != value)
                {
                    this._TaxRate = value;
                    this.NotifyPropertyChanged("TaxRate");
                    // The tax rate feeds every tax-excluding value, so all computed properties are
                    // announced.
                    this.NotifyComputedPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Not a DataMember, so it is left out of serialization; IsCreated and HasStockMovement
        /// read it as thresholds.
        /// </summary>
        public int ProductConfigurationCreationStatus
        {
            get => this._ProductConfigurationCreationStatus;
            set
            {
                if (this._ProductConfigurationCreationStatus != value)
                {
                    this._ProductConfigurationCreationStatus = value;
                    this.NotifyPropertyChanged("ProductConfigurationCreationStatus");
                    this.NotifyPropertyChanged("HasStockMovement");
                }
            }
        }

        /// <summary>
        /// Zero or more counts as created and one or more as having stock movement; a negative
        /// value means neither.
        /// </summary>
        public bool IsCreated => this._ProductConfigurationCreationStatus >= 0;

        public bool HasStockMovement => this._ProductConfigurationCreationStatus >= 1;

        /// <summary>
        /// Also not a DataMember, so it is not serialized with the rest.
        /// </summary>
        public EProductStatus ProductStatus
        {
            get => this._ProductStatus;
            set
            {
                if (this._ProductStatus != value)
                {
                    this._ProductStatus = value;
                    this.NotifyPropertyChanged("ProductStatus");
                }
            }
        }

        #endregion


        #region COMPUTED
        public decimal? TaxAmount
        {
            get
            {
                // Tax is the tax-including price minus the tax-excluding one, e.g. 12 at a rate of
                // 0.2 gives 12 - 10 = 2; it is null while no tax rate is set.
                decimal? codeTaxExcluding = this.StandardUnitSellPriceTaxExcluding;
                if (codeTaxExcluding.HasValue)
                    return new decimal?(this.StandardUnitSellPrice - codeTaxExcluding.Value);
                else
                    return new decimal?();
            }
        }

        public decimal? Margin
        {
            get
            {
                // Margin is the tax-excluding price minus cost, e.g. price 12, rate 0.2 and cost 7
                // give 3; it is null when either the cost or the tax rate is missing.
                decimal? unitCost = this.UnitCostPriceTaxExcluding;
                if (unitCost.HasValue)
                {
                    decimal? priceTaxExcluding = this.StandardUnitSellPriceTaxExcluding;
                    decimal unitCostValue = this.UnitCostPriceTaxExcluding.Value;
                    decimal? margin;
                    if (!priceTaxExcluding.HasValue)
                    {
                        margin = new decimal?();
                    }
                    else
                    {
                        margin = new decimal?(priceTaxExcluding.GetValueOrDefault() - unitCostValue);
                    }
                    return margin;
                }
                else
                    return new decimal?();
            }
        }

        public decimal? StandardUnitSellPriceTaxExcluding
        {
            get
            {
                // The rate is a fraction added to one, so price 12 with rate 0.2 gives 12 / 1.2 =
                // 10.
                decimal? taxRate = this.TaxRate;
                if (taxRate.HasValue)
                    return new decimal?(this.StandardUnitSellPrice / (1.0M + this.TaxRate.Value));
                else
                    return new decimal?();
            }
            set
            {
                decimal? current = this.StandardUnitSellPriceTaxExcluding;
                decimal? newValue = value;
                // Returns when the new value equals the current derived one, counting two nulls as
                // equal, so writing back the same value leaves the price untouched.
                if (current.GetValueOrDefault() == newValue.GetValueOrDefault() && current.HasValue == newValue.HasValue)
                    return;
                // Converts back to the tax-including price, e.g. 10 at rate 0.2 sets 12, which in
                // turn updates the ratio; with no value or no rate nothing is stored, but
                // notifications still go out.
                if (value.HasValue && this.TaxRate.HasValue)
                    this.StandardUnitSellPrice = value.Value * (1.0M + this.TaxRate.Value);
                this.NotifyComputedPropertyChanged();
            }
        }

        /// <summary>
        /// Shares the ratio field with Ratio, but here the ratio drives the price rather than the
        /// cost whenever a cost is known.
        /// </summary>
        public decimal? RatioToPrice
        {
            get => this._Ratio;
            set
            {
                // Writes the field directly, bypassing the Ratio setter, so the cost is not first
                // recomputed from the old price.
                this._Ratio = value;
                if (this._Ratio.HasValue && this._Ratio.HasValue && this._Ratio.Value != 0M)
                {
                    // With a cost, the price becomes ratio times cost, e.g. 2.5 × 10 = 25, and the
                    // price setter then recomputes the ratio from it; without a cost, the cost is
                    // derived as price over ratio instead.
                    if (this.UnitCostPriceTaxExcluding.HasValue)
                        this.StandardUnitSellPrice = this._Ratio.Value * this.UnitCostPriceTaxExcluding.Value;
                    else
                        this.UnitCostPriceTaxExcluding = new decimal?(this.StandardUnitSellPrice / this._Ratio.Value);
                    this.NotifyPropertyChanged("Ratio");
                    this.NotifyPropertyChanged("RatioToPrice");
                    this.NotifyComputedPropertyChanged();
                }
                else
                {
                    // A null or zero ratio is stored as null and only notifications are raised;
                    // price and cost stay as they are.
                    this._Ratio = new decimal?();
                    this.NotifyPropertyChanged("Ratio");
                    this.NotifyPropertyChanged("RatioToPrice");
                    this.NotifyComputedPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Sets the cost without the zero-to-null rule and without recomputing the ratio; when a
        /// ratio exists it derives the price, e.g. cost 10 and ratio 2.5 give 25.
        /// </summary>
        public decimal? UnitCostPriceTaxExcludingFromRatio
        {
            get => this.UnitCostPriceTaxExcluding;
            set
            {
                if (this._UnitCostPriceTaxExcluding != value)
                {
                    this._UnitCostPriceTaxExcluding = value;
                    this.NotifyPropertyChanged("UnitCostPriceTaxExcluding");
                    this.NotifyPropertyChanged("UnitCostPriceTaxExcludingFromRatio");
                    if (this._UnitCostPriceTaxExcluding.HasValue && this.Ratio.HasValue)
                        this.StandardUnitSellPrice = this.UnitCostPriceTaxExcluding.Value * this.Ratio.Value;
                    this.NotifyComputedPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The same ratio taken on the tax-excluding price, e.g. 10 over a cost of 5 gives 2; it is
        /// null without a tax rate or with a missing or zero cost.
        /// </summary>
        public decimal? RatioFromTaxExcluding
        {
            get
            {
                decimal? sellPriceTaxExcluding = this.StandardUnitSellPriceTaxExcluding;
                if (sellPriceTaxExcluding.HasValue)
                {
                    decimal? unitCost = this.UnitCostPriceTaxExcluding;
                    if (unitCost.HasValue && unitCost.Value != 0m)
                    {
                        return new decimal?(sellPriceTaxExcluding.Value / unitCost.Value);
                    }
                }
                return new decimal?();
            }
        }

        /// <summary>
        /// Raises change notifications for the values computed on read, which no stored field
        /// change would otherwise announce.
        /// </summary>
        private void NotifyComputedPropertyChanged()
        {
            this.NotifyPropertyChanged("StandardUnitSellPriceTaxExcluding");
            this.NotifyPropertyChanged("StandardUnitSellPriceTaxExcludingFromRatio");
            this.NotifyPropertyChanged("TaxAmount");
            this.NotifyPropertyChanged("Margin");
            this.NotifyPropertyChanged("RatioFromTaxExcluding");
        }

        #endregion

        public EStockLevel StockLevel
        {
            get
            {
                // Compares the remaining quantity, not the raw stock, so 5 in stock with 5 pending
                // counts as OutOfStock.
                if (RemainingQty <= 0m)
                    return EStockLevel.OutOfStock;
                return EStockLevel.Normal;
            }
        }
    }
}
