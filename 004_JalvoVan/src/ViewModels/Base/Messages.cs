namespace JalvoVan.ViewModels.Base
{
    /// <summary>
    /// Fixed texts the pages bind to through a resource (the order page's footer, shown while the
    /// order has no line).
    /// </summary>
    public class Messages
    {
        public string SalesOrderMainFooterTitle => "Commande vide";

        public string SalesOrderMainFooterSubTitle => "Touchez un produit pour l'ajouter";
    }
}
