using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Type de paiement. Type est le code du paiement (ex. "ESP", "CB", "CL") ; les types système
    /// ont des identifiants fixes.
    /// </summary>
    [DataContract]
    public class PaymentType : BaseObject
    {
        #region Types système

        public static readonly Guid ESP_Id = new Guid("00000000-0000-0000-0001-000000000001");
        public static readonly Guid CL_Id = new Guid("00000000-0000-0000-0001-000000000002");
        public static readonly Guid AVOIR_Id = new Guid("00000000-0000-0000-0001-000000000003");
        public static readonly Guid BON_CADEAU_Id = new Guid("00000000-0000-0000-0001-000000000004");
        public static readonly Guid BON_FID_Id = new Guid("00000000-0000-0000-0001-000000000005");
        public static readonly Guid A_FACTURER_Id = new Guid("00000000-0000-0000-0001-000000000006");
        public static readonly Guid AJUST_CL_Id = new Guid("00000000-0000-0000-0001-000000000007");
        public static readonly Guid PER_Id = new Guid("00000000-0000-0000-0001-000000000008");
        public static readonly Guid EXCD_Id = new Guid("00000000-0000-0000-0001-000000000009");
        public static readonly Guid AN_Id = new Guid("00000000-0000-0000-0001-00000000000a");

        /// <summary>
        /// Codes des opérations de compte client (regroupés sous "CL" dans les rapports).
        /// </summary>
        public static readonly string[] CLPaymentTypes = new[] { "CL", "A FACTURER", "AJUST CL" };

        /// <summary>
        /// Codes réglés par le terminal de paiement (TPE).
        /// </summary>
        static readonly string[] TPEPaymentTypes = new[] { "CB", "CB CLESS", "CB CRT", "AMEX" };

        #endregion

        public static bool IsTPEType(string type)
        {
            return type != null && TPEPaymentTypes.Contains(type);
        }

        /// <summary>
        /// Les règlements autres qu'en espèces ne restent pas dans le tiroir : leur montant compté
        /// est remis (débité du livre de caisse) automatiquement le jour même.
        /// </summary>
        public static bool AutoDebitInCashBook(string type)
        {
            return !string.IsNullOrEmpty(type) && type != "ESP" && !CLPaymentTypes.Contains(type);
        }

        /// <summary>
        /// Libellé lisible d'un code de paiement ; un code inconnu est rendu tel quel.
        /// </summary>
        public static string GetPaymentTypeLabel(string type)
        {
            switch (type)
            {
                case "ESP": return "ESPECES";
                case "CB": return "CARTE BANCAIRE";
                case "CB CLESS": return "CB SANS CONTACT";
                case "CB CRT": return "TICKET RESTO ELECTRONIQUE";
                case "CHQ": return "CHEQUE";
                case "TR": return "TICKET RESTO";
                case "VIR": return "VIREMENT";
                case "CL": return "COMPTE CLIENT";
                case "AJUST CL": return "AJUSTEMENT COMPTE CLIENT";
                case "BON FID": return "BON FIDELITE";
                default: return type;
            }
        }

        [DataMember]
        public Guid PaymentTypeId { get; set; }

        private string _Type;
        [DataMember]
        public string Type
        {
            get { return _Type; }
            set { if (_Type != value) { _Type = value; NotifyPropertyChanged("Type"); } }
        }

        [DataMember]
        public bool IsActive { get; set; }
        //NOTE : Brimera : Javascript : Ne pas modifier cette propriété qui provient de Javascript (général et non spécifique à cette classe)
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        public override string ToString()
        {
            return GetPaymentTypeLabel(Type);
        }
    }
}
