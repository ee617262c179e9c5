/*
 * Carries one customer's account summary for reports: the balance, counts of sales orders in
 * account and to bill, identity fields, and the latest operations as SalesOrderPayment entries,
 * all as data members.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CustomerAccountResult {
        [DataMember]
        public decimal AccountBalance { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public int SalesOrderInAccountCount { get; set; }

        [DataMember]
        public int SalesOrderToBillCount { get; set; }

        [DataMember]
        public string CustomerLogin { get; set; }

        [DataMember]
        public string CustomerAccountNumber { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Not nullable, so it reads DateTime.MinValue when left unset.
        /// </summary>
        [DataMember]
        public DateTime LastOperationDate { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public SalesOrderPayment[] LastOperations { get; set; }
    }
}
