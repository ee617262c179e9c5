using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Description d'une ligne à ajouter à une commande (et de ses éléments, Details) ; les
    /// adjectifs sont donnés par leur nom.
    /// </summary>
    [DataContract]
    public class AddSalesOrderDetailInfo : BaseObject
    {
        public AddSalesOrderDetailInfo()
        {
            Details = new List<AddSalesOrderDetailInfo>();
        }

        [DataMember]
        public Guid ProductId { get; set; }
        [DataMember]
        public Guid? ProductConfigurationId { get; set; }
        [DataMember]
        public Guid? ParentSalesOrderDetailId { get; set; }
        /// <summary>
        /// Ligne que l'ajout remplace (reconstruction d'une ligne existante).
        /// </summary>
        [DataMember]
        public Guid? SalesOrderDetailIdToReplace { get; set; }
        [DataMember]
        public double Qty { get; set; }
        [DataMember]
        public decimal UnitPrice { get; set; }
        [DataMember]
        public int PriceType { get; set; }
        [DataMember]
        public decimal DiscountValue { get; set; }
        [DataMember]
        public double? DiscountPercentInfo { get; set; }
        [DataMember]
        public bool IsFree { get; set; }
        [DataMember]
        public int Level { get; set; }
        [DataMember]
        public int? LevelInSet { get; set; }
        /// <summary>
        /// Type d'élément (bits SalesOrderDetail.DETAIL_TYPE_MASK de ItemsCount) quand la ligne va sous un parent.
        /// </summary>
        [DataMember]
        public int DetailType { get; set; }
        [DataMember]
        public int? SendStatus { get; set; }
        [DataMember]
        public string GuestName { get; set; }
        [DataMember]
        public string Adjective1 { get; set; }
        [DataMember]
        public string Adjective2 { get; set; }
        [DataMember]
        public string Adjective3 { get; set; }
        /// <summary>
        /// Toujours créer une nouvelle ligne, sans cumuler la quantité sur la dernière ligne identique.
        /// </summary>
        [DataMember]
        public bool ForceNewSalesOrderDetail { get; set; }
        /// <summary>
        /// Remplacer les éléments déjà choisis à la même étape du menu (LevelInSet).
        /// </summary>
        [DataMember]
        public bool? ReplaceExistingDetail { get; set; }
        [DataMember]
        public bool IsManualWeight { get; set; }
        [DataMember]
        public bool IsQtyFromScale { get; set; }
        [DataMember]
        public List<AddSalesOrderDetailInfo> Details { get; set; }
    }
}
