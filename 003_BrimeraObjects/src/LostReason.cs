/*
 * Fixed French reason texts for lost goods. They are plain strings rather than an enum, so any
 * comparison with them is exact text and spelling and case matter.
 */
namespace Brimera.Objects
{
    public class LostReason
    {
        public const string Reason_Unsold = "INVENDU";
        public const string Reason_Broken = "CASSE";
        public const string Reason_CustomerGoAway = "CLIENT PARTI SANS PAYER";
        public const string Reason_PrivateConsumption = "CONSO PERSO";
        public const string Reason_Bouchonne = "BOUCHONNE";
        public const string Reason_Perime = "PERIME";
        public const string Reason_VerreAuVin = "VIN AU VERRE";
        public const string Reason_VenteFractionnee = "VENTE FRACTIONNEE";
        public const string Reason_Fonctionnement = "FONCTIONNEMENT";

    }
}
