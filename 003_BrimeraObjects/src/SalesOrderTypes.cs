/*
 * Gathers the text labels for kinds of sales order as compile-time string constants. Some values
 * differ from their member names; for example, AccountOperation holds "Compte".
 */
namespace Brimera.Objects
{
    public class SalesOrderTypes
    {
        public const string Vente = "Vente";
        public const string Annulation = "Annulation";
        public const string Remboursement = "Remboursement";
        public const string Perte = "Perte";
        public const string Avoir = "Avoir";
        public const string AccountOperation = "Compte";
        public const string Regroupement = "Regroupement";
        public const string Reservation = "Reservation";
        /// <summary>
        /// The value contains an accented character and spaces, so any stored text must keep them
        /// exactly for comparisons to match.
        /// </summary>
        public const string SelfOrder = "Commande à table";
        public const string Order = "Commande";
        public const string Fournisseur = "Fournisseur";
        public const string Inventaire = "Inventaire";
        public const string Tresorie = "Tresorie";
    }
}
