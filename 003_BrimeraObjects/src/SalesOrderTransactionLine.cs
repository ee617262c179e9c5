using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Ligne de rapport : opération sur un compte client, avec le solde avant et après.
    /// </summary>
    [DataContract]
    public class SalesOrderTransactionLine : BaseObject
    {
        [DataMember]
        public DateTime TransactionDate { get; set; }
        [DataMember]
        public decimal TransactionValue { get; set; }
        [DataMember]
        public decimal? CustomerAccountBalanceBeforeOperation { get; set; }
        [DataMember]
        public decimal? CustomerAccountBalanceAfterOperation { get; set; }
    }
}
