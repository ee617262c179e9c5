/*
 * Models one order line as a serializable data contract, packing its line type, element type and
 * "contains" markers into ItemsCount and its options into xFlags. Static helpers read and write
 * those bit fields on plain integers, and the instance properties feed them the current ItemsCount
 * or xFlags. Every setter helper returns a new integer, so the caller has to assign it back. Child
 * lines in SalesOrderDetails form a tree, which OverallTotalDue and ToDeepNameString walk
 * recursively. The option bit values are declared in SalesOrderDetailOptionFlags at the end of the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Brimera.Objects
{
    /// <summary>
    /// Ligne de commande. ItemsCount porte le type de ligne (bits 9 à 11, SalesOrderDetailTypeFlags),
    /// le type d'élément (bits 12 à 15, DetailTypeFlags) et les indicateurs « contient »
    /// (SalesOrderDetailContainsFlags) ; xFlags porte les options de la ligne (SalesOrderDetailOptionFlags).
    /// </summary>
    [DataContract]
    public class SalesOrderDetail : BaseObject
    {
        #region ItemsCount : types de ligne et d'élément

        /// <summary>
        /// Masque du type d'élément (0xF000) ; les ITEMS_COUNT_IS_ELEMENT_DETAIL_* sont les valeurs à comparer.
        /// </summary>
        public const Int32 DETAIL_TYPE_MASK = DetailTypeFlags.Mask;
        /// <summary>
        /// These aliases let callers test a line by comparing (ItemsCount &amp; DETAIL_TYPE_MASK)
        /// with one of these values.
        /// </summary>
        public const Int32 ITEMS_COUNT_IS_ELEMENT_DETAIL_SIDE_DISH = DetailTypeFlags.SideDish;
        public const Int32 ITEMS_COUNT_IS_ELEMENT_DETAIL_SET = DetailTypeFlags.SetElement;
        public const Int32 ITEMS_COUNT_IS_ELEMENT_DETAIL_COMPO = DetailTypeFlags.CompoElement;
        /// <summary>
        /// Élément d'un menu à composer (SPSet) : c'est un élément de forfait (PackageElement).
        /// </summary>
        public const Int32 ITEMS_COUNT_IS_ELEMENT_DETAIL_SPSET = DetailTypeFlags.PackageElement;

        /// <summary>
        /// Compares the masked bits for equality rather than testing single bits, because the line
        /// type is a multi-bit value. At most one line type matches a given ItemsCount, and an
        /// extra bit inside the mask makes every named type fail.
        /// </summary>
        private static bool HasLineType(int itemsCount, int lineType)
        {
            return (itemsCount & SalesOrderDetailTypeFlags.Mask) == lineType;
        }

        /// <summary>
        /// Uses the same equality test on the element-type mask, so a line holds at most one
        /// element type at a time.
        /// </summary>
        private static bool HasElementType(int itemsCount, int elementType)
        {
            return (itemsCount & DetailTypeFlags.Mask) == elementType;
        }

        /// <summary>
        /// These helpers take the raw integer so that code holding only an ItemsCount value can
        /// classify it; the Has… properties further down call them with the instance's ItemsCount.
        /// </summary>
        public static bool ItemsCountHasSetFlag(int itemsCount) { return HasLineType(itemsCount, SalesOrderDetailTypeFlags.Set); }
        public static bool ItemsCountHasCompoFlag(int itemsCount) { return HasLineType(itemsCount, SalesOrderDetailTypeFlags.Compo); }
        public static bool ItemsCountHasPackageFlag(int itemsCount) { return HasLineType(itemsCount, SalesOrderDetailTypeFlags.Package); }
        public static bool ItemsCountHasSpecialOfferSetFlag(int itemsCount) { return HasLineType(itemsCount, SalesOrderDetailTypeFlags.SpecialOfferSet); }
        public static bool ItemsCountHasDiscountVoucherFlag(int itemsCount) { return HasLineType(itemsCount, SalesOrderDetailTypeFlags.DiscountVoucher); }
        public static bool ItemsCountHasSPSetFlag(int itemsCount) { return HasLineType(itemsCount, SalesOrderDetailTypeFlags.SPSet); }

        /// <summary>
        /// Element-type tests are independent of the line-type tests above, since each reads its
        /// own mask.
        /// </summary>
        public static bool ItemsCountHasSideDishDetailFlag(int itemsCount) { return HasElementType(itemsCount, DetailTypeFlags.SideDish); }
        public static bool ItemsCountHasSetElementDetailFlag(int itemsCount) { return HasElementType(itemsCount, DetailTypeFlags.SetElement); }
        public static bool ItemsCountHasCompoElementDetailFlag(int itemsCount) { return HasElementType(itemsCount, DetailTypeFlags.CompoElement); }
        public static bool ItemsCountHasPackageElementDetailFlag(int itemsCount) { return HasElementType(itemsCount, DetailTypeFlags.PackageElement); }
        public static bool ItemsCountHasTaxPartElementDetailFlag(int itemsCount) { return HasElementType(itemsCount, DetailTypeFlags.TaxPartElement); }

        /// <summary>
        /// Remplace le type d'élément par TaxPartElement, sans toucher aux autres bits.
        /// </summary>
        public static int SetTaxPartElementDetailFlagToItemsCount(int itemsCount)
        {
            // The mask is cleared before the OR. Without that step, a previous element type would
            // merge with TaxPartElement and the result could match neither type.
            return (itemsCount & ~DetailTypeFlags.Mask) | DetailTypeFlags.TaxPartElement;
        }

        public static bool ItemsCountHasContainsDetailsFlag(int itemsCount)
        {
            // Tests the flag as bits, so the line-type and element-type values in ItemsCount don't
            // affect the result.
            return (itemsCount & SalesOrderDetailContainsFlags.ContainsDetails) == SalesOrderDetailContainsFlags.ContainsDetails;
        }

        public static bool ItemsCountHasContainsAdjectivesFlag(int itemsCount)
        {
            return (itemsCount & SalesOrderDetailContainsFlags.ContainsAdjectives) == SalesOrderDetailContainsFlags.ContainsAdjectives;
        }

        /// <summary>
        /// Setting the flag is idempotent, and every other bit of ItemsCount is kept.
        /// </summary>
        public static int SetContainsAdjectiveFlagToItemsCount(int itemsCount)
        {
            return itemsCount | SalesOrderDetailContainsFlags.ContainsAdjectives;
        }

        /// <summary>
        /// Clears only the adjectives flag; line type, element type and the details flag are
        /// untouched.
        /// </summary>
        public static int RemoveContainsAdjectiveFlagToItemsCount(int itemsCount)
        {
            return itemsCount & ~SalesOrderDetailContainsFlags.ContainsAdjectives;
        }

        #endregion

        #region xFlags : options de la ligne

        /// <summary>
        /// HasOption requires every bit of option to be set, and each option in
        /// SalesOrderDetailOptionFlags is a single bit. SetOption sets or clears that bit and
        /// leaves the others alone. For example, with xFlags 0, setting LineMode (1 &lt;&lt; 3)
        /// gives 8, and clearing it again gives 0.
        /// </summary>
        private static bool HasOption(int xFlags, int option) { return (xFlags & option) == option; }
        private static int SetOption(int xFlags, int option, bool value) { return value ? xFlags | option : xFlags & ~option; }

        public static bool xFlagsContainsModifiers(int xFlags) { return HasOption(xFlags, SalesOrderDetailOptionFlags.ContainsModifiers); }
        public static int xFlagsSetContainsModifiers(int xFlags) { return SetOption(xFlags, SalesOrderDetailOptionFlags.ContainsModifiers, true); }
        /// <summary>
        /// Only IsSendStatusToReady and ContainsProductVouchers take a bool, so they are the
        /// options these helpers can also clear; the other setters only turn their bit on.
        /// </summary>
        public static int xFlagsSetIsSendStatusToReady(int xFlags, bool value) { return SetOption(xFlags, SalesOrderDetailOptionFlags.IsSendStatusToReady, value); }
        public static int xFlagsSetIsBarDistributorBinding(int xFlags) { return SetOption(xFlags, SalesOrderDetailOptionFlags.IsBarDistributorBinding, true); }
        public static int xFlagsSetLineMode(int xFlags) { return SetOption(xFlags, SalesOrderDetailOptionFlags.LineMode, true); }
        public static int xFlagsSetOneUnit(int xFlags) { return SetOption(xFlags, SalesOrderDetailOptionFlags.OneUnit, true); }
        public static int xFlagsSetContainsProductVouchers(int xFlags, bool value) { return SetOption(xFlags, SalesOrderDetailOptionFlags.ContainsProductVouchers, value); }
        public static bool xFlagsGetOffSales(int xFlags) { return HasOption(xFlags, SalesOrderDetailOptionFlags.OffSales); }
        public static int xFlagsSetOffSales(int xFlags) { return SetOption(xFlags, SalesOrderDetailOptionFlags.OffSales, true); }
        public static int xFlagsSetManualWeight(int xFlags) { return SetOption(xFlags, SalesOrderDetailOptionFlags.ManualWeight, true); }
        public static int xFlagsSetQtyFromScale(int xFlags) { return SetOption(xFlags, SalesOrderDetailOptionFlags.QtyFromScale, true); }
        public static int xFlagsSetContainsTaxPartRateFlag(int xFlags) { return SetOption(xFlags, SalesOrderDetailOptionFlags.ContainsTaxPartRate, true); }

        #endregion

        public SalesOrderDetail()
        {
        }

        /// <summary>
        /// Copie superficielle : les tableaux d'enfants et d'adjectifs sont partagés avec l'original.
        /// </summary>
        public static SalesOrderDetail Clone(SalesOrderDetail salesOrderDetail)
        {
            // MemberwiseClone copies field values and references. Replacing an array on the clone
            // leaves the original alone, but editing an element inside a shared array affects
            // both. Passing null throws a NullReferenceException.
            return (SalesOrderDetail)salesOrderDetail.MemberwiseClone();
        }

        #region Identifiants

        [DataMember]
        public Guid SalesOrderDetailId { get; set; }
        [DataMember]
        public Guid SalesOrderId { get; set; }
        /// <summary>
        /// A null value marks a root line; CanSendAloneToPreparation depends on this.
        /// </summary>
        [DataMember]
        public Guid? ParentSalesOrderDetailId { get; set; }
        [DataMember]
        public Guid? PreparationParentSalesOrderDetailId { get; set; }
        [DataMember]
        public Guid? CancelledSalesOrderDetailId { get; set; }
        [DataMember]
        public Guid ProductId { get; set; }
        [DataMember]
        public Guid? ProductConfigurationId { get; set; }
        [DataMember]
        public string ProductCode { get; set; }
        [DataMember]
        public Guid? SalesAccountingAccountId { get; set; }
        [DataMember]
        public Guid? TaxAccountingAccountId { get; set; }

        #endregion

        #region Contenu

        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            // Change notification is raised only when the value actually changes, so assigning the
            // same name twice raises nothing.
            set { if (_Name != value) { _Name = value; NotifyPropertyChanged("Name"); } }
        }

        private double _Qty;
        [DataMember]
        public double Qty
        {
            get { return _Qty; }
            // The comparison uses double inequality, so even a tiny difference in quantity raises
            // a notification.
            set { if (_Qty != value) { _Qty = value; NotifyPropertyChanged("Qty"); } }
        }

        /// <summary>
        /// The array may be null or contain null entries; OverallTotalDue and AppendDeepName skip
        /// both.
        /// </summary>
        [DataMember]
        public SalesOrderDetail[] SalesOrderDetails { get; set; }
        [DataMember]
        public SalesOrderDetailAdjective[] SalesOrderDetailAdjectives { get; set; }

        /// <summary>
        /// Update it through the helper methods above, which change only their own bits and keep
        /// the rest of the packed value.
        /// </summary>
        [DataMember]
        public int ItemsCount { get; set; }
        [DataMember]
        public int xFlags { get; set; }
        [DataMember]
        public int PrintLocations { get; set; }
        [DataMember]
        public int PriceType { get; set; }
        [DataMember]
        public int Level { get; set; }
        [DataMember]
        public int? LevelInSet { get; set; }
        /// <summary>
        /// When this is null, IsSetCompleted is true whatever SetDetailCount holds.
        /// </summary>
        [DataMember]
        public int? NbOfChoiceInSet { get; set; }
        [DataMember]
        public int SetDetailCount { get; set; }
        [DataMember]
        public int UnitGuestValue { get; set; }

        [DataMember]
        public ESalesStatus Status { get; set; }
        /// <summary>
        /// Valeur d'ESendStatus ; -1 pour une part de taxe, 0 pour une ligne pas encore envoyée.
        /// </summary>
        [DataMember]
        public int SendStatus { get; set; }

        [DataMember]
        public string AdditionalInfo { get; set; }
        [DataMember]
        public string AffectedGuestName { get; set; }
        [DataMember]
        public string AffectedUserLogin { get; set; }
        [DataMember]
        public string NegativeReason { get; set; }
        [DataMember]
        public string OrderUserLogin { get; set; }
        [DataMember]
        public string OrderPosMachineName { get; set; }

        [DataMember]
        public bool IsCustomized { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public bool IsStockBinding { get; set; }
        [DataMember]
        public bool IsFree { get; set; }
        [DataMember]
        public bool IsUnitPriceChanged { get; set; }
        [DataMember]
        public bool IsWoTax { get; set; }

        #endregion

        #region Montants

        [DataMember]
        public decimal UnitPrice { get; set; }
        [DataMember]
        public decimal SubTotal { get; set; }
        [DataMember]
        public decimal DiscountValue { get; set; }
        [DataMember]
        public double? DiscountPercentInfo { get; set; }
        [DataMember]
        public decimal TotalDue { get; set; }
        [DataMember]
        public decimal TotalDueWoTax { get; set; }
        [DataMember]
        public decimal TaxAmount { get; set; }
        [DataMember]
        public double TaxRate { get; set; }
        [DataMember]
        public Guid TaxId { get; set; }
        [DataMember]
        public string TaxCode { get; set; }

        /// <summary>
        /// Total de la ligne et de tous ses enfants (éléments de menu, parts de taxe…).
        /// </summary>
        public decimal OverallTotalDue
        {
            get
            {
                // Adds this line's TotalDue to the recursive totals of every non-null child at any
                // depth, including tax-part children. For example, a root at 10 with children at 2
                // and 0, where the second child has a child at 1, gives 10 + 2 + (0 + 1) = 13.
                decimal total = TotalDue;
                if (SalesOrderDetails != null)
                {
                    foreach (var child in SalesOrderDetails)
                    {
                        if (child != null) total += child.OverallTotalDue;
                    }
                }
                return total;
            }
        }

        #endregion

        #region Dates

        [DataMember]
        public DateTime CreateDate { get; set; }
        [DataMember]
        public DateTime OrderDate { get; set; }
        [DataMember]
        public DateTime? ModifiedDate { get; set; }
        [DataMember]
        public DateTime? ShippedDate { get; set; }
        //NOTE : Brimera : Javascript : Ne pas modifier cette propriété qui provient de Javascript (général et non spécifique à cette classe)
        [DataMember]
        public DateTime xModifiedDate { get; set; }

        #endregion

        #region Propriétés locales (non transmises)

        /// <summary>
        /// Objet d'affichage auquel la ligne est rattachée localement.
        /// </summary>
        [IgnoreDataMember]
        public object LocalTag { get; set; }

        /// <summary>
        /// Code du produit parent (forfait) dont la ligne a été extraite pour l'affichage.
        /// </summary>
        [IgnoreDataMember]
        public string ParentInformation { get; set; }

        #endregion

        #region Indicateurs calculés

        /// <summary>
        /// These computed properties carry no DataMember attribute, so they are not serialized;
        /// each read decodes ItemsCount again.
        /// </summary>
        public bool HasSetFlag { get { return ItemsCountHasSetFlag(ItemsCount); } }
        public bool HasSPSetFlag { get { return ItemsCountHasSPSetFlag(ItemsCount); } }
        public bool HasSpecialOfferSetFlag { get { return ItemsCountHasSpecialOfferSetFlag(ItemsCount); } }
        public bool HasDetailSideDishFlag { get { return ItemsCountHasSideDishDetailFlag(ItemsCount); } }
        public bool HasSetElementDetailFlag { get { return ItemsCountHasSetElementDetailFlag(ItemsCount); } }
        public bool HasCompoElementDetailFlag { get { return ItemsCountHasCompoElementDetailFlag(ItemsCount); } }
        public bool HasPackageElementDetailFlag { get { return ItemsCountHasPackageElementDetailFlag(ItemsCount); } }
        public bool HasTaxPartElementDetailFlag { get { return ItemsCountHasTaxPartElementDetailFlag(ItemsCount); } }
        public bool HasContainsAdjectivesFlag { get { return ItemsCountHasContainsAdjectivesFlag(ItemsCount); } }
        public bool HasContainsDetailsFlag { get { return ItemsCountHasContainsDetailsFlag(ItemsCount); } }

        /// <summary>
        /// Ligne de type menu (Set, Compo, forfait, offre spéciale, SPSet, menu lié) : elle porte des éléments.
        /// </summary>
        public bool IsSetSalesOrderDetailType
        {
            get
            {
                // Any masked value other than Normal and DiscountVoucher counts as a set,
                // including values that have no named constant.
                int lineType = ItemsCount & SalesOrderDetailTypeFlags.Mask;
                return lineType != SalesOrderDetailTypeFlags.Normal && lineType != SalesOrderDetailTypeFlags.DiscountVoucher;
            }
        }

        /// <summary>
        /// Toutes les étapes du menu sont choisies ; vrai pour une ligne qui n'est pas un menu à choix.
        /// </summary>
        public bool IsSetCompleted
        {
            // With NbOfChoiceInSet 3, a SetDetailCount of 2 gives false and a count of 3 or more
            // gives true; with NbOfChoiceInSet null the result is always true.
            get { return !NbOfChoiceInSet.HasValue || SetDetailCount >= NbOfChoiceInSet.Value; }
        }

        /// <summary>
        /// Ligne saisie en mode ligne : sa quantité ne se modifie pas, on ajoute une nouvelle ligne.
        /// </summary>
        public bool LineMode { get { return HasOption(xFlags, SalesOrderDetailOptionFlags.LineMode); } }

        /// <summary>
        /// Une ligne racine non annulée peut partir seule en préparation.
        /// </summary>
        public bool CanSendAloneToPreparation
        {
            // A line with a parent, or a cancelled line, is excluded even when it is the last one
            // left.
            get { return !ParentSalesOrderDetailId.HasValue && !IsCancelled; }
        }

        #endregion

        /// <summary>
        /// Nom de la ligne suivi du nom de ses éléments (parts de taxe exclues), chacun après le
        /// séparateur ; avec showAdjectives les adjectifs suivent chaque nom, avec showQty la
        /// quantité précède chaque élément.
        /// </summary>
        public string ToDeepNameString(string separator, bool showAdjectives, bool showQty)
        {
            StringBuilder sb = new StringBuilder();
            // Starts with isRoot true, so the root's name comes first with no leading separator
            // and no quantity.
            AppendDeepName(sb, this, separator, showAdjectives, showQty, true);
            return sb.ToString();
        }

        private static void AppendDeepName(StringBuilder sb, SalesOrderDetail sod, string separator, bool showAdjectives, bool showQty, bool isRoot)
        {
            // Each non-root entry is written as the separator, then the quantity if requested,
            // then the name. For example, with separator ", " and showQty, a root "MENU" with
            // children "BURGER" (Qty 1) and "FRITES" (Qty 2) gives "MENU, 1 BURGER, 2 FRITES".
            if (!isRoot) sb.Append(separator);
            // The double is formatted with the current culture's default format, so a fractional
            // quantity may appear with a comma.
            if (showQty && !isRoot) sb.AppendFormat("{0} ", sod.Qty);
            sb.Append(sod.Name);
            if (showAdjectives && sod.SalesOrderDetailAdjectives != null)
            {
                // Cancelled adjectives are left out. Each remaining adjective is written right
                // after its line's name, before that line's children.
                foreach (var adjective in sod.SalesOrderDetailAdjectives.Where(it => !it.IsCancelled))
                    sb.Append(separator).Append(adjective.Name);
            }
            if (sod.SalesOrderDetails != null)
            {
                // The walk is depth-first and keeps array order, so a child's own elements appear
                // before its next sibling.
                foreach (var child in sod.SalesOrderDetails)
                {
                    // Skipping a tax-part child also skips everything beneath it.
                    if (child == null || child.HasTaxPartElementDetailFlag) continue;
                    AppendDeepName(sb, child, separator, showAdjectives, showQty, false);
                }
            }
        }
    }

    /// <summary>
    /// Bits de SalesOrderDetail.xFlags (options posées à la création de la ligne).
    /// </summary>
    public class SalesOrderDetailOptionFlags
    {
        /// <summary>
        /// Each option takes one distinct bit from 0 to 9, so options can be combined freely in
        /// xFlags; a new option needs an unused bit to avoid clashing with these.
        /// </summary>
        public const Int32 ContainsModifiers = 1 << 0;
        public const Int32 IsSendStatusToReady = 1 << 1;
        public const Int32 IsBarDistributorBinding = 1 << 2;
        public const Int32 LineMode = 1 << 3;
        public const Int32 OneUnit = 1 << 4;
        public const Int32 ContainsProductVouchers = 1 << 5;
        public const Int32 OffSales = 1 << 6;
        public const Int32 ManualWeight = 1 << 7;
        public const Int32 QtyFromScale = 1 << 8;
        public const Int32 ContainsTaxPartRate = 1 << 9;
    }
}
