/*
 * A serializable result that bundles a SalesOrder, a SalesOrderPayment and a Commands string, each
 * exposed as a DataMember.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
     [DataContract]
    public class SalesOrderGiftCardResult
    {
        [DataMember]
        public SalesOrder SalesOrder { get; set; }
        [DataMember]
        public SalesOrderPayment SalesOrderPaymentGiftCard { get; set; }
        [DataMember]
        public string Commands { get; set; }
    }
}
