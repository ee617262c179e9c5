/*
 * A data contract that carries the inputs of a gift card transaction: a product id, an amount, a
 * list of initial payments, and login, reference, machine and entity code strings. The class never
 * creates the list, so InitSalesOrderPayments stays null unless the sender fills it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderGiftCardTransaction
    {
        [DataMember]
        public Guid ProductId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public List<SalesOrderPayment> InitSalesOrderPayments { get; set; }

        [DataMember]
        public string UserLogin { get; set; }
        [DataMember]
        public string RefData { get; set; }
        [DataMember]
        public string PosMachineName { get; set; }
        [DataMember]
        public string BusinessEntityBrimeraCode { get; set; }






    }
}
