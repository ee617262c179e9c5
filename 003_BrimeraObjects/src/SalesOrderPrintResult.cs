using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Résultat d'une impression de commande (un par imprimante), rendu dans SalesOrderPrintResults.
    /// </summary>
    [DataContract]
    public class SalesOrderPrintResult : BaseObject
    {
    }
}
