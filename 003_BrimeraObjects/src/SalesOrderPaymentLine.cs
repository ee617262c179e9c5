using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Ligne de rapport : règlement d'une commande (quantité et total de la ligne).
    /// </summary>
    [DataContract]
    public class SalesOrderPaymentLine : BaseObject
    {
        [DataMember]
        public int Qty { get; set; }
        [DataMember]
        public decimal TotalLine { get; set; }
    }
}
