using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Justificatif imprimé d'une commande, transmis avec elle lors d'un import.
    /// </summary>
    [DataContract]
    public class SalesOrderProof : BaseObject
    {
    }
}
