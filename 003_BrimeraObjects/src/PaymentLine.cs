using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Ligne de rapport : total des règlements d'un type de paiement (Code) sur la période.
    /// </summary>
    [DataContract]
    public class PaymentLine : BaseObject
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string PaymentType { get; set; }
        [DataMember]
        public int Qty { get; set; }
        [DataMember]
        public decimal PaymentValue { get; set; }
        [DataMember]
        public decimal ValueTip { get; set; }
        [DataMember]
        public decimal ValueMonneyBack { get; set; }
        [DataMember]
        public decimal ValueCashIn { get; set; }
    }
}
