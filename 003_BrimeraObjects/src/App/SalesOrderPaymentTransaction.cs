using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// One payment the server adds to an order.
    /// </summary>
    [DataContract]
    public class SalesOrderPaymentTransaction : BaseObject
    {
        [DataMember]
        public Guid SalesOrderId { get; set; }

        /// <summary>
        /// Payment type code (PaymentType.Type).
        /// </summary>
        [DataMember]
        public string PaymentType { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public string CashDrawerCode { get; set; }

        [DataMember]
        public string AdditionalInfo { get; set; }

        [DataMember]
        public string BarCode { get; set; }
    }
}
