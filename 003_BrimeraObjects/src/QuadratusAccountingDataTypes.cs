namespace Brimera.Objects
{
    /// <summary>
    /// Classe statique for noting the available types of Quadratus data, retrieved from an Quadratus output directory
    /// </summary>
    public static class QuadratusAccountingDataTypes
    {
        /// <summary>
        /// Each value is the display label of one data type; GetAllDataTypes returns these exact
        /// strings, so renaming one changes what callers compare against.
        /// </summary>
        public const string Vente_TypePdtTvaCategoryJour = "Vente par type produit/tva/catégorie/jour";
        public const string Vente_TypePdtTvaJour = "Vente par type produit/tva/jour";
        public const string EncaissementTicket_TypeJour = "Encaissement ticket par type/jour";
        public const string EncaissementDeclare_TypeJour = "Encaissement déclaré par type/jour";
        public const string EncaissementTicket_Jour = "Encaissement ticket jour";

        /// <summary>
        /// Get all available data types
        /// </summary>
        /// <returns>An array of available data item names</returns>
        public static string[] GetAllDataTypes()
        {
            // The array order differs from the declaration order: the three cash-in types come
            // first, then the two sales types.
            return new string[] {
                EncaissementTicket_TypeJour,
                EncaissementDeclare_TypeJour,
                EncaissementTicket_Jour,
                Vente_TypePdtTvaJour,
                Vente_TypePdtTvaCategoryJour,
            };
        }
    }
}
