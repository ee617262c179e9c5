using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Ligne de rapport : règlements d'un type de paiement (Type) : total, nombre, quantité, pourboires, encaissé, rendu.
    /// </summary>
    [DataContract]
    public class PaymentTypeResumee : BaseObject
    {
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public decimal TypeTotal { get; set; }
        [DataMember]
        public int TypeCount { get; set; }
        [DataMember]
        public int? TypeQty { get; set; }
        [DataMember]
        public decimal TypeTotalTip { get; set; }
        [DataMember]
        public decimal TypeTotalCashIn { get; set; }
        [DataMember]
        public decimal TypeTotalMoneyBack { get; set; }
    }
}
