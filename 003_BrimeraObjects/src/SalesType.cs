using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Type de vente (sur place, à emporter…). Name et Code portent le code du type ("SP", "DIR"…).
    /// </summary>
    [DataContract]
    public class SalesType : BaseObject
    {
        /// <summary>
        /// Identifiant fixe du type "LIM".
        /// </summary>
        public static readonly Guid LIM_Id = new Guid("00000000-0000-0000-0002-000000000001");

        /// <summary>
        /// Types de vente pris en charge par le terminal mobile (cf. ASSalesTypeManager.GetSalesTypesForPad),
        /// par code et par nom.
        /// </summary>
        public static readonly string[] PadSalesTypeCodes = new[] { "DIR", "BAR", "SP", "TER" };
        public static readonly string[] PadSalesTypeNames = new[] { "DIR", "BAR", "SP", "TER" };

        /// <summary>
        /// Nom affiché d'un type de vente : le libellé que portent ses commandes (SalesOrder.GetPrefixName,
        /// ex. "SP" donne "Table"), sinon le nom lui-même.
        /// </summary>
        public static string GetDisplayedName(string salesTypeName)
        {
            string prefix = SalesOrder.GetPrefixName(null, salesTypeName, salesTypeName).Trim();
            return string.IsNullOrEmpty(prefix) ? salesTypeName : prefix;
        }

        [DataMember]
        public Guid SalesTypeId { get; set; }

        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { if (_Name != value) { _Name = value; NotifyPropertyChanged("Name"); } }
        }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string ProfilId { get; set; }

        [DataMember]
        public int CashInModeId { get; set; }
        public CashInMode CashInMode { get { return CashInMode.GetById(CashInModeId); } }
        /// <summary>
        /// Taxe appliquée aux lignes des commandes de ce type.
        /// </summary>
        [DataMember]
        public Guid TaxId { get; set; }
        [DataMember]
        public ELevelMode LevelMode { get; set; }
        /// <summary>
        /// Id d'un GuestCountBehaviour.
        /// </summary>
        [DataMember]
        public int GuestCountBehaviour { get; set; }
        [DataMember]
        public bool PromptGuestCount { get; set; }
        [DataMember]
        public bool PromptSalesLocationItemName { get; set; }
        /// <summary>
        /// Lettres proposées pour nommer la commande quand le nom est demandé.
        /// </summary>
        [DataMember]
        public string PromptSalesLocationItemName_Letters { get; set; }
        //NOTE : Brimera : Javascript : Ne pas modifier cette propriété qui provient de Javascript (général et non spécifique à cette classe)
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
