using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Règlement d'une commande : Qty fois Value, du type de paiement Type (code, ex. "ESP").
    /// </summary>
    [DataContract]
    public class SalesOrderPayment : BaseObject
    {
        /// <summary>
        /// Type d'opération d'un règlement ordinaire (les autres opérations préfixent le libellé).
        /// </summary>
        public static readonly string OperationTypePayment = "PAIEMENT";

        /// <summary>
        /// Libellé du type de paiement ; pour une opération autre qu'un paiement, le nom de
        /// l'opération le précède (ex. "REMBOURSEMENT ESPECES").
        /// </summary>
        public static string GetPaymentLabel(string type, string operationType)
        {
            string label = PaymentType.GetPaymentTypeLabel(type);
            if (string.IsNullOrEmpty(operationType) || operationType == OperationTypePayment)
                return label;
            return string.Format("{0} {1}", operationType, label);
        }

        [DataMember]
        public Guid SalesOrderPaymentId { get; set; }
        [DataMember]
        public Guid SalesOrderId { get; set; }
        [DataMember]
        public decimal TipValue { get; set; }

        private string _Type;
        [DataMember]
        public string Type
        {
            get { return _Type; }
            set { if (_Type != value) { _Type = value; NotifyPropertyChanged("Type"); } }
        }

        [DataMember]
        public string PaymentLabel { get; set; }

        private int _Qty;
        [DataMember]
        public int Qty
        {
            get { return _Qty; }
            set { if (_Qty != value) { _Qty = value; NotifyPropertyChanged("Qty"); NotifyPropertyChanged("TotalValue"); } }
        }

        private decimal _Value;
        [DataMember]
        public decimal Value
        {
            get { return _Value; }
            set { if (_Value != value) { _Value = value; NotifyPropertyChanged("Value"); NotifyPropertyChanged("TotalValue"); } }
        }

        public decimal TotalValue
        {
            get { return Qty * Value; }
        }

        /// <summary>
        /// Référence de la transaction du terminal de paiement, quand il y en a une.
        /// </summary>
        [DataMember]
        public string OperationCode { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public string CreatePosMachineName { get; set; }
        [DataMember]
        public string CreateUserLogin { get; set; }
        //NOTE : Brimera : Javascript : Ne pas modifier cette propriété qui provient de Javascript (général et non spécifique à cette classe)
        [DataMember]
        public DateTime xModifiedDate { get; set; }
    }
}
