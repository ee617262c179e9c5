namespace Brimera.Objects
{
    /// <summary>
    /// Type de remise sur une ligne : montant direct ou pourcentage (ESOT_PERCENTAGE est l'autre nom
    /// de PERCENTAGE).
    /// </summary>
    public enum ESpecialOfferType
    {
        Direct = 0,
        PERCENTAGE = 1,
        ESOT_PERCENTAGE = PERCENTAGE
    }
}
