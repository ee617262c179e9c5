/*
 * Bindable line for one modifier chosen on an order detail. Each setter stores a value only when
 * it changes, then raises notices for that property and for the computed properties that read it.
 * TotalPrice comes from Qty, UnitPrice, DiscountValue and the free flag on AddInfo. RemainingQty
 * and StockLevel come from QtyInStock and PendingOrdersQty, and IsActive follows Product.
 */
using System;
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects.Models.ModelViews
{
    public class ModifierSalesOrderDetailModel : BaseObject
    {
        private Product _Product;
        public Product Product
        {
            get { return _Product; }
            set
            {
                if (_Product != value)
                {
                    _Product = value;
                    NotifyPropertyChanged("Product");
                    // IsActive is computed from Product, so bindings need this extra notice.
                    NotifyPropertyChanged("IsActive");
                }
            }
        }

        /// <summary>
        /// A plain auto-property that raises no notice, though its IsFree flag decides whether
        /// TotalPrice is zero.
        /// </summary>
        public AddSalesOrderDetailInfo AddInfo { get; set; }


        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        private decimal _UnitPrice;
        public decimal UnitPrice
        {
            get { return _UnitPrice; }
            set
            {
                if (_UnitPrice != value)
                {
                    _UnitPrice = value;

                    NotifyPropertyChanged("UnitPrice");
                    // TotalPrice is computed, so each of its inputs (UnitPrice, DiscountValue,
                    // Qty) announces it as well.
                    NotifyPropertyChanged("TotalPrice");
                }
            }
        }

        private decimal _DiscountValue;
        public decimal DiscountValue
        {
            get { return _DiscountValue; }
            set
            {
                if (_DiscountValue != value)
                {
                    _DiscountValue = value;

                    NotifyPropertyChanged("DiscountValue");
                    NotifyPropertyChanged("TotalPrice");
                }
            }
        }

        private double _Qty;
        public double Qty
        {
            get { return _Qty; }
            set
            {
                if (_Qty != value)
                {
                    _Qty = value;

                    NotifyPropertyChanged("Qty");
                    NotifyPropertyChanged("TotalPrice");
                }
            }
        }

        public decimal TotalPrice
        {
            get
            {
                // A free line prices at zero whatever its quantity, price or discount; when
                // AddInfo is null the line is priced normally.
                if (AddInfo != null && AddInfo.IsFree == true)
                    return decimal.Zero;

                // DiscountValue is added, not subtracted, and the sum is rounded to cents with
                // halves away from zero. Example: Qty 1.5, UnitPrice 2.345 and DiscountValue -0.50
                // give 3.5175 - 0.50 = 3.0175, which rounds to 3.02. The (decimal) cast throws
                // OverflowException for a Qty that is NaN, infinite or beyond decimal range.
                return Math.Round((decimal)Qty * UnitPrice + DiscountValue, 2, MidpointRounding.AwayFromZero);
            }
        }

        private decimal? _PendingOrdersQty;
        public decimal? PendingOrdersQty
        {
            get { return _PendingOrdersQty; }
            set
            {
                if (_PendingOrdersQty != value)
                {
                    _PendingOrdersQty = value;

                    NotifyPropertyChanged("PendingOrdersQty");
                    NotifyPropertyChanged("RemainingQty");
                    // StockLevel is announced here and from QtyInStock, since both feed
                    // RemainingQty.
                    NotifyPropertyChanged("StockLevel");
                }
            }
        }

        private decimal? _QtyInStock;
        public decimal? QtyInStock
        {
            get { return _QtyInStock; }
            set
            {
                if (_QtyInStock != value)
                {
                    _QtyInStock = value;

                    NotifyPropertyChanged("QtyInStock");
                    NotifyPropertyChanged("RemainingQty");
                    NotifyPropertyChanged("StockLevel");
                }
            }
        }
        public decimal? RemainingQty
        {
            get
            {
                // Null stock gives null whatever is pending, and null pending counts as none.
                // Stock 5 gives 5 when pending is null and 3 when pending is 2.
                if (QtyInStock != null)
                {
                    if (PendingOrdersQty != null)
                        return QtyInStock - PendingOrdersQty;
                    else
                        return QtyInStock;
                }
                else
                {
                    return null;
                }
            }
        }

        public Guid? ModifierSalesOrderDetailId { get; set; }

        private string _TopLeft;

        public string TopLeft
        {
            get { return _TopLeft; }
            set
            {
                if (_TopLeft != value)
                {
                    _TopLeft = value;
                    NotifyPropertyChanged("TopLeft");
                }
            }
        }


        public EStockLevel StockLevel
        {
            get
            {
                // Null remaining stock maps to EStockLevel.Null and zero or less to OutOfStock.
                // Stock 2 with 3 pending leaves -1, which is out of stock; anything above zero is
                // Normal.
                if (RemainingQty == null)
                {
                    return EStockLevel.Null;
                }
                else
                {
                    if (RemainingQty.Value <= 0)
                        return EStockLevel.OutOfStock;

                    return EStockLevel.Normal;
                }
            }
        }

        public int? OutOfStockAction { get; set; }

        public bool IsActive
        {
            get
            {
                // False whenever no Product is set.
                return this.Product != null && this.Product.IsActive;
            }
        }
    }
}
