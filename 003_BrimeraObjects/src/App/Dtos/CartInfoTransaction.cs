using System;
using System.Runtime.Serialization;

namespace Brimera.Dtos
{
    /// <summary>
    /// Identifies an online cart (an order of type cart) and who acts on it, for restore, cancel
    /// and transform requests.
    /// </summary>
    [DataContract]
    public class CartInfoTransaction
    {
        [DataMember]
        public Guid SalesOrderId { get; set; }

        [DataMember]
        public string UserLogin { get; set; }

        [DataMember]
        public string MachineName { get; set; }
    }
}
