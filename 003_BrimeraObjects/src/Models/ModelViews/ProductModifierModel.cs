/*
 * Bindable group of the modifier lines that one product modifier allows on an order detail, linked
 * back to its parent detail. The totals are summed from the lines on every read and raise no
 * notices of their own; Index and IsCompleted notify when they change.
 */
using Brimera.ApplicationObjects;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Brimera.Objects.Models.ModelViews
{
    public class ProductModifierModel : BaseObject
    {
        public Product Product { get; set; }
        public bool IsLoaded { get; set; }
        public ProductModifier ProductModifier { get; set; }

        public ObservableCollection<ModifierSalesOrderDetailModel> ModifierSalesOrderDetailModels { get; set; } = new ObservableCollection<ModifierSalesOrderDetailModel>();

        public SalesOrderDetailWithModifierModel Parent { get; set; }

        private int _Index;

        public int Index
        {
            get { return _Index; }
            set
            {
                if (_Index != value)
                {
                    _Index = value;
                    NotifyPropertyChanged("Index");
                }
            }
        }

        private bool _IsCompleted;

        public bool IsCompleted
        {
            get { return _IsCompleted; }
            set
            {
                if (_IsCompleted != value)
                {
                    _IsCompleted = value;
                    NotifyPropertyChanged("IsCompleted");
                }
            }
        }

        public decimal TotalPrice
        {
            get
            {
                return ModifierSalesOrderDetailModels.Sum(it => it.TotalPrice);
            }
        }

        public int TotalQty
        {
            get
            {
                // Quantities are summed as doubles and then rounded half away from zero: 0.5 + 1.0
                // = 1.5 gives 2.
                return (int)Math.Round(ModifierSalesOrderDetailModels.Sum(it => it.Qty), 0, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Both read ProductModifier and throw NullReferenceException when it is unset. Every radio
        /// group (both max counts equal to 1) is also on-off.
        /// </summary>
        public bool IsOnOff => ProductModifier.IMaxSelCount == 1;
        public bool IsRadio => ProductModifier.GMaxSelCount == 1 && ProductModifier.IMaxSelCount == 1;
    }
}
