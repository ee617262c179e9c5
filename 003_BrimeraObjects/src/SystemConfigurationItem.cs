/*
 * Defines a fixed catalogue of named configuration slots, each with a string Code, a display Name,
 * a category from ESystemConfiguration and a flag marking it as global. Every slot is a public
 * static instance, and constructing any instance registers it in one shared static list. GetByCode
 * looks slots up in that list by their Code string. C# runs static field initializers in
 * declaration order the first time a static field is touched, so the list fills in declaration
 * order before any look-up runs. GetFidelityProgramCodes gathers the Codes of the eleven
 * fidelity-program slots so callers can pass each one back to GetByCode.
 */
using System;
using System.Collections.Generic;
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    /// <summary>
    /// A registry of configuration slots. The static fields below act as named constants, and the
    /// shared list lets a Code string read back from elsewhere be turned into the same instance.
    /// Identity matters here: GetByCode returns the very object held in the static field, so
    /// reference comparisons such as item == SystemConfigurationItem.Tpe1 hold for looked-up items.
    /// </summary>
    public class SystemConfigurationItem
    {
        #region Static
        /// <summary>
        /// Builds a fresh array on every call, so a caller may reorder or overwrite its copy
        /// without affecting other callers or the registry. Reading FidelityProgram1.Code forces
        /// the static fields to initialize first, so the array never holds a null from a field that
        /// has not been built yet.
        /// </summary>
        public static string[] GetFidelityProgramCodes() {

            // The order is fixed as program 1 through 11, giving eleven entries from
            // "FidelityProgram1" to "FidelityProgram11". Index i in the result holds the Code of
            // program i+1. Adding a twelfth program means declaring its static field and also
            // appending it here, because nothing enumerates the registry by category.
            return new string[] {
                FidelityProgram1.Code,
                FidelityProgram2.Code,
                FidelityProgram3.Code,
                FidelityProgram4.Code,
                FidelityProgram5.Code,
                FidelityProgram6.Code,
                FidelityProgram7.Code,
                FidelityProgram8.Code,
                FidelityProgram9.Code,
                FidelityProgram10.Code,
                FidelityProgram11.Code
            };

        }
        /// <summary>
        /// Backing store for the registry. It has no initializer on purpose: the getter below
        /// creates it lazily. The list therefore exists no matter which item initializer runs
        /// first. Entries are only ever added, never removed.
        /// </summary>
        private static List<SystemConfigurationItem> _S_SystemConfigurationItems;
        #endregion
        #region Constructeur
        /// <summary>
        /// Each instance registers itself as it is constructed, whether it is one of the static
        /// slots below or an instance built elsewhere through this public constructor. An instance
        /// created elsewhere joins the same list as the catalogue. If it shares a Code with an
        /// earlier slot, it never wins a GetByCode look-up, because the earlier entry is found
        /// first.
        /// </summary>
        public SystemConfigurationItem()
        {
            // The add runs before the object initializer in a declaration such as new
            // SystemConfigurationItem() { Code = "Tpe1", ... } assigns Code. The list holds the
            // reference, not a copy, so the Code is in place on the registered object once the
            // initializer finishes. Inside the constructor, however, Code is still null.
            SystemConfigurationItem.S_SystemConfigurationItems.Add(this);
        }
        #endregion
        #region Méthodes - Méthodes de classe
        /// <summary>
        /// Resolves a Code string to its registered slot by a linear scan in registration order,
        /// which for the static slots is their declaration order. The comparison is the ordinal,
        /// case-sensitive string ==. For example, GetByCode("Tpe1") returns the same object as
        /// SystemConfigurationItem.Tpe1, while GetByCode("tpe1") or GetByCode("") throws. A null
        /// code matches only an instance whose Code was never set.
        /// </summary>
        public static SystemConfigurationItem GetByCode(string code)
        {
            // Going through the property rather than the field guarantees a non-null list.
            // Touching the static state also makes the runtime finish running every static
            // initializer before the loop, so all catalogue slots are present when the scan
            // starts.
            foreach (SystemConfigurationItem systemConfigurationItem in SystemConfigurationItem.S_SystemConfigurationItems)
            {
                // The first match returns at once. If two registered items ever share a Code, the
                // one registered earlier always wins and the later one can never be found by Code.
                if (systemConfigurationItem.Code == code) return systemConfigurationItem;
            }
            // Reached only when no registered item has the given Code. Callers that accept
            // arbitrary input must catch this exception, because the method has no not-found
            // return value. The message does not include the code that was asked for.
            throw new InvalidOperationException("SystemConfigurationItem Code is invalid.");
        }
        #endregion

        #region Propriétés - Propriétés de classe

        /// <summary>
        /// Lazily created view of the registry, used both by the constructor when adding and by
        /// GetByCode when reading. During type initialization, the first slot's constructor reaches
        /// this getter while the list is still null, which is when it gets created.
        /// </summary>
        private static List<SystemConfigurationItem> S_SystemConfigurationItems
        {
            // Every read goes through the null check, so the list is created at most once per
            // initialization of the backing field. After that, each caller gets the same list
            // instance.
            get
            {
                // Creating the list here rather than in a field initializer removes any dependence
                // on where the field sits relative to the static slots. The first constructor
                // call, at the top of the catalogue, creates the list, and every later call finds
                // it already present.
                if (_S_SystemConfigurationItems == null) _S_SystemConfigurationItems = new List<SystemConfigurationItem>();
                // Returns the live list itself, not a copy, so adds from the constructor are
                // visible at once to GetByCode.
                return _S_SystemConfigurationItems;
            }
        }
        #endregion

        #region Propriétés - Instance

        /// <summary>
        /// The key GetByCode matches on, case-sensitively. Most catalogue slots use their field
        /// name as the Code, but AlertManager is registered as "Alert", so look-ups must use the
        /// Code string rather than the field name. The setter is public, and reassigning Code on a
        /// registered slot changes what GetByCode finds for both the old and the new string.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Display label only; GetByCode never reads it. Several slots share a Name: "COMPTABILITE"
        /// appears three times, and "CONFIGURATION DU SCORING" and "Envoi CartStatusDocument" twice
        /// each. A Name therefore cannot identify a slot.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Defaults to false. Slots whose initializer omits it, such as the printer, barcode-reader
        /// and backup slots, remain false, while slots that set it to true are marked global. The
        /// class itself attaches no behaviour to this flag; it only carries the value for other
        /// code to read.
        /// </summary>
        public bool IsGlobalConfiguration { get; set; } = false;

        /// <summary>
        /// Category of the slot, defaulting to None. Several slots can share one category: for
        /// example, four barcode-reader slots all carry BarCodeSystem, and FidelityOptions plus the
        /// eleven fidelity programs carry VoucherSystem. A category therefore groups slots and does
        /// not identify one.
        /// </summary>
        public ESystemConfiguration SystemConfiguration { get; set; } = ESystemConfiguration.None;
        #endregion

        #region Objets statiques
        /// <summary>
        /// First slot in the catalogue, so its construction creates the registry list and it is the
        /// first entry GetByCode checks. Like every slot here, the field is public and not
        /// readonly, so assigning a new instance to it would leave the original registered under
        /// its Code. The new instance would be registered too, but could not be found by that Code.
        /// </summary>
        public static SystemConfigurationItem CarreWebApiClientCredentialsManager
    = new SystemConfigurationItem()
    {
        Code = "CarreWebApiClientCredentialsManager",
        Name = "Infos de compte pour se connecter à l'API Carré POS",        SystemConfiguration = 
            ESystemConfiguration.None,        IsGlobalConfiguration = true
    };
        /// <summary>
        /// The remaining catalogue slots each follow the same pattern: construct and register, then
        /// set Code, Name, category and sometimes the global flag. They are registered in the order
        /// written, which is the order GetByCode scans. Entries that stop after
        /// SystemConfiguration, such as DefaultSalesType, ReceiptPrinter1 and the kitchen, bar and
        /// prep printers and their options, keep IsGlobalConfiguration false. FidelityProgram1 to
        /// FidelityProgram11 are the fields GetFidelityProgramCodes reads, so renaming or removing
        /// one of them also requires changing that method.
        /// </summary>
        public static SystemConfigurationItem CustomerPreparationScreen
= new SystemConfigurationItem()
{
Code = "CustomerPreparationScreen",
Name = "ECRAN APPEL CLIENT",SystemConfiguration = ESystemConfiguration.PreparationSystem,IsGlobalConfiguration = false
};public static SystemConfigurationItem AlertManager
= new SystemConfigurationItem()
{
Code = "Alert",
Name = "Gestion des alertes",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CustomRemoteHelper
= new SystemConfigurationItem()
{
Code = "CustomRemoteHelper",
Name = "ASSISTANCE A DISTANCE PERSONNALISEE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PreparationLastStep
= new SystemConfigurationItem()
{
Code = "PreparationLastStep",
Name = "ETAPE FINITION",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem LabelPrinter1
= new SystemConfigurationItem()
{
Code = "LabelPrinter1",
Name = "IMPRIMANTE ÉTIQUETTE 1",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = false
};public static SystemConfigurationItem ProductStockMovementLineColumnsManager
= new SystemConfigurationItem()
{
Code = "ProductStockMovementLineColumnsManager",
Name = "ProductStockMovementLineColumnsManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem LostSalesOrderDetailLineColumnsManager
= new SystemConfigurationItem()
{
Code = "LostSalesOrderDetailLineColumnsManager",
Name = "LostSalesOrderDetailLineColumnsManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem InventoryLineColumnsManager
= new SystemConfigurationItem()
{
Code = "InventoryLineColumnsManager",
Name = "InventoryLineColumnsManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem InventoryExportLineColumnsManager
= new SystemConfigurationItem()
{
Code = "InventoryExportLineColumnsManager",
Name = "InventoryExportLineColumnsManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CartMachineManager
= new SystemConfigurationItem()
{
Code = "CartMachineManager",
Name = "CartMachineManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = false
};public static SystemConfigurationItem GiftCardManager
= new SystemConfigurationItem()
{
Code = "GiftCardManager",
Name = "GiftCardManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PlanificationManager
= new SystemConfigurationItem()
{
Code = "PlanificationManager",
Name = "PlanificationManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PreparationScreenManager
= new SystemConfigurationItem()
{
Code = "PreparationScreenManager",
Name = "PreparationScreenManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PreparationPrinterClaimScreenManager
= new SystemConfigurationItem()
{
Code = "PreparationPrinterClaimScreenManager",
Name = "PreparationPrinterClaimScreenManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = false
};public static SystemConfigurationItem PreparationPrinterOrderScreenManager
= new SystemConfigurationItem()
{
Code = "PreparationPrinterOrderScreenManager",
Name = "PreparationPrinterOrderScreenManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = false
};public static SystemConfigurationItem BookingManager
= new SystemConfigurationItem()
{
Code = "BookingManager",
Name = "BookingManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CarreApiManager
= new SystemConfigurationItem()
{
Code = "CarreApiManager",
Name = "CarreApiManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem ApaleoManager
= new SystemConfigurationItem()
{
Code = "ApaleoManager",
Name = "ApaleoManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CarreFidManager
= new SystemConfigurationItem()
{
Code = "CarreFidManager",
Name = "CarreFidManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CentralizerManager
= new SystemConfigurationItem()
{
Code = "CentralizerManager",
Name = "CentralizerManager",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem ZenChef
= new SystemConfigurationItem()
{
Code = "ZenChef",
Name = "ZenChef",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem MyLemonade
= new SystemConfigurationItem()
{
Code = "MyLemonade",
Name = "MyLemonade",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PostOrderStatusDocumentManager
= new SystemConfigurationItem()
{
Code = "PostOrderStatusDocumentManager",
Name = "Envoi CartStatusDocument",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem NetRestoManager
= new SystemConfigurationItem()
{
Code = "NetRestoManager",
Name = "NetResto",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem NeptingManager
= new SystemConfigurationItem()
{
Code = "NeptingManager",
Name = "Nepting",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PostCartStatusDocumentManager
= new SystemConfigurationItem()
{
Code = "PostCartStatusDocumentManager",
Name = "Envoi CartStatusDocument",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PostReceiptDocumentManager
= new SystemConfigurationItem()
{
Code = "PostReceiptDocumentManager",
Name = "Envoi ReceiptDocument",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem SharedPrintersManager
= new SystemConfigurationItem()
{
Code = "SharedPrintersManager",
Name = "IMPRIMANTES PARTAGEES",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PreparationProfilsManager
= new SystemConfigurationItem()
{
Code = "PreparationProfilsManager",
Name = "PROFILS PREPARATIONS",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem WebApiManager
= new SystemConfigurationItem()
{
Code = "WebApiManager",
Name = "API WEB",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem WebAppsManager
= new SystemConfigurationItem()
{
Code = "WebAppsManager",
Name = "ACCES APPS WEB BRIMERA",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem AccountingAccountManagerV4
= new SystemConfigurationItem()
{
Code = "AccountingAccountManagerV4",
Name = "COMPTABILITE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CustomerAccountLineColumnsManager
= new SystemConfigurationItem()
{
Code = "CustomerAccountLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT COMPTE CLIENT",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CancelledDetailLineColumnsManager
= new SystemConfigurationItem()
{
Code = "CancelledDetailLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT ANNULATION DES ARTICLES",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem NegativeSalesDetailLineColumnsManager
= new SystemConfigurationItem()
{
Code = "NegativeSalesDetailLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT ARTICLES NEGATIFS",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CancelledCashInSalesOrderLineColumnsManager
= new SystemConfigurationItem()
{
Code = "CancelledCashInSalesOrderLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT ANNULEATIONS REGLEMENTS TICKETS",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CashInSalesOrderLineColumnsManager
= new SystemConfigurationItem()
{
Code = "CashInSalesOrderLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT REGLEMENTS TICKETS",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CashInCashControlLineColumnsManager
= new SystemConfigurationItem()
{
Code = "CashInCashControlLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT ENCAISSEMENTS",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CashDrawerOutLineColumnsManager
= new SystemConfigurationItem()
{
Code = "CashDrawerOutLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT SORTIES",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem GiftCardOperationLineColumnsManager
= new SystemConfigurationItem()
{
Code = "GiftCardOperationLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT OPERATION CARTE CADEAU",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem SalesHeaderLineColumnsManager
= new SystemConfigurationItem()
{
Code = "SalesHeaderLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT ENTETE TICKET",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem SalesAndCashInLineColumnsManager
= new SystemConfigurationItem()
{
Code = "SalesAndCashInLineColumnsManager",
Name = "CONFIGURATION COLONNES DONNEES DE CONTROL",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem SalesDetailLineColumnsManager
= new SystemConfigurationItem()
{
Code = "SalesDetailLineColumnsManager",
Name = "CONFIGURATION COLONNES EXPORT VENTES",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PricingPlanningManager
= new SystemConfigurationItem()
{
Code = "PricingPlanningManager",
Name = "CONFIGURATION DU PLANNING PRIX",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem ScoringManager
= new SystemConfigurationItem()
{
Code = "ScoringManager",
Name = "CONFIGURATION DU SCORING",SystemConfiguration = ESystemConfiguration.ScoringSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem ScoringManagerV2
= new SystemConfigurationItem()
{
Code = "ScoringManagerV2",
Name = "CONFIGURATION DU SCORING",SystemConfiguration = ESystemConfiguration.ScoringSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem BarDistributionManager
= new SystemConfigurationItem()
{
Code = "BarDistributionManager",
Name = "CONFIGURATION CONTROL BOISSON",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = false
};public static SystemConfigurationItem BusinessConfigurationData
= new SystemConfigurationItem()
{
Code = "BusinessConfigurationData",
Name = "CONFIGURATION BUSINESS",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem BusinessEntityData
= new SystemConfigurationItem()
{
Code = "BusinessEntityData",
Name = "DONNEES ETABLISSMENT",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem AccountingAccountColumnsManager
= new SystemConfigurationItem()
{
Code = "AccountingAccountColumnsManager",
Name = "COLONNES COMPTABILITE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem SupplierOrderExportOptionsConfigurationStateManager
= new SystemConfigurationItem()
{
Code = "SupplierOrderExportOptionsConfigurationStateManager",
Name = "OPTIONS EXPORT COMMANDES FOURNISSEUR",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem AccountingAccountManager1
= new SystemConfigurationItem()
{
Code = "AccountingAccountManager1",
Name = "COMPTABILITE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem AccountingAccountManager2
= new SystemConfigurationItem()
{
Code = "AccountingAccountManager2",
Name = "COMPTABILITE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem DefaultSalesType
= new SystemConfigurationItem()
{
Code = "DefaultSalesType",
Name = "TYPE DE VENTE PAR DEFAUT",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem ReceiptPrinter1
= new SystemConfigurationItem()
{
Code = "ReceiptPrinter1",
Name = "TICKET",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem UserReportManager
= new SystemConfigurationItem()
{
Code = "UserReportManager",
Name = "RAPPORT UTILISATEUR",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CustomerDisplay1
= new SystemConfigurationItem()
{
Code = "CustomerDisplay1",
Name = "AFFICHEUR CLIENT",SystemConfiguration = ESystemConfiguration.ClientDisplaySystem,
};public static SystemConfigurationItem DallasSystem1
= new SystemConfigurationItem()
{
Code = "DallasSystem1",
Name = "SYSTEME DALLAS",SystemConfiguration = ESystemConfiguration.DallasSystem,
};public static SystemConfigurationItem KitchenPrinter1
= new SystemConfigurationItem()
{
Code = "KitchenPrinter1",
Name = "CUISINE 1",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem KitchenPrinter2
= new SystemConfigurationItem()
{
Code = "KitchenPrinter2",
Name = "CUISINE 2",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem KitchenPrinter3
= new SystemConfigurationItem()
{
Code = "KitchenPrinter3",
Name = "CUISINE 3",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem KitchenPrinter4
= new SystemConfigurationItem()
{
Code = "KitchenPrinter4",
Name = "CUISINE 4",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem BarPrinter1
= new SystemConfigurationItem()
{
Code = "BarPrinter1",
Name = "BAR 1",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem BarPrinter2
= new SystemConfigurationItem()
{
Code = "BarPrinter2",
Name = "BAR 2",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem BarPrinter3
= new SystemConfigurationItem()
{
Code = "BarPrinter3",
Name = "BAR 3",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem BarPrinter4
= new SystemConfigurationItem()
{
Code = "BarPrinter4",
Name = "BAR 4",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem PrepaPrinter1
= new SystemConfigurationItem()
{
Code = "PrepaPrinter1",
Name = "PREPA 1",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem PrepaPrinter2
= new SystemConfigurationItem()
{
Code = "PrepaPrinter2",
Name = "PREPA 2",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem PrepaPrinter3
= new SystemConfigurationItem()
{
Code = "PrepaPrinter3",
Name = "PREPA 3",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem PrepaPrinter4
= new SystemConfigurationItem()
{
Code = "PrepaPrinter4",
Name = "PREPA 4",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem KitchenPrinter1Options
= new SystemConfigurationItem()
{
Code = "KitchenPrinter1Options",
Name = "OPTIONS CUISINE 1",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem KitchenPrinter2Options
= new SystemConfigurationItem()
{
Code = "KitchenPrinter2Options",
Name = "OPTIONS CUISINE 2",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem KitchenPrinter3Options
= new SystemConfigurationItem()
{
Code = "KitchenPrinter3Options",
Name = "OPTIONS CUISINE 3",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem KitchenPrinter4Options
= new SystemConfigurationItem()
{
Code = "KitchenPrinter4Options",
Name = "OPTIONS CUISINE 4",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem BarPrinter1Options
= new SystemConfigurationItem()
{
Code = "BarPrinter1Options",
Name = "OPTIONS BAR 1",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem BarPrinter2Options
= new SystemConfigurationItem()
{
Code = "BarPrinter2Options",
Name = "OPTIONS BAR 2",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem BarPrinter3Options
= new SystemConfigurationItem()
{
Code = "BarPrinter3Options",
Name = "OPTIONS BAR 3",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem BarPrinter4Options
= new SystemConfigurationItem()
{
Code = "BarPrinter4Options",
Name = "OPTIONS BAR 4",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem PrepaPrinter1Options
= new SystemConfigurationItem()
{
Code = "PrepaPrinter1Options",
Name = "OPTIONS PREPA 1",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem PrepaPrinter2Options
= new SystemConfigurationItem()
{
Code = "PrepaPrinter2Options",
Name = "OPTIONS PREPA 2",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem PrepaPrinter3Options
= new SystemConfigurationItem()
{
Code = "PrepaPrinter3Options",
Name = "OPTIONS PREPA 3",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem PrepaPrinter4Options
= new SystemConfigurationItem()
{
Code = "PrepaPrinter4Options",
Name = "OPTIONS PREPA 4",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem PreparationPerProduct
= new SystemConfigurationItem()
{
Code = "PreparationPerProduct",
Name = "PREPARATION PAR PRODUIT",SystemConfiguration = ESystemConfiguration.PreparationSystem,
};public static SystemConfigurationItem CashDrawer1
= new SystemConfigurationItem()
{
Code = "CashDrawer1",
Name = "TIROIR CAISSE",SystemConfiguration = ESystemConfiguration.CashDrawerSystem,
};public static SystemConfigurationItem CashDrawer2
= new SystemConfigurationItem()
{
Code = "CashDrawer2",
Name = "TIROIR CAISSE 2",SystemConfiguration = ESystemConfiguration.CashDrawerSystem,
};public static SystemConfigurationItem CashTracer
= new SystemConfigurationItem()
{
Code = "CashTracer",
Name = "TRACEUR ENCAISSEMENT",SystemConfiguration = ESystemConfiguration.CashControlTracer,
};public static SystemConfigurationItem BarCodeReader1
= new SystemConfigurationItem()
{
Code = "BarCodeReader1",
Name = "LECTEUR CODE BARRE 1",SystemConfiguration = ESystemConfiguration.BarCodeSystem,
};public static SystemConfigurationItem BarCodeReader2
= new SystemConfigurationItem()
{
Code = "BarCodeReader2",
Name = "LECTEUR CODE BARRE 2",SystemConfiguration = ESystemConfiguration.BarCodeSystem,
};public static SystemConfigurationItem BarCodeReader3
= new SystemConfigurationItem()
{
Code = "BarCodeReader3",
Name = "LECTEUR CODE BARRE 3",SystemConfiguration = ESystemConfiguration.BarCodeSystem,
};public static SystemConfigurationItem BarCodeReader4
= new SystemConfigurationItem()
{
Code = "BarCodeReader4",
Name = "LECTEUR CODE BARRE 4",SystemConfiguration = ESystemConfiguration.BarCodeSystem,
};public static SystemConfigurationItem Tpe1
= new SystemConfigurationItem()
{
Code = "Tpe1",
Name = "TPE",SystemConfiguration = ESystemConfiguration.TpeSystem,
};public static SystemConfigurationItem Balance1
= new SystemConfigurationItem()
{
Code = "Balance1",
Name = "BALANCE",SystemConfiguration = ESystemConfiguration.WeightManager,
};public static SystemConfigurationItem ClientServer1
= new SystemConfigurationItem()
{
Code = "ClientServer1",
Name = "RESEAU",SystemConfiguration = ESystemConfiguration.ClientServerSystem,
};public static SystemConfigurationItem FullBackup1
= new SystemConfigurationItem()
{
Code = "FullBackup1",
Name = "SAUVEGARDE INTEGRALE",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem IncrementalBackup1
= new SystemConfigurationItem()
{
Code = "IncrementalBackup1",
Name = "SAUVEGARDE INCREMENTALE",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem CloudBackup
= new SystemConfigurationItem()
{
Code = "CloudBackup",
Name = "SAUVEGARDE SERVEUR CLOUD",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem ExeUpgrade1
= new SystemConfigurationItem()
{
Code = "ExeUpgrade1",
Name = "MISE A JOUR AUTO",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem StepVoucherSystem1
= new SystemConfigurationItem()
{
Code = "StepVoucherSystem1",
Name = "BON D'ACHAT PAR TRANCHE",SystemConfiguration = ESystemConfiguration.VoucherSystem,
};public static SystemConfigurationItem GDrive1
= new SystemConfigurationItem()
{
Code = "GDrive1",
Name = "GOOGLE DRIVE",SystemConfiguration = ESystemConfiguration.None,
};public static SystemConfigurationItem SmtpConfig
= new SystemConfigurationItem()
{
Code = "SmtpConfig",
Name = "SMTP",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CashFund
= new SystemConfigurationItem()
{
Code = "CashFund",
Name = "FOND DE CAISSE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem ProductBarCode
= new SystemConfigurationItem()
{
Code = "ProductBarCode",
Name = "CODE BARRE PRODUIT",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem ProductPage
= new SystemConfigurationItem()
{
Code = "ProductPage",
Name = "PAGE PRODUIT",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem CustomerAccountSystem
= new SystemConfigurationItem()
{
Code = "CustomerAccountSystem",
Name = "SYSTEME COMPTE CLIENT",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem PaymentTypeOptions
= new SystemConfigurationItem()
{
Code = "PaymentTypeOptions",
Name = "OPTIONS TYPES DE PAIEMENT",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem GlobalDiscountVoucherSystem1
= new SystemConfigurationItem()
{
Code = "GlobalDiscountVoucherSystem1",
Name = "BON REDUCTION LIBRE",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem ProductVoucherSystem
= new SystemConfigurationItem()
{
Code = "ProductVoucherSystem",
Name = "COUPON PRODUIT",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem SalesOrderFunctions
= new SystemConfigurationItem()
{
Code = "SalesOrderFunctions",
Name = "FONCTIONS COMMANDE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem FunctionSecurityManager
= new SystemConfigurationItem()
{
Code = "FunctionSecurityManager",
Name = "SECURITE DES FONCTIONS",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem LocalFunctionSecurityManager
= new SystemConfigurationItem()
{
Code = "LocalFunctionSecurityManager",
Name = "SECURITE LOCALE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = false
};public static SystemConfigurationItem EndOfServiceManager
= new SystemConfigurationItem()
{
Code = "EndOfServiceManager",
Name = "OPTIONS FIN DE SERVICE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem Map
= new SystemConfigurationItem()
{
Code = "Map",
Name = "PLAN DE SALLE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = false
};public static SystemConfigurationItem ArchiveServerManager
= new SystemConfigurationItem()
{
Code = "ArchiveServerManager",
Name = "PARAMETRES SERVEUR ARCHIVE",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem SharedWorkingDataManager
= new SystemConfigurationItem()
{
Code = "SharedWorkingDataManager",
Name = "DONNEES DE TRAVAIL PARTAGEES",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem SalesTypeOptions
= new SystemConfigurationItem()
{
Code = "SalesTypeOptions",
Name = "PARAMETRE GENERAL DES VENTES",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem InventoryStateManager
= new SystemConfigurationItem()
{
Code = "InventoryStateManager",
Name = "LISTE DES INVENTAIRES",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem InstancesStateManager
= new SystemConfigurationItem()
{
Code = "InstancesStateManager",
Name = "LISTE DES INSTANCES",SystemConfiguration = ESystemConfiguration.None,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityOptions
= new SystemConfigurationItem()
{
Code = "FidelityOptions",
Name = "PARAMETRE FIDELITE",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram1
= new SystemConfigurationItem()
{
Code = "FidelityProgram1",
Name = "PROGRAMME FIDELITE 1",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram2
= new SystemConfigurationItem()
{
Code = "FidelityProgram2",
Name = "PROGRAMME FIDELITE 2",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram3
= new SystemConfigurationItem()
{
Code = "FidelityProgram3",
Name = "PROGRAMME FIDELITE 3",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram4
= new SystemConfigurationItem()
{
Code = "FidelityProgram4",
Name = "PROGRAMME FIDELITE 4",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram5
= new SystemConfigurationItem()
{
Code = "FidelityProgram5",
Name = "PROGRAMME FIDELITE 5",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram6
= new SystemConfigurationItem()
{
Code = "FidelityProgram6",
Name = "PROGRAMME FIDELITE 6",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram7
= new SystemConfigurationItem()
{
Code = "FidelityProgram7",
Name = "PROGRAMME FIDELITE 7",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram8
= new SystemConfigurationItem()
{
Code = "FidelityProgram8",
Name = "PROGRAMME FIDELITE 8",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram9
= new SystemConfigurationItem()
{
Code = "FidelityProgram9",
Name = "PROGRAMME FIDELITE 9",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram10
= new SystemConfigurationItem()
{
Code = "FidelityProgram10",
Name = "PROGRAMME FIDELITE 10",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem FidelityProgram11
= new SystemConfigurationItem()
{
Code = "FidelityProgram11",
Name = "PROGRAMME FIDELITE 11",SystemConfiguration = ESystemConfiguration.VoucherSystem,IsGlobalConfiguration = true
};public static SystemConfigurationItem CashAutomate1
= new SystemConfigurationItem()
{
Code = "CashAutomate1",
Name = "MONNAYEUR",SystemConfiguration = ESystemConfiguration.CashAutomaticSystem,IsGlobalConfiguration = false
};
#endregion
    }
}
