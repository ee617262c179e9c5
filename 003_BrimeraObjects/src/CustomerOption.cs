using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Option souscrite par un client (rendue avec une ligne ajoutée, SalesOrderDetailResult).
    /// </summary>
    [DataContract]
    public class CustomerOption : BaseObject
    {
    }
}
