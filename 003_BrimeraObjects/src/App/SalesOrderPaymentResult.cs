using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Server answer to a SalesOrderPaymentTransaction: the order with its new totals and the
    /// payment that was added (same shape as SalesOrderGiftCardResult).
    /// </summary>
    [DataContract]
    public class SalesOrderPaymentResult
    {
        [DataMember]
        public SalesOrder SalesOrder { get; set; }

        [DataMember]
        public SalesOrderPayment SalesOrderPayment { get; set; }
    }
}
