namespace Brimera.Objects
{
    /// <summary>
    /// Statut d'envoi en préparation d'une ligne (SalesOrderDetail.SendStatus, int). NOT_SENT vaut Undefined.
    /// </summary>
    public enum ESendStatus
    {
        Undefined = 0,
        NOT_SENT = Undefined,
        Requested = 1,
        InPreparation = 2,
        Ready = 3,
        Shipped = 4
    }
}
