using System;

namespace Brimera.Objects
{
    /// <summary>
    /// Élément d'une ligne (menu, composition…) affiché sous sa ligne parente.
    /// </summary>
    public class SalesOrderDetailItem : BaseObject
    {
        /// <param name="parentQty">Quantité de la ligne parente : la quantité affichée est celle par unité du parent.</param>
        public SalesOrderDetailItem(SalesOrderDetail salesOrderDetail, double parentQty)
        {
            OriginalSalesOrderDetail = salesOrderDetail;
            ParentQty = parentQty;
        }

        public SalesOrderDetail OriginalSalesOrderDetail { get; private set; }
        public double ParentQty { get; private set; }
        public Guid SalesOrderDetailId { get { return OriginalSalesOrderDetail.SalesOrderDetailId; } }
        public double Qty { get { return OriginalSalesOrderDetail.Qty; } }

        /// <summary>
        /// Nom de l'élément, précédé de sa quantité par unité du parent quand elle n'est pas 1
        /// (ex. 4 éléments sous un parent de quantité 2 : "2 FRITES").
        /// </summary>
        public string DisplayName
        {
            get
            {
                double unitQty = ParentQty != 0 ? Qty / ParentQty : Qty;
                if (unitQty == 1) return OriginalSalesOrderDetail.Name;
                return string.Format("{0:0.###} {1}", unitQty, OriginalSalesOrderDetail.Name);
            }
        }

        /// <summary>
        /// Vide pour un élément sans supplément.
        /// </summary>
        public string TotalDueString
        {
            get { return OriginalSalesOrderDetail.SubTotal != decimal.Zero ? string.Format("{0:0.00}", OriginalSalesOrderDetail.SubTotal) : string.Empty; }
        }
    }
}
