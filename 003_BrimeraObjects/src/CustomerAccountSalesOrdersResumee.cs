using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Calcul pour un client le cumul des transactions, solde de compte Client
    /// </summary>
    [DataContract]
    public class CustomerAccountSalesOrdersResumee {

        /// <summary>
        /// Computed from TotalDue with the sign flipped: a TotalDue of -25 gives 25 in account.
        /// Its setter ignores the value, so it is written out but not read back.
        /// </summary>
        [DataMember]
        public decimal TotalInAccount { get { return -TotalDue; } private set { } }

        [DataMember]
        public decimal TotalDue { get; set; }

        [DataMember]
        public string CustomerLogin { get; set; }

        [DataMember]
        public string CustomerMail { get; set; }

        [DataMember]
        public int SalesOrderCount { get; set; }

        [DataMember]
        public DateTime FirstSalesOrderDate { get; set; }

        [DataMember]
        public DateTime LastSalesOrderDate { get; set; }
    }
}
