/*
 * Bindable order detail whose price includes its modifier groups. The getter reads AddInfo and the
 * groups, so callers raise TotalPrice through RefreshTotalPrice.
 */
using Brimera.ApplicationObjects;
using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace Brimera.Objects.Models.ModelViews
{
    public class SalesOrderDetailWithModifierModel : BaseObject
    {
        public ObservableCollection<ProductModifierModel> ProductModifierModels { get; set; } = new ObservableCollection<ProductModifierModel>();
        public Guid? SalesOrderDetailId { get; set; }
        public double Qty { get; set; }
        public string Name { get; set; }

        public AddSalesOrderDetailInfo AddInfo { get; set; }


        public void NotifyFirstLoaded()
        {
            NotifyPropertyChanged("FirstLoaded");
        }

        public void RefreshTotalPrice()
        {
            NotifyPropertyChanged("TotalPrice");
        }

        public decimal TotalPrice
        {
            get
            {
                var tmpDecimal = AddInfo.UnitPrice;
                if (AddInfo.IsFree == true)
                    tmpDecimal = 0;

                // Quantity comes from AddInfo.Qty, not Qty. The base price plus all group totals
                // is multiplied by it and rounded to cents, then DiscountValue is added: quantity
                // 2, unit 3.00 and modifiers 0.75 give 7.50 plus the discount. IsFree zeroes only
                // the base price.
                var tmpRes = System.Math.Round((decimal)AddInfo.Qty * (tmpDecimal + ProductModifierModels.Sum(it => it.TotalPrice)), 2, MidpointRounding.AwayFromZero) + AddInfo.DiscountValue;
                return tmpRes;
            }
        }
    }
}
