using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Produit du catalogue. Les options d'affichage et de préparation sont dans xFlags
    /// (EProductFlags), comme pour ProductLine.
    /// </summary>
    [DataContract]
    public class Product : BaseObject
    {
        /// <summary>
        /// Type de prix des lignes d'un menu ou d'une composition (PriceTypeMode.COMPO.Id) : prix SetUnitSellPrice.
        /// </summary>
        private const int CompoPriceType = 2;

        [DataMember]
        public Guid ProductId { get; set; }

        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { if (_Name != value) { _Name = value; NotifyPropertyChanged("Name"); } }
        }

        [DataMember]
        public string InternalCode { get; set; }

        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string BarCode { get; set; }
        [DataMember]
        public string ProductCategoryName { get; set; }
        [DataMember]
        public string ProductSubCategoryName { get; set; }
        [DataMember]
        public string UnitCode { get; set; }
        [DataMember]
        public string AdditionalProperties { get; set; }
        [DataMember]
        public EProductType ProductType { get; set; }
        [DataMember]
        public EProductStatus ProductStatus { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public int? xFlags { get; set; }
        [DataMember]
        public EPrintLocation PrintLocations { get; set; }
        [DataMember]
        public int? AffectedLevel { get; set; }
        [DataMember]
        public Guid? RecipeId { get; set; }

        #region Prix et taxes

        [DataMember]
        public decimal StandardUnitSellPrice { get; set; }
        [DataMember]
        public decimal SetUnitSellPrice { get; set; }
        [DataMember]
        public Guid? DefaultTaxId { get; set; }
        /// <summary>
        /// Taux des parts de taxe additionnelles (fractions) ; null quand la part n'existe pas.
        /// </summary>
        [DataMember]
        public double? Tax0Rate { get; set; }
        [DataMember]
        public double? Tax1Rate { get; set; }
        [DataMember]
        public double? Tax2Rate { get; set; }
        [DataMember]
        public double? Tax3Rate { get; set; }
        [DataMember]
        public bool IsFree { get; set; }

        /// <summary>
        /// Taux de la part de taxe d'index 0 à 3 ; null pour un autre index.
        /// </summary>
        public double? GetAdditionalTaxRate(int index)
        {
            switch (index)
            {
                case 0: return Tax0Rate;
                case 1: return Tax1Rate;
                case 2: return Tax2Rate;
                case 3: return Tax3Rate;
                default: return null;
            }
        }

        /// <summary>
        /// Prix selon le type de prix : prix menu pour le type COMPO, prix standard sinon.
        /// </summary>
        public decimal GetUnitPrice(int priceType)
        {
            return priceType == CompoPriceType ? SetUnitSellPrice : StandardUnitSellPrice;
        }

        #endregion

        #region Saisie requise

        [DataMember]
        public string AdjectiveCategory { get; set; }
        [DataMember]
        public string AdjectiveCategory2 { get; set; }
        [DataMember]
        public string AdjectiveCategory3 { get; set; }
        [DataMember]
        public bool IsAdjectiveRequired { get; set; }
        [DataMember]
        public bool IsAdjective2Required { get; set; }
        [DataMember]
        public bool IsAdjective3Required { get; set; }
        [DataMember]
        public bool IsCompositionRequired { get; set; }
        [DataMember]
        public bool IsSideDishRequired { get; set; }
        [DataMember]
        public string SideDishProductPageName { get; set; }
        [DataMember]
        public bool IsSetRequired { get; set; }
        [DataMember]
        public bool IsPriceRequired { get; set; }
        [DataMember]
        public bool IsReadBalanceRequired { get; set; }
        [DataMember]
        public bool IsConfigurable { get; set; }
        [DataMember]
        public bool IsConfigurationRequired { get; set; }
        [DataMember]
        public string ConfigurationGroupName { get; set; }
        [DataMember]
        public ProductModifier[] ProductModifiers { get; set; }

        #endregion

        #region Stock et couverts

        [DataMember]
        public bool IsStockBinding { get; set; }
        [DataMember]
        public int? GuestValue { get; set; }
        [DataMember]
        public bool IsUsedForGuestCount { get; set; }

        #endregion

        //NOTE : Brimera : Javascript : Ne pas modifier cette propriété qui provient de Javascript (général et non spécifique à cette classe)
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        #region Propriétés calculées

        public bool IsModifierRequired { get { return xFlags.HasValue && ProductFlagsHelper.GetIsModifierRequired((EProductFlags)xFlags.Value); } }
        public bool IsAttachedProduct { get { return xFlags.HasValue && ProductFlagsHelper.GetIsAttachedProduct((EProductFlags)xFlags.Value); } }
        public bool IsSendStatusToReady { get { return xFlags.HasValue && ProductFlagsHelper.GetIsSendStatusToReady((EProductFlags)xFlags.Value); } }

        public bool IsSetOrComposition { get { return IsSetRequired || IsCompositionRequired; } }
        public bool IsSetOrCompositionOrPackage { get { return IsSetOrComposition || ProductType == EProductType.PACKAGE; } }

        /// <summary>
        /// Le produit demande un choix à l'ajout (adjectifs, accompagnement, modificateurs,
        /// déclinaison, prix ou pesée).
        /// </summary>
        public bool HasCustomization
        {
            get
            {
                return IsAdjectiveRequired || IsAdjective2Required || IsAdjective3Required || IsSideDishRequired
                    || IsModifierRequired || IsConfigurationRequired || IsPriceRequired || IsReadBalanceRequired;
            }
        }

        /// <summary>
        /// Produit simple portant des adjectifs : chaque unité peut recevoir les siens.
        /// </summary>
        public bool IsAdjectiveCompliant
        {
            get { return (IsAdjectiveRequired || IsAdjective2Required || IsAdjective3Required) && !IsSetOrCompositionOrPackage; }
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }
    }
}
