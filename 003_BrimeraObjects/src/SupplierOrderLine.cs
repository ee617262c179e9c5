/*
 * Serializable supplier order line describing one product: its identifiers, catalogue texts, tax,
 * stock levels, quantities and cost. Most properties use backing fields and raise
 * NotifyPropertyChanged only when the value changes. The stock thresholds, season, unit and
 * capacity fields are auto-properties and raise nothing. Two values are computed on read and not
 * serialized: UnitCostPrice adds tax to the tax-excluded unit cost, and SubTotalTaxExcluding
 * multiplies that cost by Qty. The setters of their inputs announce those computed names so that
 * bound views refresh them.
 */
using System;
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SupplierOrderLine : BaseObject
    {
        [DataMember]
        public Guid ProductId { get; set; }

        [DataMember]
        public Guid? TaxId { get; set; }

        [DataMember]
        public Guid? ProductConfigurationId { get; set; }

        [DataMember]
        public Guid? SalesOrderId { get; set; }

        [DataMember]
        public Guid? SalesOrderDetailId { get; set; }

        [DataMember]
        public string SupplierName
        {
            get
            {
                return _SupplierName;
            }
            set
            {
                if(_SupplierName != value)
                {
                    _SupplierName = value;
                    NotifyPropertyChanged("SupplierName");
                }
            }
        }
        string _SupplierName;

        [DataMember]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }
        string _Name;

        [DataMember]
        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                if (_Code != value)
                {
                    _Code = value;
                    NotifyPropertyChanged("Code");
                }
            }
        }
        string _Code;

        [DataMember]
        public string BarCode
        {
            get
            {
                return _BarCode;
            }
            set
            {
                if (_BarCode != value)
                {
                    _BarCode = value;
                    NotifyPropertyChanged("BarCode");
                }
            }
        }
        string _BarCode;

        [DataMember]
        public string BrandName
        {
            get
            {
                return _BrandName;
            }
            set
            {
                if (_BrandName != value)
                {
                    _BrandName = value;
                    NotifyPropertyChanged("BrandName");
                }
            }
        }
        string _BrandName;

        [DataMember]
        public string ProductCategoryName
        {
            get
            {
                return _ProductCategoryName;
            }
            set
            {
                if (_ProductCategoryName != value)
                {
                    _ProductCategoryName = value;
                    NotifyPropertyChanged("ProductCategoryName");
                }
            }
        }
        string _ProductCategoryName;

        [DataMember]
        public string ProductSubCategoryName
        {
            get
            {
                return _ProductSubCategoryName;
            }
            set
            {
                if (_ProductSubCategoryName != value)
                {
                    _ProductSubCategoryName = value;
                    NotifyPropertyChanged("ProductSubCategoryName");
                }
            }
        }
        string _ProductSubCategoryName;

        [DataMember]
        public bool IsConfigurable
        {
            get
            {
                return _IsConfigurable;
            }
            set
            {
                if (_IsConfigurable != value)
                {
                    _IsConfigurable = value;
                    NotifyPropertyChanged("IsConfigurable");
                }
            }
        }
        bool _IsConfigurable;

        [DataMember]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                if(_IsActive != value)
                {
                    _IsActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }
        bool _IsActive;

        [DataMember]
        public Decimal StandardUnitSellPrice
        {
            get
            {
                return _StandardUnitSellPrice;
            }
            set
            {
                if(_StandardUnitSellPrice != value)
                {
                    _StandardUnitSellPrice = value;
                    NotifyPropertyChanged("StandardUnitSellPrice");
                }
            }
        }
        Decimal _StandardUnitSellPrice;

        [DataMember]
        public decimal? UnitCostPriceTaxExcluding
        {
            get
            {
                return _UnitCostPriceTaxExcluding;
            }
            set
            {
                if (_UnitCostPriceTaxExcluding != value)
                {
                    _UnitCostPriceTaxExcluding = value;
                    NotifyPropertyChanged("UnitCostPriceTaxExcluding");
                    // The tax-excluded cost feeds both computed values, so both are announced
                    // together with it.
                    NotifyPropertyChanged("SubTotalTaxExcluding");
                    NotifyPropertyChanged("UnitCostPrice");
                }
            }
        }
        decimal? _UnitCostPriceTaxExcluding;

        public decimal? UnitCostPrice
        {
            get
            {
                // Uses lifted decimal arithmetic, so a null cost gives null. TaxRate is applied as
                // a fraction: a cost of 10.00 with TaxRate 0.2 gives 10.00 + 2.00 = 12.00, while a
                // TaxRate of 20 would give 210.00. Casting a NaN, infinite or out-of-range double
                // to decimal throws OverflowException, and that cast runs even when the cost is
                // null.
                return UnitCostPriceTaxExcluding + UnitCostPriceTaxExcluding * (decimal)TaxRate;
            }
        }

        [DataMember]
        public double TaxRate
        {
            get
            {
                return _TaxRate;
            }
            set
            {
                if(_TaxRate != value)
                {
                    _TaxRate = value;
                    // Only TaxRate is announced here. UnitCostPrice is announced by the setter of
                    // UnitCostPriceTaxExcluding.
                    NotifyPropertyChanged("TaxRate");
                }
            }
        }
        double _TaxRate;

        [DataMember]
        public string TaxCode
        {
            get
            {
                return _TaxCode;
            }
            set
            {
                if(_TaxCode != value)
                {
                    _TaxCode = value;
                    NotifyPropertyChanged("TaxCode");
                }
            }
        }
        string _TaxCode;

        [DataMember]
        public decimal? QtyInStock
        {
            get
            {
                return _QtyInStock;
            }
            set
            {
                if(_QtyInStock != value)
                {
                    _QtyInStock = value;
                    NotifyPropertyChanged("QtyInStock");
                }
            }
        }
        decimal? _QtyInStock;

        /// <summary>
        /// The stock thresholds and the action code are plain auto-properties, so setting them
        /// raises no event.
        /// </summary>
        [DataMember]
        public decimal? LowLevel { get; set; }

        [DataMember]
        public decimal? MaxLevel { get; set; }

        [DataMember]
        public int? LowLevelAction { get; set; }

        [DataMember]
        public string SeasonName { get; set; }
        
        [DataMember]
        public string SeasonYear { get; set; }

        [DataMember]
        public string UnitCode { get; set; }

        [DataMember]
        public string Capacity { get; set; }

        [DataMember]
        public double Qty
        {
            get
            {
                return _Qty;
            }
            set
            {
                // Exact double comparison. NaN never equals itself, so assigning NaN raises both
                // events every time.
                if(_Qty != value)
                {
                    _Qty = value;
                    NotifyPropertyChanged("Qty");
                    // SubTotalTaxExcluding depends on Qty, so it is announced again here.
                    NotifyPropertyChanged("SubTotalTaxExcluding");
                }
            }
        }
        double _Qty;

        /// <summary>
        /// Holds a whole number and may be null, unlike Qty, which is a double and can hold
        /// fractions.
        /// </summary>
        [DataMember]
        public int? OriginalQty
        {
            get
            {
                return _OriginalQty;
            }
            set
            {
                if(_OriginalQty != value)
                {
                    _OriginalQty = value;
                    NotifyPropertyChanged("OriginalQty");
                }
            }
        }
        int? _OriginalQty;

        [DataMember]
        public string SupplierCode
        {
            get
            {
                return _SupplierCode;
            }
            set
            {
                if(_SupplierCode != value)
                {
                    _SupplierCode = value;
                    NotifyPropertyChanged("SupplierCode");
                }
            }
        }
        string _SupplierCode;

        [DataMember]
        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                if(_Comment != value)
                {
                    _Comment = value;
                    NotifyPropertyChanged("Comment");
                }
            }
        }
        string _Comment;

        public decimal? SubTotalTaxExcluding
        {
            get
            {
                decimal? val = null;
                // A null cost gives null rather than zero. Otherwise Qty is cast to decimal: a
                // cost of 12.50 with Qty 3 gives 37.50, and with Qty 1.5 it gives 18.75. The tax
                // rate is not included. A NaN Qty makes the cast throw OverflowException.
                if (UnitCostPriceTaxExcluding.HasValue)
                    val = UnitCostPriceTaxExcluding.Value * (decimal)Qty;
                return val;
            }
        }

        /// <summary>
        /// Marked DataMember, so the selection state travels with the line when it is serialized.
        /// </summary>
        [DataMember]
        public Boolean IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                if(_IsSelected != value)
                {
                    _IsSelected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }
        Boolean _IsSelected;
    }
}
