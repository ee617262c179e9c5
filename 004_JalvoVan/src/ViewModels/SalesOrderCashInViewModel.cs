using System.Threading.Tasks;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Encaissement d'une commande entière. Sans configuration, c'est la commande courante
    /// (Appx.CurrentOpSalesOrder) pour son reste dû.
    /// </summary>
    public class SalesOrderCashInViewModel : SalesOrderCashInViewModelBase<SalesOrderCashInViewModel>
    {
        public override Task InitializeAsync(object navigationData)
        {
            if (!(navigationData is SalesOrderCashInPartialDialogConfig) && Appx.CurrentOpSalesOrder != null)
            {
                var salesOrder = Appx.CurrentOpSalesOrder.SalesOrder;
                navigationData = new SalesOrderCashInPartialDialogConfig { SalesOrder = salesOrder, TargetTotalPayment = salesOrder.TotalRemainDue };
            }
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// La commande entière est clôturée : les impressions sont demandées.
        /// </summary>
        protected override bool IsPrintChoiceAsked => true;
    }
}
