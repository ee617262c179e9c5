/*
 * Keeps the app-wide state of a sales app in one shared Appx instance that is created on first
 * read: the payment-terminal and Nepting session flags, the app version values, the loaded
 * configuration object, and the current user, POS machine and order. LoadConfigObject stores a
 * configuration and then rebuilds the RefData tree. The nested Ref classes read Appx.Instance's
 * configuration and index products, keyboard pages, product sets, payment types, sales types,
 * sales-location items and taxes into caches keyed by id or by name. OpData is created once with
 * the instance and is not replaced when a configuration is reloaded. Every Ref class and RefData
 * accessor reads through Appx.Instance, so the configuration must be loaded on that shared
 * instance before any of them is built or read.
 */
using System;
using Brimera.ApplicationObjects;
using Brimera.Objects;
using Brimera.Security;
using System.Collections.Generic;
using System.Linq;
using JalvoVan.Caching;
using JalvoVan.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace JalvoVan.Models {
    /// <summary>
    /// Shared application state. The code reaches it through Instance rather than constructing it,
    /// because the nested Ref classes only ever read Appx.Instance.
    /// </summary>
    public class Appx {

        #region Static

        /// <summary>
        /// Backing field for Instance. It stays null until the first read of Instance.
        /// </summary>
        private static Appx S_Instance;

        /// <summary>
        /// Returns the one shared Appx and builds it on first access. Building it runs the
        /// constructor, which creates OpData and so resolves the notification service.
        /// </summary>
        public static Appx Instance {
            get {
                // The first caller creates the instance. Every later read returns that same
                // object, so flags and configuration set through it are visible everywhere.
                if (S_Instance == null) S_Instance = new Models.Appx();
                return S_Instance;
            }
        }

        #endregion
        /// <summary>
        /// Starts as the text "EUR" and can only be changed from inside this class.
        /// </summary>
        public string CurrencySymbol { get; private set; } = "EUR";

        /// <summary>
        /// Creates the operation data right away, so Op is never null on a constructed Appx. Ref
        /// stays null until a configuration is loaded.
        /// </summary>
        public Appx() {
            Op = new OpData();
        }

        #region Fields

        private bool _IsSleeping;

        private bool _IsCarrePAY = false;

        private bool _IsCarrePAYWithNepting = false;

        /// <summary>
        /// Cleared by LoadConfigObject, so every newly loaded configuration starts with Nepting
        /// marked as not logged in.
        /// </summary>
        private bool _IsNeptingLogged = false;

        /// <summary>
        /// Null means no login time is known. IsNeptingLoggedDateGreaterThan1Day treats that as
        /// more than a day old.
        /// </summary>
        private DateTime? _NeptingLoggedDate = null;

        private bool _IsCarrePAYWithYavin = false;

        #endregion


        #region Public Propreties
        public bool IsSleeping {
            get { return _IsSleeping; }
            set { _IsSleeping = value; }
        }

        public bool IsCarrePAY {
            get { return _IsCarrePAY; }
            set { _IsCarrePAY = value; }
        }

        public bool IsCarrePAYWithNepting {
            get { return _IsCarrePAYWithNepting; }
            set { _IsCarrePAYWithNepting = value; }
        }

        /// <summary>
        /// The first term reduces to "logged in AND login more than a day old, or with no date".
        /// The second term is true when an offline transaction count is present and is not "0".
        /// Example: logged in two days ago gives true. Not logged in with count "3" gives true. Not
        /// logged in with count "0" or blank gives false.
        /// </summary>
        public bool IsNeptingShouldLogout => !(!_IsNeptingLogged || !IsNeptingLoggedDateGreaterThan1Day) ||
                                             (!string.IsNullOrWhiteSpace(NeptingOfflineTrsCount) && NeptingOfflineTrsCount != "0");

        public bool IsNeptingLogged {
            get { return _IsNeptingLogged; }
            set { _IsNeptingLogged = value; }
        }

        /// <summary>
        /// True when no login date is set, or when login plus 24 hours is already in the past.
        /// Example: logged at hour 9 yesterday and now it is hour 10 today, so 9 + 24 is before now
        /// and the result is true. At exactly 24 hours the strict &lt; gives false.
        /// </summary>
        public bool IsNeptingLoggedDateGreaterThan1Day => !_NeptingLoggedDate.HasValue || _NeptingLoggedDate.Value.AddDays(1) < DateTime.Now;

        public DateTime? NeptingLoggedDate {
            get { return _NeptingLoggedDate; }
            set { _NeptingLoggedDate = value; }
        }

        /// <summary>
        /// Accepts the Nepting merchant label only when it matches the first business entity's Name
        /// or NameAlias1. The match ignores case using the current culture. Returns false when no
        /// configuration is loaded, when the entity list is null or empty, or when the label is
        /// null.
        /// </summary>
        public bool IsNeptingMerchantLabelAccepted {
            get {
				var isValid = false;
				if (ConfigObject != null)
				{
	                if (ConfigObject.BusinessEntities != null && ConfigObject.BusinessEntities.Length>0) {
		                var be = ConfigObject.BusinessEntities[0];
		                // Example: a Name of "Cafe" and a label of "CAFE" match. When Name is
		                // null, only NameAlias1 is compared.
		                if ((be.Name != null && be.Name.Equals(NeptingMerchantLabel, StringComparison.CurrentCultureIgnoreCase))
		                    || (be.NameAlias1 != null && be.NameAlias1.Equals(NeptingMerchantLabel, StringComparison.CurrentCultureIgnoreCase))) {
			                isValid = true;    
		                }
	                }
				}

	            return isValid;
            }
        }

        public string NeptingToken { get; set; }
        public string NeptingCurrencyCode { get; set; }
        public string NeptingCurrencyFraction { get; set; }
        public string NeptingCurrencyAlpha { get; set; }
        /// <summary>
        /// Held as text. IsNeptingShouldLogout treats blank, whitespace or exactly "0" as no
        /// pending offline transactions. Any other text, including "00", counts as pending.
        /// </summary>
        public string NeptingOfflineTrsCount { get; set; }
        /// <summary>
        /// Compared against the first business entity's names by IsNeptingMerchantLabelAccepted.
        /// </summary>
        public string NeptingMerchantLabel { get; set; }

        public bool IsCarrePAYWithYavin
        {
            get { return _IsCarrePAYWithYavin; }
            set { _IsCarrePAYWithYavin = value; }
        }
        
        /// <summary>
        /// Fixed version text. MobileVersionDate derives a month from its second dot-separated
        /// part.
        /// </summary>
        public string MobileVersion {
            get { return "4.2407.106"; }
        }

        /// <summary>
        /// Takes the second dot-separated part of MobileVersion as X1YYMMP. Its first two digits
        /// are added to 2000 to get the year, and the next two digits are the month. The day is
        /// always 1.
        /// </summary>
        public DateTime MobileVersionDate {
            get {
                string X1YYMMP;
                // Split('.')[1] requires at least one dot in MobileVersion. Without one, the index
                // is out of range and this throws.
                X1YYMMP = MobileVersion.Split('.')[1];

                // A one-character middle part yields the fixed fallback value rather than being
                // parsed.
                if (X1YYMMP.Length == 1) return new DateTime(2000, 1, 1);
                int Year, Month;
                // A middle part of two or three characters makes Substring throw. Characters after
                // the fourth are ignored. int.Parse throws on non-digits, and a month outside 1–12
                // makes the DateTime constructor throw.
                Year = int.Parse(X1YYMMP.Substring(0, 2));
                Month = int.Parse(X1YYMMP.Substring(2, 2));

                return new DateTime(2000 + Year, Month, 1);
            }
        }

        public string MobileCopyRight {
            get { return "2024 - Brimera System"; }
        }

        /// <summary>
        /// The displayed name depends only on IsCarrePAY. The Nepting and Yavin flags do not change
        /// it.
        /// </summary>
        public string AppName {
            get {
                if (IsCarrePAY)
                    return "Carré PAD & PAY";
                else return "Carré PAD";}
        }

        /// <summary>
        /// Reads the backing field directly. The ConfigObject property is private, so callers
        /// outside the class use this check.
        /// </summary>
        public bool IsConfigObjectLoaded {
            get { return _ConfigObject != null; }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Backing field for the loaded configuration. Nothing in this file sets it to null once it
        /// has been assigned.
        /// </summary>
        private ConfigObject _ConfigObject;
        /// <summary>
        /// Private, so the only outside path to set it is LoadConfigObject. The setter has side
        /// effects, so the field should not be assigned directly when Ref must follow.
        /// </summary>
        private ConfigObject ConfigObject {
            get { return _ConfigObject; }
            // A null value throws at the ServerDate read, before Ref is rebuilt.
            set {
                _ConfigObject = value;
                // The server clock offset is only updated when the server date is within the last
                // day or later. Example: a server date two days old leaves
                // SystemConfig.ServerDateOffset unchanged. A server date five minutes ahead stores
                // about +5 minutes.
                if (_ConfigObject.ServerDate > DateTime.Now.AddDays(-1))
                    SystemConfig.ServerDateOffset = _ConfigObject.ServerDate - DateTime.Now;
                // Must come after _ConfigObject is set. Every Ref constructor reads
                // Appx.Instance.ConfigObject, so building it earlier would index the previous
                // configuration or throw on null. The new RefData also starts all its
                // configuration state managers at null.
                Ref = new RefData();
                // The POS machine and licence reader are cleared because they came from the
                // previous configuration. CurrentUser, LicenceReaderExtension and Op are left as
                // they are.
                CurrentPosMachine = null;
                LicenceReader = null;
            }
        }

        /// <summary>
        /// Entry point for installing a configuration. Call it on Appx.Instance: the RefData built
        /// inside always reads the shared instance's configuration, not this object's.
        /// </summary>
        public void LoadConfigObject(ConfigObject configObject) {
            ConfigObject = configObject;
            // Set after the Ref rebuild, so a throwing rebuild leaves the previous Nepting login
            // flag in place.
            IsNeptingLogged = false;
        }

        #endregion

        #region Variables

        /// <summary>
        /// Replaced as a whole on every configuration load. Code that cached an older RefData, or
        /// one of its caches, keeps reading the old data.
        /// </summary>
        public RefData Ref { get; private set; }
        /// <summary>
        /// Created once in the constructor and never replaced, so sales orders and notification
        /// statuses survive configuration reloads.
        /// </summary>
        public OpData Op { get; private set; }

        #endregion

        #region Properties

        /// <summary>
        /// Null when no configuration is loaded. Otherwise it is the configuration's own version
        /// text, which can also be null.
        /// </summary>
        public string Version {
            get {
                if (ConfigObject != null) {
                    return ConfigObject.Version;
                }
                return null;
            }
        }

        /// <summary>
        /// Compares two versions part by part as numbers, so "4.4.2206.1000" is above
        /// "4.4.2206.414"; text that is no version is compared as text.
        /// </summary>
        public static int CompareVersion(string version, string other) {
            System.Version a, b;
            // System.Version.TryParse needs two to four numeric parts. A single number such as
            // "4", or five or more parts, fails and falls through to the text comparison.
            if (System.Version.TryParse(version, out a) && System.Version.TryParse(other, out b))
                return a.CompareTo(b);
            // Ordinal comparison when either side is not a parseable version. Example: "4" against
            // "4.1" compares as text, and the shorter prefix sorts first, giving a negative
            // result. Only the sign is meaningful.
            return string.CompareOrdinal(version, other);
        }

        /// <summary>
        /// Code of the first business entity. Null when there is no configuration or the entity
        /// list is null or empty.
        /// </summary>
        public string ConfigBrimeraCode {
            get {
                if (ConfigObject != null) {
                    if (ConfigObject.BusinessEntities != null && ConfigObject.BusinessEntities.Length > 0) {
                        return ConfigObject.BusinessEntities[0].BrimeraCode;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// POS identifier from the loaded configuration, or null when none is loaded.
        /// </summary>
        public string ConfigPosId {
            get {
                if (ConfigObject != null) {
                    return ConfigObject.PosId;
                }
                return null;
            }
        }

        /// <summary>
        /// Name of the first business entity, with the same null rules as ConfigBrimeraCode.
        /// </summary>
        public string ConfigBusinessName {
            get {
                if (ConfigObject != null) {
                    if (ConfigObject.BusinessEntities != null && ConfigObject.BusinessEntities.Length > 0) {
                        return ConfigObject.BusinessEntities[0].Name;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// First alias of the first business entity, with the same null rules as
        /// ConfigBusinessName.
        /// </summary>
        public string ConfigBusinessNameAlias1 {
            get {
                if (ConfigObject != null) {
                    if (ConfigObject.BusinessEntities != null && ConfigObject.BusinessEntities.Length > 0) {
                        return ConfigObject.BusinessEntities[0].NameAlias1;
                    }
                }
                return null;
            }
        }

        private User _CurrentUser;
        public User CurrentUser {
            get { return _CurrentUser; }
            set { _CurrentUser = value; }
        }

        public double KeyboardFontSize { get; internal set; }

        public int KeyboardDisplayMode { get; internal set; }

        /// <summary>
        /// Cleared to null whenever a configuration is loaded through the ConfigObject setter.
        /// </summary>
        public PosMachine CurrentPosMachine { get; internal set; }

        /// <summary>
        /// Also cleared on every configuration load. LicenceReaderExtension is not cleared there.
        /// </summary>
        public LicenceReader LicenceReader { get; internal set; }

        public LicenceReader LicenceReaderExtension { get; internal set; }

        public OpData.OpSalesOrder CurrentOpSalesOrder { get; internal set; }

        public bool DebugMode { get; internal set; }

        /// <summary>
        /// The configuration's xModifiedDate, or null with no configuration. IsConfigObjectExpired
        /// measures its timeout from this value.
        /// </summary>
        public DateTime? ConfigDate {
            get {
                if (ConfigObject != null)
                    return ConfigObject.xModifiedDate;
                return null;
            }
        }

        /// <summary>
        /// Moves the loaded configuration's modified date to now plus the given hours, which pushes
        /// the expiry check forward. Example: ignoring 2 hours with a 24-hour timeout makes the
        /// configuration expire 26 hours from now. This changes the configuration object itself and
        /// does nothing when none is loaded.
        /// </summary>
        public void IgnoreConfigObjectExpiration(int ignoreDurationInH) {
            if (ConfigObject != null)
                ConfigObject.xModifiedDate = DateTime.Now.AddHours(ignoreDurationInH);
        }

        /// <summary>
        /// True once the modified date plus the timeout lies in the past. Example: modified at hour
        /// 8 with a 12-hour timeout gives expired after hour 20. At exactly hour 20 the delay is
        /// zero, and zero is not below zero, so the result is still false.
        /// </summary>
        public bool IsConfigObjectExpired(int configTimeOutInH) {
            // With no configuration or no modified date, the configuration is reported as not
            // expired.
            if (ConfigDate == null)
                return false;
            var tOut = ConfigDate.Value.AddHours(configTimeOutInH);
            var delay = tOut - DateTime.Now;

            if (delay.TotalSeconds < 0) {
                return true;
            }
            return false;
        }

        #endregion

        #region Public Method

        #endregion

        #region SubClasses

        /// <summary>
        /// Common base of RefData and its nested Ref classes. Its protected constructor means it
        /// can only be built as one of those subclasses.
        /// </summary>
        public abstract class AppxItem {

            protected AppxItem() {
            }
        }

        /// <summary>
        /// Operation data that lives for the whole life of the shared Appx. It holds the
        /// notification manager, the sales-order cache and the per-cart notification statuses.
        /// </summary>
        public class OpData {
            public INotificationManager NotificationManager;
            /// <summary>
            /// Cache of open sales orders. Unlike the Ref caches, it is not rebuilt when a
            /// configuration is loaded.
            /// </summary>
            public ObjectCacheManager<OpSalesOrder> SalesOrders = new ObjectCacheManager<OpSalesOrder>();
            /// <summary>
            /// Sales status per Guid. Because the key is a Guid, each key holds only one status at
            /// a time.
            /// </summary>
            public Dictionary<Guid, ESalesStatus> CartNotificationStatuses = new Dictionary<Guid, ESalesStatus>();

            /// <summary>
            /// Constructeur.
            /// </summary>
            public OpData() {
            

                // DependencyService.Get returns null when no INotificationManager is registered on
                // the platform. In that case the subscription below throws and Appx cannot be
                // constructed.
                NotificationManager = DependencyService.Get<INotificationManager>();
                // The handler casts the event arguments to NotificationEventArgs. A different
                // argument type makes the cast throw inside the event.
                NotificationManager.NotificationReceived += (sender, eventArgs) => {
                    var evtData = (NotificationEventArgs)eventArgs;
                };
            }
            /// <summary>
            /// Sous-classe.
            /// </summary>
            public class OpSalesOrder {              

            
                /// <summary>
                /// Starts with empty collections, so callers can add to them without null checks
                /// unless they replace them through the public setters.
                /// </summary>
                public OpSalesOrder() {
                    SalesOrderDetails = new Dictionary<Guid, SalesOrderDetail>();
                    SalesOrderPayments = new List<SalesOrderPayment>();
                    EventLogs = new List<EventLog>();
                    PosMachineEvents = new List<PosMachineEvent>();
                    // Defaults to Merge, so a new order is not in read mode.
                    MergeMode = EMergeMode.Merge;
                }
                /// <summary>
                /// Commande courante.
                /// </summary>
                public SalesOrder SalesOrder { get; set; }

                /// <summary>
                /// Détail de la commande indexé par identifiant de produit à commander.
                /// </summary>
                public Dictionary<Guid, SalesOrderDetail> SalesOrderDetails { get; set; }

                /// <summary>
                /// Paiements cumulés pour éviter de valider un montant supérieur au total de la commande.
                /// </summary>
                public List<SalesOrderPayment> SalesOrderPayments { get; set; }

                /// <summary>
                /// Log d'événements.
                /// </summary>
                public List<EventLog> EventLogs { get; set; }

                /// <summary>
                /// Log des événements de la caisse.
                /// </summary>
                public List<PosMachineEvent> PosMachineEvents { get; set; }

                /// <summary>
                /// Mode de fusion au moment de la copie de la commande dans le panier courant.
                /// </summary>
                public EMergeMode MergeMode { get; set; }

                /// <summary>
                /// Retourne une valeur 'vrai' si le panier est consultable seulement.
                /// </summary>
                public bool IsReadMode { get { return MergeMode == EMergeMode.Read; } }

                /// <summary>
                /// Retourne une valeur 'vrai' si le panier doit occuper l'espace maximum de la fenêtre.
                /// </summary>
                public bool IsMaxVisibility { get; set; }
            }
        }

        /// <summary>
        /// Classe des données techniques.
        /// </summary>
        public class RefData : AppxItem {
            /// <summary>
            /// Builds every Ref index from Appx.Instance.ConfigObject in this fixed order.
            /// Products, payment types, sales types, product items, product pages, product sets,
            /// sales-location items and taxes are captured now. Adjectives and product
            /// configurations are queried again on each call. Any null configuration list read
            /// without a check throws here, inside the ConfigObject setter.
            /// </summary>
            public RefData() {
                Adjectives = new RefAdjectives();
                Products = new RefProducts();
                SalesTypes = new RefSalesTypes();
                PaymentTypes = new RefPaymentTypes();
                ProductItems = new RefProductItems();
                ProductPages = new RefProductPages();
                ProductSets = new RefProductSets();
                SalesLocationItems = new RefSalesLocationItems();
                ProductConfigurations = new RefProductConfigurations();
                Taxes = new RefTaxes();
            }


            #region Configuration State Managers

            /// <summary>
            /// The configuration state managers start at null on each new RefData. Because a
            /// configuration load replaces Ref, those loads also reset them.
            /// </summary>
            internal FunctionSecuritySystemConfigurationStateManager S_FunctionSecurityManager;
            internal ProductPageConfigurationStateManager S_ProductPageOptionsManager;
            internal MapConfigurationStateManager S_MapManager;
            internal PaymentTypeOptionsConfigurationStateManager S_PaymentTypeOptionsManager;
            internal GlobalDiscountVoucherSystemConfigurationStateManager S_GlobalDiscountVoucherSystem1Manager;
            internal SalesTypeOptionsConfigurationStateManager S_SalesTypeOptionsManager;
            internal GlobalPreparationOptionsSystemConfigurationStateManager S_KitchenPrinter2OptionsManager;
            internal GlobalPreparationOptionsSystemConfigurationStateManager S_KitchenPrinter1OptionsManager;
            internal GlobalPreparationOptionsSystemConfigurationStateManager S_KitchenPrinter4OptionsManager;
            internal GlobalPreparationOptionsSystemConfigurationStateManager S_KitchenPrinter3OptionsManager;
            internal GlobalPreparationOptionsSystemConfigurationStateManager S_BarPrinter1OptionsManager;
            internal GlobalPreparationOptionsSystemConfigurationStateManager S_BarPrinter2OptionsManager;
            internal GlobalPreparationOptionsSystemConfigurationStateManager S_BarPrinter3OptionsManager;
            internal GlobalPreparationOptionsSystemConfigurationStateManager S_BarPrinter4OptionsManager;
            internal PricingPlanningSystemConfigurationStateManager S_PricingPlanningManager;
            internal SharedPrintersSystemConfigurationStateManager S_SharedPrintersManager;
            internal PreparationProfilsSystemConfigurationStateManager S_PreparationProfilsManager;
            internal NeptingSystemConfigurationStateManager S_NeptingManager;
            internal CarreWebApiClientCredentialsSystemConfigurationStateManager S_CarreWebApiClientCredentialsManager;

            #endregion

            #region Data Variables

            /// <summary>
            /// Données techniques des adjectifs.
            /// </summary>
            public RefAdjectives Adjectives { get; private set; }

            /// <summary>
            /// Données techniques des produits.
            /// </summary>
            public RefProducts Products { get; private set; }


            /// <summary>
            /// Données techniques des types de paiements.
            /// </summary>
            public RefPaymentTypes PaymentTypes { get; private set; }

            /// <summary>
            /// Données techniques des types de vente.
            /// </summary>
            public RefSalesTypes SalesTypes { get; private set; }


            /// <summary>
            /// Données techniques des items de clavier produit.
            /// </summary>
            public RefProductItems ProductItems { get; private set; }


            /// <summary>
            /// Données techniques des claviers produit.
            /// </summary>
            public RefProductPages ProductPages { get; private set; }

            /// <summary>
            /// Données techniques des sets produit.
            /// </summary>
            public RefProductSets ProductSets { get; private set; }

            /// <summary>
            /// Données techniques des items des espaces de vente.
            /// </summary>
            public RefSalesLocationItems SalesLocationItems { get; private set; }

            /// <summary>
            /// Données techniques des taxes.
            /// </summary>
            public RefTaxes Taxes { get; private set; }

            /// <summary>
            /// Données techniques des productConfigurations (association produit grille tailles et grille couleurs).
            /// </summary>
            public RefProductConfigurations ProductConfigurations { get; private set; }

            #endregion

            #region Accessors

            /// <summary>
            /// Unlike ConfigBusinessName, this has no checks. It throws when no configuration is
            /// loaded or the business entity list is null or empty.
            /// </summary>
            public BusinessEntity DefaultBusinessEntity {
                get { return Appx.Instance.ConfigObject.BusinessEntities[0]; }
            }


            /// <summary>
            /// This and the accessors below hand back the configuration's own arrays with no null
            /// checks. Changing the returned arrays changes the loaded configuration.
            /// </summary>
            public PosMachine[] PosMachines {
                get { return Appx.Instance.ConfigObject.PosMachines; }
            }

            public SystemConfigurationState[] BusinessEntitySystemConfigurationStates {
                get { return Appx.Instance.ConfigObject.BusinessEntitySystemConfigurationStates; }
            }

            public User[] Users {
                get { return Appx.Instance.ConfigObject.Users; }
            }

            public SalesLocation[] SalesLocations {
                get { return Appx.Instance.ConfigObject.SalesLocations; }
            }


			#region Sub-Classes Adjective

            /// <summary>
            /// Adjective lookups read the configuration on every call instead of caching, so they
            /// always reflect the configuration currently loaded.
            /// </summary>
            public class RefAdjectives : AppxItem {

                public RefAdjectives() {
                
                }

                #region Public Methods

                /// <summary>
                /// Returns the configuration's adjective array as it is, with no filtering or
                /// ordering.
                /// </summary>
                public IEnumerable<Adjective> GetAdjectives() {
                    return Appx.Instance.ConfigObject.Adjectives;
                }

                /// <summary>
                /// Category matching uses == and so is case-sensitive and ordinal. Results are
                /// sorted by Index.
                /// </summary>
                public IEnumerable<Adjective> GetAdjectivesByCategory(string category) {
                    return Appx.Instance.ConfigObject.Adjectives.Where(adj => adj.Category == category).OrderBy(adj => adj.Index);
                }

                /// <summary>
                /// Only adjectives whose category is Adjective.CategoryCooking, sorted by Index.
                /// </summary>
                public IEnumerable<Adjective> GetCookingAdjectives() {
                    return Appx.Instance.ConfigObject.Adjectives.Where(adj => adj.Category == Adjective.CategoryCooking).OrderBy(adj => adj.Index);
                }

                /// <summary>
                /// Every adjective outside the cooking category. The second OrderBy replaces the
                /// first, but LINQ's OrderBy is a stable sort, so adjectives with equal Index stay
                /// in Name order. Example: (Index 1, "Salt"), (Index 0, "Pepper"), (Index 1, "Oil")
                /// comes out as Pepper, Oil, Salt.
                /// </summary>
                public IEnumerable<Adjective> GetOtherAdjectives() {
                    return Appx.Instance.ConfigObject.Adjectives.Where(adj => adj.Category != Adjective.CategoryCooking)
                        .OrderBy(adj => adj.Name).OrderBy(adj => adj.Index);
                }

                /// <summary>
                /// Distinct category names, sorted with the default string comparer. When
                /// includeBracketCategories is false, categories starting with "[" are dropped.
                /// Example: "[Sys]", "Sauce", "Cooking" becomes Cooking, Sauce.
                /// </summary>
                internal IEnumerable<string> GetCategories(Boolean includeBracketCategories = true) {

                    // In the exclusion branch, an adjective with a null category makes StartsWith
                    // throw. In this branch a null category is kept as one distinct entry.
                    if (includeBracketCategories)
                        return GetAdjectives().Select(adj => adj.Category).Distinct().OrderBy(s => s);
                    else
                        return GetAdjectives().Where(adj => !adj.Category.StartsWith("[")).Select(adj => adj.Category).Distinct().OrderBy(s => s);
                }

                #endregion

            }

            #endregion

			#region Sub-Classes PaymentType

            /// <summary>
            /// Payment types indexed both by their Type text and by PaymentTypeId, captured once
            /// when the RefData is built.
            /// </summary>
            public class RefPaymentTypes : AppxItem {

                /// <summary>
                /// The caches are field-initialized before this constructor body runs, so they
                /// exist when the refresh fills them.
                /// </summary>
                public RefPaymentTypes() {
                    RefreshPaymentTypes(Appx.Instance.ConfigObject.PaymentTypes);
                }

                #region Caches

                public ObjectCacheManagerForStringId<PaymentType> PaymentTypeCacheByName = new ObjectCacheManagerForStringId<PaymentType>();
                public ObjectCacheManager<PaymentType> PaymentTypeCacheById = new ObjectCacheManager<PaymentType>();

                #endregion

                #region private Methods

                /// <summary>
                /// Each payment type is refreshed in both caches. A null array leaves both caches
                /// empty, with no error.
                /// </summary>
                private void RefreshPaymentTypes(PaymentType[] paymentTypes) {
                    if (paymentTypes == null) return;
                    foreach (var p in paymentTypes) {
                        PaymentTypeCacheByName.Refresh(p.Type, p);
                        PaymentTypeCacheById.Refresh(p.PaymentTypeId, p);
                    }
                }

                #endregion
            }
            #endregion

			#region Sub-Classes ProductConfiguration

            /// <summary>
            /// Product configurations are queried from the loaded configuration on each call rather
            /// than cached.
            /// </summary>
            public class RefProductConfigurations : AppxItem {

                #region Public Methods

                /// <summary>
                /// Keeps only configurations of the product that are created and have both a size
                /// id and a colour id that are not Guid.Empty. Returns an empty array when nothing
                /// matches.
                /// </summary>
                public ProductConfiguration[] GetProductConfigurations(Guid productId) {
                    return Appx.Instance.ConfigObject.ProductConfigurations
                        .Where(it => it.ProductId == productId && it.IsCreated && it.ProductSizeId!=Guid.Empty && it.ProductColorId!=Guid.Empty).ToArray();
                }

                /// <summary>
                /// Returns the first configuration with that id, or the type's default when none
                /// matches.
                /// </summary>
                public ProductConfiguration GetProductConfigurationById(Guid productConfigurationId) {
                    return Appx.Instance.ConfigObject.ProductConfigurations
                        .Where(it => it.ProductConfigurationId == productConfigurationId).FirstOrDefault();
                }

                #endregion
            
            }

            #endregion

			#region Sub-Classes ProductItem

            /// <summary>
            /// Maps each page id to the product items placed on it, using keyboard pages and set
            /// pages.
            /// </summary>
            public class RefProductItems : AppxItem {

                /// <summary>
                /// For each keyboard page, all keyboard items are scanned for that page id and the
                /// matching array is stored, empty if none. Set pages are then handled the same way
                /// with set items, so a page id present in both lists is refreshed last with its
                /// set items. Each pass does pages × items comparisons.
                /// </summary>
                public RefProductItems() {
                    var productPages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards; // ProductPages from Product Keyboards
                    for (int i = 0; i < productPages.Length; i++) {
                        var pp = productPages[i];
                        var productItems = Appx.Instance.ConfigObject.ProductItemsFromKeyboards.Where(it => it.ProductPageId == pp.ProductPageId).ToArray();
                        ProductItemCache.Refresh(pp.ProductPageId, productItems);
                    }
                    var productPagesOfSets = Appx.Instance.ConfigObject.ProductPagesFromSets; // ProductPages from Product Sets
                    for (int i = 0; i < productPagesOfSets.Length; i++) {
                        var pp = productPagesOfSets[i];
                        var productItems = Appx.Instance.ConfigObject.ProductItemsFromSets.Where(it => it.ProductPageId == pp.ProductPageId).ToArray();
                        ProductItemCache.Refresh(pp.ProductPageId, productItems);
                    }
                }

                #region Caches

                /// <summary>
                /// Keyed by ProductPageId. Each value is the whole item array for that page, not a
                /// single item.
                /// </summary>
                public ObjectCacheManager<ProductItem[]> ProductItemCache = new ObjectCacheManager<ProductItem[]>();

                #endregion
            }

            #endregion

			#region Sub-Classes ProductPage

            /// <summary>
            /// Splits pages by PageType into one cache per type. Standard and
            /// Alternate1–Alternate20 come only from keyboard pages. SideDish, Set,
            /// DiscountVoucher, WithOrWithout and ProductModifier come only from set pages. A page
            /// whose type does not fit its source list, for example a Standard page among set
            /// pages, lands in no cache.
            /// </summary>
            public class RefProductPages : AppxItem {

                public RefProductPages() {

                    ProductPage[] pages = null;

                    // Where, and then ToArray, throws when ProductPagesFromKeyboards is null. In
                    // that case the null check in RefreshProductPages is never reached.
                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Standard).ToArray();
                    RefreshProductPages(pages, StandardProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromSets.Where(it => it.PageType == EProductPageType.SideDish).ToArray();
                    RefreshProductPages(pages, SideDishProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromSets.Where(it => it.PageType == EProductPageType.Set).ToArray();
                    RefreshProductPages(pages, SetProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromSets.Where(it => it.PageType == EProductPageType.DiscountVoucher).ToArray();
                    RefreshProductPages(pages, DiscountVoucherProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromSets.Where(it => it.PageType == EProductPageType.WithOrWithout).ToArray();
                    RefreshProductPages(pages, WithOrWithoutProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate1).ToArray();
                    RefreshProductPages(pages, Alternate1ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate2).ToArray();
                    RefreshProductPages(pages, Alternate2ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate3).ToArray();
                    RefreshProductPages(pages, Alternate3ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate4).ToArray();
                    RefreshProductPages(pages, Alternate4ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate5).ToArray();
                    RefreshProductPages(pages, Alternate5ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate6).ToArray();
                    RefreshProductPages(pages, Alternate6ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate7).ToArray();
                    RefreshProductPages(pages, Alternate7ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate8).ToArray();
                    RefreshProductPages(pages, Alternate8ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate9).ToArray();
                    RefreshProductPages(pages, Alternate9ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate10).ToArray();
                    RefreshProductPages(pages, Alternate10ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate11).ToArray();
                    RefreshProductPages(pages, Alternate11ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate12).ToArray();
                    RefreshProductPages(pages, Alternate12ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate13).ToArray();
                    RefreshProductPages(pages, Alternate13ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate14).ToArray();
                    RefreshProductPages(pages, Alternate14ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate15).ToArray();
                    RefreshProductPages(pages, Alternate15ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate16).ToArray();
                    RefreshProductPages(pages, Alternate16ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate17).ToArray();
                    RefreshProductPages(pages, Alternate17ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate18).ToArray();
                    RefreshProductPages(pages, Alternate18ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate19).ToArray();
                    RefreshProductPages(pages, Alternate19ProductPageCache);

                    pages = Appx.Instance.ConfigObject.ProductPagesFromKeyboards.Where(it => it.PageType == EProductPageType.Alternate20).ToArray();
                    RefreshProductPages(pages, Alternate20ProductPageCache);

                    // ProductModifier pages are taken from the set pages, like the other
                    // non-keyboard types above.
                    pages = Appx.Instance.ConfigObject.ProductPagesFromSets.Where(it => it.PageType == EProductPageType.ProductModifier).ToArray();
                    RefreshProductPages(pages, ProductModifierPageCache);


                }

                #region Caches

                public ObjectCacheManager<ProductPage> StandardProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> SideDishProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> SetProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> DiscountVoucherProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> WithOrWithoutProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate1ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate2ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate3ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate4ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate5ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate6ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate7ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate8ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate9ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate10ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate11ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate12ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate13ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate14ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate15ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate16ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate17ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate18ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate19ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> Alternate20ProductPageCache = new ObjectCacheManager<ProductPage>();
                public ObjectCacheManager<ProductPage> ProductModifierPageCache = new ObjectCacheManager<ProductPage>();

                #endregion

                #region private Methods

                /// <summary>
                /// Stores each page in the given cache under its ProductPageId. A null array leaves
                /// the cache unchanged.
                /// </summary>
                private void RefreshProductPages(ProductPage[] productPages, ObjectCacheManager<ProductPage> objCacheMng) {
                    if (productPages == null) return;
                    foreach (var pp in productPages) {
                        objCacheMng.Refresh(pp.ProductPageId, pp);
                    }
                }

                #endregion
            }

            #endregion

			#region Sub-Classes Product

            /// <summary>
            /// Products indexed by ProductId, plus a second index from barcode text to product id.
            /// </summary>
            public class RefProducts : AppxItem {

                public RefProducts() {
                    RefreshProducts(Appx.Instance.ConfigObject.Products);
                }
                /// <summary>
                /// Pairs a barcode with its product id. ProductBarcodeCache stores this pair, so a
                /// barcode lookup yields an id to look up again in ProductCache.
                /// </summary>
                public struct ProductBarcode {
                    public string Barcode;
                    public Guid Id;
                    public ProductBarcode(string barcode, Guid id) {
                        Barcode = barcode;
                        Id = id;
                    }
                }
                #region Caches

                public ObjectCacheManager<Product> ProductCache = new ObjectCacheManager<Product>();
                public ObjectCacheManagerForStringId<ProductBarcode> ProductBarcodeCache = new ObjectCacheManagerForStringId<ProductBarcode>();


                #endregion

                #region private Methods

                /// <summary>
                /// Every product goes into ProductCache. A null array leaves both caches empty.
                /// </summary>
                private void RefreshProducts(Product[] products) {
                    if (products == null) return;
                    foreach (var p in products) {
                        // Products with a null or empty barcode get no barcode entry but are still
                        // cached by id.
                        if (!string.IsNullOrEmpty(p.BarCode))
                            ProductBarcodeCache.Refresh(p.BarCode,new ProductBarcode(p.BarCode,p.ProductId));
                        ProductCache.Refresh(p.ProductId, p);
                    }
                }



                #endregion

            }

            #endregion

			#region Sub-Classes ProductSet

            /// <summary>
            /// Builds, per product, the ordered pages of its set or composition definition. Set
            /// products and composition products are kept in two separate caches keyed by
            /// ProductId.
            /// </summary>
            public class RefProductSets : AppxItem {

                /// <summary>
                /// The set cache is loaded before the composition cache. The two loads read the
                /// configuration independently and fill different caches.
                /// </summary>
                public RefProductSets() {
                    LoadSetProductSetInCaches();
                    LoadCompositionProductSetInCaches();
                }

                #region Caches

                public ObjectCacheManager<ProductSetInCache> SetProductSetInCachesCache = new ObjectCacheManager<ProductSetInCache>();
                public ObjectCacheManager<ProductSetInCache> CompositionProductSetInCachesCache = new ObjectCacheManager<ProductSetInCache>();

                #endregion

                #region Private Methods

                /// <summary>
                /// Candidates are products that require a set or whose type is SetProduct or
                /// SetContent.
                /// </summary>
                private void LoadSetProductSetInCaches() {
                    IEnumerable<Product> products = Appx.Instance.ConfigObject.Products.Where(p => p.IsSetRequired || p.ProductType == EProductType.SetProduct ||
                                                                                                    p.ProductType == EProductType.SetContent);
                    var productSetInCaches = new List<ProductSetInCache>();

                    foreach (Product p in products) {
                        ProductSet[] productSets = Appx.Instance.ConfigObject.ProductSets.Where(it => it.ProductId == p.ProductId).ToArray();
                        // Only the first ProductSet found for the product is considered. When it
                        // is not of the Set type, or the product has no ProductSet, the product is
                        // skipped even if a later entry is of the Set type.
                        if (productSets == null || productSets.Length == 0 || productSets[0].ProductSetType != (int)EProductSetType.Set) continue;
                        var productSetInCache = new ProductSetInCache {ProductId = p.ProductId};
                            // Collects the pages of that first set, sorted by Index. A set with no
                            // pages still gets an entry with an empty array.
                            productSetInCache.ProductSetPages =
                            (from p1 in Appx.Instance.ConfigObject.ProductSetPages
                        where p1.ProductSetId == productSets[0].ProductSetId
                        orderby p1.Index
                        select p1).ToArray();
                        productSetInCaches.Add(productSetInCache);
                    }

                    // Collected in a list first and then refreshed into the cache in one pass, in
                    // the order of the configuration's products.
                    RefreshSetProductSetInCaches(productSetInCaches.ToArray());
                }

                private void RefreshSetProductSetInCaches(ProductSetInCache[] productSetInCaches) {
                    if (productSetInCaches == null) return;
                    foreach (var pp in productSetInCaches) {
                        SetProductSetInCachesCache.Refresh(pp.ProductId, pp);
                    }
                }

                /// <summary>
                /// The same procedure as for sets, but candidates are products flagged as requiring
                /// a composition, and the first ProductSet must be of the Composition type.
                /// </summary>
                private void LoadCompositionProductSetInCaches() {
                    IEnumerable<Product> products = Appx.Instance.ConfigObject.Products.Where(p => p.IsCompositionRequired);
                    var productSetInCaches = new List<ProductSetInCache>();

                    foreach (Product p in products) {
                        ProductSet[] productSets = Appx.Instance.ConfigObject.ProductSets.Where(it => it.ProductId == p.ProductId).ToArray();
                        // ProductSetType is compared as an int, so the enum value is cast. As with
                        // sets, only the first ProductSet of the product counts.
                        if (productSets == null || productSets.Length == 0 || productSets[0].ProductSetType != (int)EProductSetType.Composition) continue;
                        var productSetInCache = new ProductSetInCache {ProductId = p.ProductId};
                        productSetInCache.ProductSetPages =
                                    (from p1 in Appx.Instance.ConfigObject.ProductSetPages
                                where p1.ProductSetId == productSets[0].ProductSetId
                                        orderby p1.Index
                                        select p1).ToArray();
                        productSetInCaches.Add(productSetInCache);
                    }

                    RefreshCompositionProductSetInCaches(productSetInCaches.ToArray());
                }

                private void RefreshCompositionProductSetInCaches(ProductSetInCache[] productSetInCaches) {
                    if (productSetInCaches == null) return;
                    foreach (var pp in productSetInCaches) {
                        CompositionProductSetInCachesCache.Refresh(pp.ProductId, pp);
                    }
                }

                #endregion

            }

            #endregion

			#region Sub-Classes SalesLocationItem

            /// <summary>
            /// Sales-location items indexed by SalesLocationItemId, captured when the RefData is
            /// built.
            /// </summary>
            public class RefSalesLocationItems : AppxItem {

                public RefSalesLocationItems() {
                    RefreshSalesLocationItems(Appx.Instance.ConfigObject.SalesLocationItems);
                }

                #region Caches

                public ObjectCacheManager<SalesLocationItem> SalesLocationItemCache = new ObjectCacheManager<SalesLocationItem>();
                #endregion

                #region private Methods

                /// <summary>
                /// A null array leaves the cache empty. Otherwise each item is refreshed under its
                /// id.
                /// </summary>
                private void RefreshSalesLocationItems(SalesLocationItem[] salesLocationItems) {
                    if (salesLocationItems == null) return;
                    foreach (var slt in salesLocationItems) {
                        SalesLocationItemCache.Refresh(slt.SalesLocationItemId, slt);
                    }
                }

                #endregion
            }

            #endregion

			#region Sub-Classes SalesType

            /// <summary>
            /// Sales types indexed both by Name and by SalesTypeId.
            /// </summary>
            public class RefSalesTypes : AppxItem {

                public RefSalesTypes() {
                    RefreshSalesTypes(Appx.Instance.ConfigObject.SalesTypes);
                }

                #region Caches

                public ObjectCacheManagerForStringId<SalesType> SalesTypeCacheByName = new ObjectCacheManagerForStringId<SalesType>();
                public ObjectCacheManager<SalesType> SalesTypeCacheById = new ObjectCacheManager<SalesType>();

                #endregion

                #region private Methods

                /// <summary>
                /// Each sales type is refreshed in both caches. Name is used as the text key as it
                /// stands, with no trimming or case change.
                /// </summary>
                private void RefreshSalesTypes(SalesType[] salesTypes) {
                    if (salesTypes == null) return;
                    foreach (var st in salesTypes) {

                        SalesTypeCacheByName.Refresh(st.Name, st);
                        SalesTypeCacheById.Refresh(st.SalesTypeId, st);
                    }
                }

                #endregion
            }
            #endregion
 
			#region Sub-Classes Tax

            /// <summary>
            /// Taxes indexed by TaxId and by Name. Only active taxes are included.
            /// </summary>
            public class RefTaxes : AppxItem {

                public RefTaxes() {
                    RefreshTaxes(Appx.Instance.ConfigObject.Taxes);
                }

                #region Caches

                public ObjectCacheManager<Tax> TaxCache = new ObjectCacheManager<Tax>();
                public ObjectCacheManagerForStringId<Tax> TaxCacheByName = new ObjectCacheManagerForStringId<Tax>();


                #endregion

                #region private Methods

                /// <summary>
                /// A null array leaves both caches empty. Otherwise each active tax is refreshed
                /// under its id and its name.
                /// </summary>
                private void RefreshTaxes(Tax[] taxes) {
                    if (taxes == null) return;
                    foreach (var t in taxes) {

                        // Inactive taxes are skipped, so lookups by their id or name find no entry
                        // in these caches.
                        if (!(t.IsActive)) {
                            continue;
                        } else {
                            TaxCache.Refresh(t.TaxId, t);
                            TaxCacheByName.Refresh(t.Name, t);
                        }
                    }
                }


				#endregion
            }

            #endregion

            #endregion

        }

        #endregion

    }
}
