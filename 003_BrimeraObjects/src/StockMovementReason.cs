/*
 * Lists the reason strings that can tag a stock movement and maps a movement type or a product
 * accounting group to those reasons. GetReasons returns a new array for each call, so callers may
 * change it freely. RETRAIT_VENTE and the three UTILISE_ reasons belong to no type in GetReasons,
 * so they are never offered by it.
 */
namespace Brimera.Objects
{
	public class StockMovementReason
	{
		public const string AJOUT_ACHAT = "ACHAT";
		public const string AJOUT_PRODUCTION = "PRODUCTION";
		public const string AJOUT_RETOUR_PRET = "RETOUR PRET";
		public const string AJOUT_RECAVE = "RECAVE";
		public const string AJOUT_EXCEDENT = "EXCEDENT";
		public const string RETRAIT_PRET = "PRET";
		public const string RETRAIT_RETOUR_FOURNISSEUR = "RETOUR FOURNISSEUR";
		public const string RETRAIT_VENTE = "VENTE";
		public const string PERTE_CLIENT = "CLIENT";
		public const string PERTE_PERSONNEL = "PERSO";
		public const string PERTE_PRODUIT = "PRODUIT";
		public const string PERTE_BOUCHONNE = "BOUCHONNE";
		public const string PERTE_INVENDU = "INVENDU";
		public const string UTILISE_VINAUVERRE = "VIN AU VERRE";
		public const string UTILISE_VENTEFRACTIONNEE = "VENTE FRACTIONNEE";
		public const string UTILISE_FONCTIONNEMENT = "FONCTIONNEMENT";
		public const string INVENTAIRE = "";

		/// <summary>
		/// Only RETRAIT, PERTE and AJOUT yield reasons; INVENTORY, null or any other text returns
		/// an empty array. The comparison is exact, so "ajout" in lower case also gets the empty
		/// array.
		/// </summary>
		public static string[] GetReasons(string stockMovementType)
		{
			if (stockMovementType == StockMovementType.RETRAIT)
				return new string[] { RETRAIT_PRET, RETRAIT_RETOUR_FOURNISSEUR };
			else if (stockMovementType == StockMovementType.PERTE)
				return new string[] { PERTE_CLIENT, PERTE_PERSONNEL, PERTE_PRODUIT, PERTE_BOUCHONNE, PERTE_INVENDU };
			else if (stockMovementType == StockMovementType.AJOUT)
				return new string[] { AJOUT_ACHAT, AJOUT_PRODUCTION, AJOUT_RETOUR_PRET, AJOUT_RECAVE, AJOUT_EXCEDENT };
			else
				return new string[] { };
		}

		/// <summary>
		/// Only the PRODUCT group code maps to AJOUT_PRODUCTION; GOOD, SERVICE, unknown codes and
		/// null all map to AJOUT_ACHAT.
		/// </summary>
		public static string GetReasonByProductAccountingAccountGroupCode(string productAccountingAccountGroupCode)
		{
			if (productAccountingAccountGroupCode == ProductAccountingAccountGroup.GOOD.AccountingAccountGroupCode)
				return AJOUT_ACHAT;
			else if (productAccountingAccountGroupCode == ProductAccountingAccountGroup.PRODUCT.AccountingAccountGroupCode)
				return AJOUT_PRODUCTION;
			else if (productAccountingAccountGroupCode == ProductAccountingAccountGroup.SERVICE.AccountingAccountGroupCode)
				return AJOUT_ACHAT;
			else
				return AJOUT_ACHAT;
		}
	}
}
