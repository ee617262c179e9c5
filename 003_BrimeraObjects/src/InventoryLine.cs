/*
 * Models one product line of an inventory as a data contract whose editable members raise change
 * notifications. Identity and link members are plain auto-properties. Descriptive, price, tax and
 * quantity members use a backing field and a setter that calls NotifyPropertyChanged only when the
 * value really changes. SubTotalTaxExcluding and SubTotalTaxIncluding are computed on each read
 * from a price times Qty. They carry no DataMember, so they are not serialized. The setters of
 * their inputs also announce the affected total, so bound views recompute it.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class InventoryLine : BaseObject
    {
        /// <summary>
        /// ProductId is a non-nullable Guid, so an unset line carries Guid.Empty. The tax,
        /// configuration and sales-order links below are nullable and stay null when absent.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Id produit")]
        public Guid ProductId { get; set; }

        [DataMember]
        public Guid? TaxId { get; set; }

        [DataMember]
        public Guid? ProductConfigurationId { get; set; }


        [DataMember]
        public Guid? SalesOrderId { get; set; }

        [DataMember]
        public Guid? SalesOrderDetailId { get; set; }


        /// <summary>
        /// Every backed property below follows one pattern: the setter compares the old and new
        /// values and, only on a difference, stores the value and calls NotifyPropertyChanged with
        /// the property's name. Strings compare by value, so assigning equal text raises nothing.
        /// </summary>
        private string _Name;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Nom produit")]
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

        private string _Code;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Code produit")]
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

        private string _BarCode;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Code barre")]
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

        /// <summary>
        /// Category and sub-category are held as display names, not as ids.
        /// </summary>
        private string _ProductCategoryName;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Catégorie")]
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


        private string _ProductSubCategoryName;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Sous-Catégorie")]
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


        /// <summary>
        /// SubTotalTaxIncluding multiplies this unit sell price by Qty; no tax is applied to it
        /// anywhere in this class.
        /// </summary>
        private decimal _StandardUnitSellPrice;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Prix de vente TTC")]
        public decimal StandardUnitSellPrice
        {
            get
            {
                return _StandardUnitSellPrice;
            }

            // SubTotalTaxIncluding is also notified, so bound views of the sale total refresh
            // when this price changes.
            set
            {
                if (_StandardUnitSellPrice != value)
                {
                    _StandardUnitSellPrice = value;
                    NotifyPropertyChanged("StandardUnitSellPrice");
                    NotifyPropertyChanged("SubTotalTaxIncluding");
                }
            }
        }

        private decimal _UnitCostPriceTaxExcluding;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Prix d'achat")]
        public decimal UnitCostPriceTaxExcluding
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
                    // Only SubTotalTaxExcluding depends on this cost, so the setter announces it
                    // and leaves SubTotalTaxIncluding alone.
                    NotifyPropertyChanged("SubTotalTaxExcluding");
                }
            }
        }


        /// <summary>
        /// TaxRate is a double and is used by neither total. Because != on doubles treats NaN as
        /// unequal to itself, assigning NaN notifies every time.
        /// </summary>
        private double _TaxRate;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Taux de TVA")]
        public double TaxRate
        {
            get
            {
                return _TaxRate;
            }

            set
            {
                if (_TaxRate != value)
                {
                    _TaxRate = value;
                    NotifyPropertyChanged("TaxRate");
                }
            }
        }

        /// <summary>
        /// TaxCode and TaxRate sit beside the nullable TaxId as plain values, and nothing in this
        /// class checks that they agree.
        /// </summary>
        private string _TaxCode;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Code TVA")]
        public string TaxCode
        {
            get
            {
                return _TaxCode;
            }

            set
            {
                if (_TaxCode != value)
                {
                    _TaxCode = value;
                    NotifyPropertyChanged("TaxCode");
                }
            }
        }

        /// <summary>
        /// Qty is a double, so fractional quantities such as 1.5 are allowed, unlike the int
        /// OriginalQty below.
        /// </summary>
        private double _Qty;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Quantité")]
        public double Qty
        {
            get
            {
                return _Qty;
            }

            // Qty feeds both totals, so both are notified here.
            set
            {
                if (_Qty != value)
                {
                    _Qty = value;
                    NotifyPropertyChanged("Qty");
                    NotifyPropertyChanged("SubTotalTaxExcluding");
                    NotifyPropertyChanged("SubTotalTaxIncluding");
                }
            }
        }


        /// <summary>
        /// OriginalQty is an int and, unlike Qty, triggers no total notification; nothing here ties
        /// the two together.
        /// </summary>
        private int _OriginalQty;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Quantité originale")]
        public int OriginalQty
        {
            get
            {
                return _OriginalQty;
            }

            set
            {
                if (_OriginalQty != value)
                {
                    _OriginalQty = value;
                    NotifyPropertyChanged("OriginalQty");
                }
            }
        }


        private string _UnitCode;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Unité")]
        public string UnitCode
        {
            get
            {
                return _UnitCode;
            }

            set
            {
                if (_UnitCode != value)
                {
                    _UnitCode = value;
                    NotifyPropertyChanged("UnitCode");
                }
            }
        }


        private string _Comment;
        [DataMember]
        [System.ComponentModel.DataAnnotations.Display(Name = "Commentaire")]
        public string Comment
        {
            get
            {
                return _Comment;
            }

            set
            {
                if (_Comment != value)
                {
                    _Comment = value;
                    NotifyPropertyChanged("Comment");
                }
            }
        }

    

        /// <summary>
        /// Recomputed on each read and never stored: a cost of 2.50 with Qty 4 gives 10.00. Without
        /// a DataMember it is left out of serialization. The cast of Qty to decimal throws
        /// OverflowException if Qty is NaN, infinite or beyond the decimal range.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Total prix achat HT")]
        public decimal SubTotalTaxExcluding
        {
            get
            {
                return UnitCostPriceTaxExcluding * (decimal)Qty;
            }
        }

        /// <summary>
        /// Same shape as the cost total but built from the sell price: 3.00 with Qty 1.5 gives
        /// 4.50. The same decimal cast rules apply to Qty.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Total prix vente TTC")]
        public decimal SubTotalTaxIncluding
        {
            get
            {
                return StandardUnitSellPrice * (decimal)Qty;
            }
        }

    }
}
