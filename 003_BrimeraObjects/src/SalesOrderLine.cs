using System;

namespace Brimera.Objects
{
    /// <summary>
    /// Ligne produit affichée (SalesOrderItem de type SalesOrderLine) : vue d'une ligne de commande.
    /// </summary>
    public class SalesOrderLine : BaseObject
    {
        public SalesOrderLine(SalesOrderDetail salesOrderDetail)
        {
            OriginalSalesOrderDetail = salesOrderDetail;
        }

        public SalesOrderDetail OriginalSalesOrderDetail { get; private set; }
        public Guid SalesOrderDetailId { get { return OriginalSalesOrderDetail.SalesOrderDetailId; } }
        public double Qty { get { return OriginalSalesOrderDetail.Qty; } }
        public string Name { get { return OriginalSalesOrderDetail.Name; } }

        /// <summary>
        /// Montant avant remise : la remise a sa propre ligne (SalesOrderDetailSpecialOffer).
        /// </summary>
        public string TotalDueString { get { return string.Format("{0:0.00}", OriginalSalesOrderDetail.SubTotal); } }
    }
}
