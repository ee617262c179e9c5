using System;
using System.Runtime.Serialization;

namespace Brimera.Dtos
{
    /// <summary>
    /// Server answer to a restore or cancel request on a cart.
    /// </summary>
    [DataContract]
    public class CartDocumentResult
    {
        [DataMember]
        public Guid SalesOrderId { get; set; }

        /// <summary>
        /// 0 when the request was done; otherwise an error code.
        /// </summary>
        [DataMember]
        public int Result { get; set; }
    }
}
