/*
 * Return envelope for a supplier order query. It carries the matching order headers plus a numeric
 * result code and a message describing the outcome.
 */
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class SupplierOrderGetResult : BaseObject
    {
        /// <summary>
        /// Détail des éléments retournés par la méthode
        /// </summary>
        [DataMember]
        public SupplierOrder[] SupplierOrders { get; set; }

        [DataMember]
        public int ResultCode { get; set; }

        [DataMember]
        public string ResultMessage { get; set; }
    }
}
