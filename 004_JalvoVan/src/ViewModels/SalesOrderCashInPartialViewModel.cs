namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Encaissement d'une partie d'une commande (articles choisis ou part d'une séparation) ; ouvert
    /// avec un SalesOrderCashInPartialDialogConfig.
    /// </summary>
    public class SalesOrderCashInPartialViewModel : SalesOrderCashInViewModelBase<SalesOrderCashInPartialViewModel>
    {
    }
}
