/*
 * Cash fund item category codes held as plain strings; AVANCE_SALAIRE's value uses a space, while
 * ANCIEN_SOLDE's keeps an underscore.
 */
namespace Brimera.Objects
{
    public class CashFundItemCategory
    {
        public const string ACHAT = "ACHAT";
        public const string VENTE = "VENTE";
        public const string APPORT = "APPORT";
        public const string REMBOURSEMENT = "REMBOURSEMENT";
        public const string AVANCE_SALAIRE = "AVANCE SALAIRE";
        public const string ANCIEN_SOLDE = "ANCIEN_SOLDE";
    }
}
