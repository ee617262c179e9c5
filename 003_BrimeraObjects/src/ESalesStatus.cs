namespace Brimera.Objects
{
    /// <summary>
    /// Statut d'une commande ou d'une ligne. Les noms des deux versions sont réunis ; l'ordre des valeurs
    /// suit le cycle de vie, car le code compare avec &gt;= et &gt; default :
    /// 0 = pas encore envoyée (Started, NONE, New, NotSentYet), puis saisie (EDITING, COUVERT),
    /// préparation (Processing = BEING_PREPARED), paiement, clôture, annulation (Canceled = CANCELLED), archivage.
    /// </summary>
    public enum ESalesStatus
    {
        Started = 0,
        NONE = Started,
        New = Started,
        NotSentYet = Started,
        EDITING = 1,
        COUVERT = 2,
        Processing = 3,
        BEING_PREPARED = Processing,
        PendingPayment = 4,
        PaymentReceived = 5,
        Closed = 6,
        Canceled = 7,
        CANCELLED = Canceled,
        Archived = 8
    }
}
