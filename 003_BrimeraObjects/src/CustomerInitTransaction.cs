/*
 * Records a customer's initial account value and its date, identified by login, as a serializable
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CustomerInitTransaction
    {
        [DataMember]
        public string CustomerLogin { get; set; }
        [DataMember]
        public decimal InitialValue { get; set; }
        [DataMember]
        public DateTime InitialDate { get; set; }
    }
}
