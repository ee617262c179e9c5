namespace Brimera.Objects
{
    /// <summary>
    /// Codes retournés par le serveur dans Result (0 : traitement fait).
    /// </summary>
    public enum EReturnCode
    {
        SalesOrderIsClosed = 1
    }
}
