using System;

namespace Brimera.Objects
{
    /// <summary>
    /// Remise (ou supplément) d'une ligne, affichée sous celle-ci.
    /// </summary>
    public class SalesOrderDetailSpecialOffer : BaseObject
    {
        public SalesOrderDetailSpecialOffer(SalesOrderDetail salesOrderDetail)
        {
            SalesOrderDetailId = salesOrderDetail.SalesOrderDetailId;
            DiscountValue = salesOrderDetail.DiscountValue;
            DiscountPercentInfo = salesOrderDetail.DiscountPercentInfo;
        }

        public Guid SalesOrderDetailId { get; private set; }
        public decimal DiscountValue { get; private set; }
        public double? DiscountPercentInfo { get; private set; }

        /// <summary>
        /// Libellé à la manière de SalesOrder.DiscountNameInfo. La remise se retranche du sous-total
        /// (TotalDue = SubTotal - DiscountValue), donc une valeur négative est un supplément ;
        /// DiscountPercentInfo est une fraction (0.1 s'affiche 10,00 %).
        /// </summary>
        public string Name
        {
            get
            {
                string label = DiscountValue < 0.0M ? "SUPPLEMENT" : "REMISE";
                if (DiscountPercentInfo.HasValue)
                    return string.Format("{0} {1:P}", label, DiscountPercentInfo.Value);
                return label;
            }
        }
    }
}
