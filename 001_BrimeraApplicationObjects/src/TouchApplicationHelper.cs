/*
 * Builds a fixed catalogue of TouchApplication descriptors as public static fields. Each field is
 * made by an object initializer that sets its code, display name, image key, access role and its
 * configuration, option, section and user-application values. GetTouchApplications collects most
 * of these fields into an array literal on every call. It then keeps the entries whose
 * SystemSection bits all lie inside the requested section, using System.Linq's Where and ToArray.
 * The fields share only the two private colour constants. They are plain static fields rather than
 * readonly, so reassigning one changes what later GetTouchApplications calls return, and entries
 * left out of the array literal are reached only by naming the field directly.
 */
using System.Linq;

namespace Brimera.ApplicationObjects
{
    /// <summary>
    /// Helper class for get TouchApplication list depending of section type
    /// </summary>
    public class TouchApplicationHelper
    {
        /// <summary>
        /// String given to ForeColor on most entries. The colour is chosen per entry and is not
        /// derived from SystemSection: BrimeraCloudBackEnd sits in App yet uses this constant.
        /// Being a const, its value is written into every initializer that names it, so changing it
        /// changes all of them together.
        /// </summary>
        private const string TechAdminForeground = "Black";
        /// <summary>
        /// The other ForeColor value. Home uses it, and so do most entries whose SystemSection is
        /// App, such as Kiosk, Quit, StockManagement and the end-of-service entries. Like
        /// TechAdminForeground, a change here applies to every initializer that names it.
        /// </summary>
        private const string HomeForeground = "White";

        /// <summary>
        /// One of the five entries with IsPrimary set to true; the others are
        /// SpecialOffersOpeAdmin, PointOfSale, PointOfSaleApp and FidelityAdmin. It pairs a Null
        /// configuration with the Kiosk option. It is listed in GetTouchApplications, so a request
        /// whose mask contains App's bits returns it.
        /// </summary>
        public static TouchApplication Kiosk =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Kiosk,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.KioskCode,
                    IsPrimary = true,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "DÉMARRER LA BORNE",
                    Description = "L'application BORNE",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.None,
                    ImageSource = "KioskApp",
                    ForeColor = HomeForeground,
                };


        /// <summary>
        /// Sits in ReferentialAdmin with Role.Manager and the BackOffice machine role, and it is
        /// one of the few entries marked IsPrimary. It shares the VoucherSystem configuration with
        /// VoucherSystem and ProductVoucherSystem but leaves SystemOption Null where those two use
        /// VoucherSystem.
        /// </summary>
        public static TouchApplication SpecialOffersOpeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.VoucherSystem,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ReferentialAdmin,
                    Code = TouchApplication.SpecialOffersOpeAdminCode,
                    IsPrimary = true,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "GESTION DES REMISES",
                    Description = "Paramétrage des remises",
                    AccessRole = Role.Manager,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "RemiseConfC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// A LocalAdmin entry restricted to Role.Admin. It sets neither MachineRole nor IsPrimary,
        /// so those properties keep whatever default TouchApplication gives them. Its configuration
        /// and option both carry CashAutomate, and it is the last element of the
        /// GetTouchApplications array literal.
        /// </summary>
        public static TouchApplication CashAutomateAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.CashAutomate,
                    SystemOption = ESystemOption.CashAutomate,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.CashAutomateAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    Name = "MONNAYEUR",
                    Description = "",
                    AccessRole = Role.Admin,
                    ImageSource = "CashAutomateC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// Shares the WebApi configuration with WebApiV2Admin and ScoringManager. Against
        /// WebApiV2Admin, only its Code, Name, ImageSource and SystemOption (ClientServer instead
        /// of Null) differ. A section filter therefore returns both of them whenever LocalAdmin is
        /// inside the mask.
        /// </summary>
        public static TouchApplication WebApiAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.WebApi,
                    SystemOption = ESystemOption.ClientServer,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.WebApiAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    Name = "API LOCALE",
                    Description = "",
                    AccessRole = Role.Admin,
                    ImageSource = "WebApiC64",
                    ForeColor = TechAdminForeground,
                };

        /// <summary>
        /// Has the same section, role and configuration as WebApiAdmin but leaves SystemOption
        /// Null. In the array literal it follows WebApiAdmin, so in any filtered result WebApiAdmin
        /// comes first, then this entry, then CashAutomateAdmin.
        /// </summary>
        public static TouchApplication WebApiV2Admin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.WebApi,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.WebApiV2AdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    Name = "API WEB",
                    Description = "",
                    AccessRole = Role.Admin,
                    ImageSource = "WebApi2C64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// One of only two entries in the MyCashIn section; the other is UsersXSales. Both are
        /// returned when MyCashIn's bits are requested. Its ImageSource is "MyXSales", whereas the
        /// MyXSales field itself uses "UsersSales", so image keys do not follow field names.
        /// </summary>
        public static TouchApplication MyCashIn =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.ClientServer,
                    SystemSection = ESystemSection.MyCashIn,
                    Code = TouchApplication.MyCashInCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "MES ENCAISSEMENTS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "MyXSales",
                };


        /// <summary>
        /// Shares the UserStatistics section, ClientServer option, Role.User and image key with
        /// MyArchiveSales. Only Code and Name tell the two apart. The array literal lists this
        /// entry first, so filtered results keep that order.
        /// </summary>
        public static TouchApplication MyXSales =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.ClientServer,
                    SystemSection = ESystemSection.UserStatistics,
                    Code = TouchApplication.MyXSalesCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "VENTES EN COURS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "UsersSales",
                };
        /// <summary>
        /// A twin of MyXSales differing only in Code and Name. Both have ClientServer as
        /// SystemOption and Null as SystemConfiguration. The filter looks only at SystemSection, so
        /// the option and configuration have no effect on whether GetTouchApplications returns it.
        /// </summary>
        public static TouchApplication MyArchiveSales =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.ClientServer,
                    SystemSection = ESystemSection.UserStatistics,
                    Code = TouchApplication.MyArchiveSalesCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "VENTES ARCHIVES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "UsersSales",
                };


        /// <summary>
        /// Reuses the "UsersSales" image of the sales entries above but belongs to the Statistic
        /// section, with BusinessManagement as its user application and Role.Manager as its access
        /// role, so it is grouped with the back-office statistics entries rather than the per-user
        /// ones.
        /// </summary>
        public static TouchApplication UserStatistics =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.ClientServer,
                    SystemSection = ESystemSection.Statistic,
                    Code = TouchApplication.UserStatisticsCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "STAT UTILISATEURS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "UsersSales",
                };


        /// <summary>
        /// Sits in the MyCashIn section beside MyCashIn, but with option Null instead of
        /// ClientServer. Its Code is UsersSalesCode, which does not match the field name. It
        /// appears near the end of the array literal, so it follows MyCashIn in a MyCashIn result.
        /// </summary>
        public static TouchApplication UsersXSales =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.MyCashIn,
                    Code = TouchApplication.UsersSalesCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "MON RAPPORT",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "UsersSales",
                };
         /// <summary>
         /// An App entry whose configuration and option are both Null, while BrimeraCloudArchive
         /// next to it uses the Cloud configuration. In the array literal BrimeraCloudArchive comes
         /// first, so an App request returns the archive entry before this one.
         /// </summary>
         public static TouchApplication BrimeraCloudBackEnd =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.BrimeraCloudBackEndCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "GESTION ETABLISSEMENT ET PRODUITS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "CarreCloud",
                };


         /// <summary>
         /// Shares the Cloud configuration with ArchiveServer and the "BackOffice64" image key with
         /// the BackOffice entry. It keeps TechAdminForeground even though its section is App,
         /// unlike most App entries, which use HomeForeground.
         /// </summary>
         public static TouchApplication BrimeraCloudArchive =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Cloud,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.BrimeraCloudArchiveCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "STATISTIQUES ET ARCHIVES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "BackOffice64",
                };

        /// <summary>
        /// The LocalAdmin entry has UserApplication Null and Role.Admin. It uses the BackOffice
        /// machine role and a ClientServer configuration and option, the same pair ServerAdmin
        /// uses. Of the two, only this one sets a MachineRole.
        /// </summary>
        public static TouchApplication ClientPosMachineManagement =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.ClientServer,
                    SystemOption = ESystemOption.ClientServer,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.ClientPosMachineManagementCode,
                    UserApplication = EUserApplication.Null,
                    Name = "GESTION DES TELECOMMANDES",
                    Description = "",
                    AccessRole = Role.Admin,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "DevicesC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// The only entry with the MultiBusiness configuration and the only one with option Cloud.
        /// It is an App entry for Role.Manager on the BackOffice machine role, drawn with
        /// HomeForeground.
        /// </summary>
        public static TouchApplication MultiBusinessHome =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.MultiBusiness,
                    SystemOption = ESystemOption.Cloud,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.MultiBusinessHomeCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "TOUS LES MAGASINS",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.Manager,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "MultiBusinessHomeApp",
                };


        /// <summary>
        /// One of three entries with Role.SysAdmin; the other two are InteractiveCatalog and
        /// PreparationScreen. It has UserApplication Null and the InstancesManagement
        /// configuration. It is listed in the array literal, so App requests can return it.
        /// </summary>
        public static TouchApplication InstancesManagement =
                new TouchApplication
                {
                    IsBasic = false, 
                    SystemConfiguration = ESystemConfiguration.InstancesManagement,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.InstancesManagementCode,
                    UserApplication = EUserApplication.Null,
                    Name = "GESTION DES INSTANCES",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.SysAdmin,
                    ImageSource = "Machines64",
                };

        /// <summary>
        /// All three classification values are Null and the user application is ALL. It is not in
        /// the GetTouchApplications array literal, so callers reach it only through this field.
        /// </summary>
        public static TouchApplication Home =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.Null,
                    Code = TouchApplication.HomeCode,
                    UserApplication = EUserApplication.ALL,
                    Name = "ACCUEIL",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    ImageSource = "Home"  ,
                };
        /// <summary>
        /// Classified exactly like Home (Null configuration, option and section, user application
        /// ALL, Role.User) but drawn with TechAdminForeground. It is not part of the array literal,
        /// so the section filter never yields it.
        /// </summary>
        public static TouchApplication LogIn =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.Null,
                    Code = TouchApplication.LogInCode,
                    UserApplication = EUserApplication.ALL,
                    Name = "ENTRER",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User ,
                    ImageSource = "AccueilB32"
                };
        /// <summary>
        /// Shares Home's and LogIn's classification; only Code, Name and ImageSource differ from
        /// LogIn. It is absent from the array literal and is reached only by referencing this
        /// field.
        /// </summary>
        public static TouchApplication FiscalArchiveReader =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.Null,
                    Code = TouchApplication.FiscalArchiveReaderCode,
                    UserApplication = EUserApplication.ALL,
                    Name = "LECTEUR FISCAL V1.1",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User , 
                    ImageSource = "AllerB32"
                };

        /// <summary>
        /// Its Code is TouchApplication.NoteMaidCode, the same value NoteMaid carries, so any
        /// comparison on Code matches both entries. It is absent from the array literal, so the
        /// section filter only ever produces NoteMaid.
        /// </summary>
        public static TouchApplication NewSalesOrder =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.Null,
                    Code = TouchApplication.NoteMaidCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "NOUVELLE COMMANDE",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User ,
                    ImageSource = "NewOrder"
                };
        /// <summary>
        /// Uses TouchApplication.PointOfSaleCode and the "Caisse" image, the same as PointOfSale,
        /// so a match on Code cannot separate the two. Only PointOfSale is in the array literal.
        /// This entry also has user application SalesManagement where PointOfSale has Null.
        /// </summary>
        public static TouchApplication PendingSalesOrders =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.Null,
                    Code = TouchApplication.PointOfSaleCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "COMMANDES EN COURS",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User ,
                    ImageSource = "Caisse"
                };

        /// <summary>
        /// An all-Null classification with user application TechAdmin and Role.Admin. It is not
        /// listed in GetTouchApplications, unlike the section-specific TechAdmin entries such as
        /// ServerAdmin or Log.
        /// </summary>
        public static TouchApplication TechAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.Null,
                    Code = TouchApplication.TechAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    Name = "ADMIN",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Admin,
                    ImageSource = "ParamCoupon64"
                };


        /// <summary>
        /// The App-section entry for the remote-assistance group, with user application ALL and
        /// Role.User. The three RemoteControl variants below live in UserRemoteRequest instead, so
        /// an App request returns this entry without them.
        /// </summary>
        public static TouchApplication RemoteControl =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.RemoteControlCode,
                    UserApplication = EUserApplication.ALL,
                    Name = "DEMANDE ASSISTANCE",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    ImageSource = "Assistance"
                };

        /// <summary>
        /// First of the three UserRemoteRequest entries. For a mask containing only that section's
        /// bits, the result is this entry, then RemoteControlAnyDesk, then RemoteControlCustom,
        /// following the order of the array literal.
        /// </summary>
        public static TouchApplication RemoteControlTeamViewer =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.UserRemoteRequest,
                    Code = TouchApplication.RemoteControlTeamViewerCode,
                    UserApplication = EUserApplication.ALL,
                    Name = "TEAM VIEWER",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Teamviewer"
                };

        /// <summary>
        /// Flag for flag identical to RemoteControlTeamViewer; only Code, Name and ImageSource
        /// differ. Its trailing comma and indentation style have no effect on the initializer.
        /// </summary>
        public static TouchApplication RemoteControlAnyDesk =
    new TouchApplication
    {
        IsBasic = false,
        SystemConfiguration = ESystemConfiguration.Null,
        SystemOption = ESystemOption.Null,
        SystemSection = ESystemSection.UserRemoteRequest,
        Code = TouchApplication.RemoteControlAnyDeskCode,
        UserApplication = EUserApplication.ALL,
        Name = "ANY DESK",
        Description = "",
        ForeColor = TechAdminForeground,
        AccessRole = Role.User,
        ImageSource = "AnyDesk",

    };

        /// <summary>
        /// Completes the UserRemoteRequest group. It reuses the "Assistance" image key of
        /// RemoteControl, so two entries share that icon while belonging to different sections.
        /// </summary>
        public static TouchApplication RemoteControlCustom =
    new TouchApplication
    {
        IsBasic = false,  
        SystemConfiguration = ESystemConfiguration.Null,
        SystemOption = ESystemOption.Null,
        SystemSection = ESystemSection.UserRemoteRequest,
        Code = TouchApplication.RemoteControlCustomCode,
        UserApplication = EUserApplication.ALL,
        Name = "APPLICATION PERSONNALISEE",
        Description = "",
        ForeColor = TechAdminForeground,
        AccessRole = Role.User,
        ImageSource = "Assistance"
    };
        /// <summary>
        /// A LocalAdmin entry for Role.Admin that still uses user application BusinessManagement,
        /// and the Cloud configuration it shares with BrimeraCloudArchive. Because the filter tests
        /// only SystemSection, it is grouped with the other LocalAdmin entries whatever its
        /// configuration.
        /// </summary>
        public static TouchApplication ArchiveServer =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Cloud,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.ArchiveServerCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "CARRE CLOUD",
                    Description = "",
                    AccessRole = Role.Admin,
                    ImageSource = "CarreCloudC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// The only entry with the PricingPlanning configuration. Unlike most LocalAdmin entries it
        /// allows Role.User, and it sets the BackOffice machine role.
        /// </summary>
        public static TouchApplication PricingPlanningAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.PricingPlanning,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.PricingPlanningAdminCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "PLANNING TARIFS",
                    Description = "",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "PricingPlanningAppC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// Built on the same pattern as PricingPlanningAdmin (LocalAdmin, Role.User, BackOffice
        /// machine role) with the WebStat configuration. The literal lists ArchiveServer, then this
        /// entry, then PricingPlanningAdmin.
        /// </summary>
        public static TouchApplication CarreWebStatAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.WebStat,
                    SystemOption = ESystemOption.Null,
                    SystemSection =ESystemSection.LocalAdmin,
                    Code = TouchApplication.CarreWebStatAdminCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "CARRE WEB STAT",
                    Description = "",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "CarreWebC64",
                    ForeColor = TechAdminForeground,
                };
        /// <summary>
        /// One of three entries in the Manual section, with InteractiveCatalog and PointOfSaleApp.
        /// Of those three, only this one appears in the array literal, so a Manual-only request
        /// returns just this entry. NewSalesOrder reuses its Code.
        /// </summary>
        public static TouchApplication NoteMaid =
             new TouchApplication
             {
                 IsBasic = false,
                 SystemConfiguration = ESystemConfiguration.Null,
                 SystemOption = ESystemOption.KitchenPrinter,
                 SystemSection = ESystemSection.Manual,
                 Code = TouchApplication.NoteMaidCode,
                 UserApplication = EUserApplication.SalesManagement,
                 Name = "CALEPIN COMMANDE",
                 Description = "",
                 ForeColor = TechAdminForeground,
                 AccessRole = Role.User,
                 ImageSource = "NOTEBOOK",
             };

        /// <summary>
        /// A Manual-section entry with the KitchenPrinter option and Role.SysAdmin. It is not in
        /// the array literal, so it never comes back from GetTouchApplications.
        /// </summary>
        public static TouchApplication InteractiveCatalog =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.Manual,
                    Code = TouchApplication.InteractiveCatalogCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "CARTE-MENU INTERACTIVE",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.SysAdmin,
                    ImageSource = "Formules64",
                };


        /// <summary>
        /// First bar screen. All preparation screens share the Null configuration, KitchenPrinter
        /// option, PreparationScreen section, Role.User and the "KitchenDisplay" image, and differ
        /// only in Code and Name. In the object initializer UserApplication is written before Code.
        /// </summary>
        public static TouchApplication Bar1PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Bar1ScreenCode,
                    Name = "ECRAN BAR 1",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Second bar screen, differing from Bar1PreparationScreen only by Code and Name. The array
        /// literal lists the four bar screens consecutively, so they stay in numeric order in
        /// filtered results.
        /// </summary>
        public static TouchApplication Bar2PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Bar2ScreenCode,
                    Name = "ECRAN BAR 2",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Third bar screen, differing from the other bar screens only in Code and Name.
        /// </summary>
        public static TouchApplication Bar3PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Bar3ScreenCode,
                    Name = "ECRAN BAR 3",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Fourth bar screen. In a PreparationScreen result it is followed directly by
        /// Kitchen1PreparationScreen, because the literal places the kitchen group right after
        /// BarCodeReaderOpeAdmin and the intervening non-screen entries.
        /// </summary>
        public static TouchApplication Bar4PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Bar4ScreenCode,
                    Name = "ECRAN BAR 4",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// First of four numbered screens whose Codes are Kitchen1ScreenCode to Kitchen4ScreenCode.
        /// Apart from Code and Name its settings are the same as those of the bar and prepa
        /// screens.
        /// </summary>
        public static TouchApplication Kitchen1PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Kitchen1ScreenCode,
                    Name = "ECRAN 1",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Second kitchen-coded screen, differing from its siblings only in Code and Name.
        /// </summary>
        public static TouchApplication Kitchen2PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Kitchen2ScreenCode,
                    Name = "ECRAN 2",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Third kitchen-coded screen, with Kitchen3ScreenCode and the usual preparation-screen
        /// classification.
        /// </summary>
        public static TouchApplication Kitchen3PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Kitchen3ScreenCode,
                    Name = "ECRAN 3",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Fourth kitchen-coded screen. The literal places Prepa1PreparationScreen right after it,
        /// so the two groups stay adjacent in filtered results.
        /// </summary>
        public static TouchApplication Kitchen4PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Kitchen4ScreenCode,
                    Name = "ECRAN 4",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// First prepa screen, using Prepa1ScreenCode, with the shared preparation-screen settings.
        /// </summary>
        public static TouchApplication Prepa1PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Prepa1ScreenCode,
                    Name = "ECRAN PREPA 1",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Second prepa screen, differing from its siblings only in Code and Name.
        /// </summary>
        public static TouchApplication Prepa2PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Prepa2ScreenCode,
                    Name = "ECRAN PREPA 2",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Third prepa screen, differing from its siblings only in Code and Name.
        /// </summary>
        public static TouchApplication Prepa3PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Prepa3ScreenCode,
                    Name = "ECRAN PREPA 3",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Fourth prepa screen. In the literal it is followed by LastStepPreparationScreen, then by
        /// non-screen entries.
        /// </summary>
        public static TouchApplication Prepa4PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.Prepa4ScreenCode,
                    Name = "ECRAN PREPA 4",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Has the same Name, image and flags as PreparationPrinterOrderScreen; only its Code
        /// differs. It is not in the array literal, so of the two only the order screen is returned
        /// by GetTouchApplications.
        /// </summary>
        public static TouchApplication PreparationPrinterClaimScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    Code = TouchApplication.PreparationPrinterClaimScreenCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "ECRAN DE PRODUCTION",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };
        /// <summary>
        /// The last PreparationScreen-section element in the literal. A PreparationScreen request
        /// therefore returns ProductPreparationScreen, AllPreparationScreen,
        /// CustomerPreparationScreen, the bar, kitchen and prepa screens,
        /// LastStepPreparationScreen, and finally this entry.
        /// </summary>
        public static TouchApplication PreparationPrinterOrderScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    Code = TouchApplication.PreparationPrinterOrderScreenCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "ECRAN DE PRODUCTION",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// The first PreparationScreen-section entry in the array literal, placed right after
        /// AjectiveManagement, so it leads every result containing that section.
        /// </summary>
        public static TouchApplication ProductPreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.ProductPreparationScreenCode,
                    Name = "PAR PRODUIT",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// In the array literal it follows AllPreparationScreen and precedes ArchiveServer, so it
        /// is the third preparation screen returned.
        /// </summary>
        public static TouchApplication CustomerPreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.CustomerPreparationScreenCode,
                    Name = "ECRAN APPEL CLIENT",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };

        /// <summary>
        /// Second PreparationScreen-section element in the literal, between
        /// ProductPreparationScreen and CustomerPreparationScreen.
        /// </summary>
        public static TouchApplication AllPreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.AllPreparationScreenCode,
                    Name = "TOUS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };
        /// <summary>
        /// Comes right after Prepa4PreparationScreen in the literal. Its classification matches the
        /// other screens, so only Code and Name distinguish it.
        /// </summary>
        public static TouchApplication LastStepPreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.PreparationScreen,
                    UserApplication = EUserApplication.SalesManagement,
                    Code = TouchApplication.LastStepPreparationScreenCode,
                    Name = "FINITION",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "KitchenDisplay",
                };


        /// <summary>
        /// An App entry, not one of the PreparationScreen-section screens above. It uses the
        /// KitchenPrinter configuration, which it shares with KitchenPrinterOpeAdmin, and it
        /// requires Role.SysAdmin. The individual screens come back with it only if the requested
        /// mask also contains PreparationScreen's bits.
        /// </summary>
        public static TouchApplication PreparationScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.KitchenPrinter,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.PreparationScreenCode,
                    UserApplication = EUserApplication.SalesManagement,
                    Name = "ECRANS DE PREPARATION",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.SysAdmin,
                    ImageSource = "KitchenDisplay",
                };


        /// <summary>
        /// A ProductAdmin entry with StockManagement configuration and option and user application
        /// ProductManagement. It is left out of the array literal, so product-admin requests never
        /// include it.
        /// </summary>
        public static TouchApplication Recipe =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.RecipeCode,
                    UserApplication = EUserApplication.ProductManagement,
                    Name = "FICHES TECHNIQUES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "ListeProduits64"
                };


        /// <summary>
        /// Uses user application StockManagement, while most ProductAdmin entries use
        /// ProductManagement, and sets the BackOffice machine role. Its StockManagement
        /// configuration matches the stock entries.
        /// </summary>
        public static TouchApplication ProductColorAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductColorAdminCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "COULEURS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "Couleurs64",
                };


        /// <summary>
        /// Uses the same ClientServer configuration and option as ClientPosMachineManagement, with
        /// user application TechAdmin and Role.Admin. It sets no MachineRole, so TouchApplication's
        /// default applies.
        /// </summary>
        public static TouchApplication ServerAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.ClientServer,
                    SystemOption = ESystemOption.ClientServer,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.ServerAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    Name = "SERVEUR",
                    Description = "",
                    AccessRole = Role.Admin,
                    ImageSource = "ServerC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// Mirrors ProductColorAdmin in every classification value; only Code, Name and ImageSource
        /// differ. In the literal ProductColorAdmin comes well before this entry.
        /// </summary>
        public static TouchApplication ProductSizeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductSizeAdminCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "TAILLES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "Tailles64",
                };


        /// <summary>
        /// The App entry of the stock group, drawn with HomeForeground and set to the BackOffice
        /// machine role. The Stock-section entries below are returned only for masks containing
        /// Stock's bits.
        /// </summary>
        public static TouchApplication StockManagement =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.StockManagementCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "GESTION DE STOCK",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "StockApp",
                };


        /// <summary>
        /// The first Stock-section entry in the array literal. Its Name begins with a letter
        /// prefix. The filter does not sort, but the literal order StockMovement, StockInventory,
        /// StockSupplierOrder, StockSupplierReceipt, StockSupplier happens to follow the A- to E-
        /// prefixes.
        /// </summary>
        public static TouchApplication StockMovement =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.Stock,
                    Code = TouchApplication.StockMovementCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "A- CONSULTATION STOCK",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Stock64",
                };


        /// <summary>
        /// Second Stock-section element in the literal. It uses its own "InventoryApp" image while
        /// several stock siblings reuse "Stock64".
        /// </summary>
        public static TouchApplication StockInventory =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.Stock,
                    Code = TouchApplication.StockInventoryCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "B- INVENTAIRE",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "InventoryApp",
                };


        /// <summary>
        /// A Stock-section entry that is not in the array literal, so a Stock request never returns
        /// it even though its classification matches its siblings.
        /// </summary>
        public static TouchApplication StockWriteProduction =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.Stock,
                    Code = TouchApplication.StockWriteProductionCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "SAISIES PRODUCTIONS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Stock64",
                };


        /// <summary>
        /// Its Code is TouchApplication.SupplierAdminCode, the same value SupplierListAdmin
        /// carries. The section keeps them apart in filtering (Stock here, ProductAdmin there), but
        /// a match on Code finds both.
        /// </summary>
        public static TouchApplication StockSupplier =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.Stock,
                    Code = TouchApplication.SupplierAdminCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "E- FOURNISSEURS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Fournisseurs64",
                };


        /// <summary>
        /// A Stock-section entry left out of the array literal, so GetTouchApplications never
        /// returns it.
        /// </summary>
        public static TouchApplication StockProductionOrder =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.Stock,
                    Code = TouchApplication.StockProductionOrderCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "ORDRES DE PRODUCTIONS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Stock64",
                };

        /// <summary>
        /// Third Stock-section element in the literal, after StockInventory and before
        /// StockSupplierReceipt.
        /// </summary>
        public static TouchApplication StockSupplierOrder =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.Stock,
                    Code = TouchApplication.StockSupplierOrderCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "C- COMMANDES MARCHANDISES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "SupplierOrderApp",
                };

        /// <summary>
        /// Fourth Stock-section element in the literal, followed by StockSupplier.
        /// </summary>
        public static TouchApplication StockSupplierReceipt =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.Stock,
                    Code = TouchApplication.StockSupplierReceiptCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "D- RECEPTIONS MARCHANDISES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "GoodsReceiptApp",
                };

        /// <summary>
        /// A Stock-section entry absent from the array literal; it is reachable only through this
        /// field.
        /// </summary>
        public static TouchApplication StockRefillOrder =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.Stock,
                    Code = TouchApplication.StockRefillOrderCode,
                    UserApplication = EUserApplication.StockManagement,
                    Name = "RECAVE",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Stock64",
                };


        /// <summary>
        /// One of the IsBasic entries, and the only one with user application Quit. It sits in App
        /// with HomeForeground, and an App request places it after UberEatsMenuAdmin because of its
        /// position in the literal.
        /// </summary>
        public static TouchApplication Quit =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.QuitCode,
                    UserApplication = EUserApplication.Quit,
                    Name = "QUITTER",
                    ForeColor = HomeForeground,
                    Description = "",
                    AccessRole = Role.User,
                    ImageSource = "Quitter64"
                };


        /// <summary>
        /// IsBasic App entry whose user application is TechAdmin while access stays at Role.User.
        /// The field is named VirtualKeyBoard but its Code constant is VirtualKeyboardCode.
        /// </summary>
        public static TouchApplication VirtualKeyBoard =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.VirtualKeyboardCode,
                    UserApplication = EUserApplication.TechAdmin,
                    Name = "CLAVIER VIRTUEL",
                    ForeColor = HomeForeground,
                    Description = "",
                    AccessRole = Role.User,
                    ImageSource = "KeyboardApp"

                };
        /// <summary>
        /// An IsBasic App entry carrying the CashDrawer configuration, which CashDrawerOpeAdmin
        /// also uses. Its user application is CashDrawer rather than one of the management groups.
        /// </summary>
        public static TouchApplication CashDrawer =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.CashDrawer,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.CashDrawerCode,
                    UserApplication = EUserApplication.CashDrawer,
                    Name = "OUVRIR TIROIR",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    ImageSource = "TiroirApp"
                };
        /// <summary>
        /// An IsBasic App entry whose user application is Calc. Its configuration and option are
        /// both Null.
        /// </summary>
        public static TouchApplication Calc =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.CalcCode,
                    UserApplication = EUserApplication.Calc,
                    Name = "CALCULATRICE",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    ImageSource = "Calc64"
                };



        /// <summary>
        /// The first element of the array literal, so it heads any result whose mask contains
        /// ProductAdmin's bits. It shares the VoucherSystem configuration and option and the
        /// "ParamCouponC64" image with VoucherSystem.
        /// </summary>
        public static TouchApplication ProductVoucherSystem =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.VoucherSystem,
                    SystemOption = ESystemOption.VoucherSystem,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductVoucherSystemCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "GESTION DES COUPONS PRODUITS",
                    Description = "",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "ParamCouponC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// Same settings as ProductVoucherSystem except for section (ReferentialAdmin instead of
        /// ProductAdmin), Code and Name. A section filter separates the two.
        /// </summary>
        public static TouchApplication VoucherSystem =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.VoucherSystem,
                    SystemOption = ESystemOption.VoucherSystem,
                    SystemSection = ESystemSection.ReferentialAdmin,
                    Code = TouchApplication.VoucherSystemCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "GESTION DES COUPONS",
                    Description = "",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "ParamCouponC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// The App entry of the voucher group, with HomeForeground and the BackOffice machine role.
        /// It uses the same VoucherSystem configuration and option as the two voucher admin
        /// entries.
        /// </summary>
        public static TouchApplication GlobalVoucherSystem =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.VoucherSystem,
                    SystemOption = ESystemOption.VoucherSystem,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.GlobalVoucherSystemCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "IMPRESSION BONS",
                    ForeColor = HomeForeground,
                    Description = "",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "Coupon64",
                };

        /// <summary>
        /// An App entry with Null configuration and option, user application BusinessManagement and
        /// the BackOffice machine role. Object-initializer order of MachineRole and AccessRole has
        /// no effect on the values stored.
        /// </summary>
        public static TouchApplication CustomerAccountSystem =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.CustomerAccountSystemCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "GESTION CLIENTS",
                    ForeColor = HomeForeground,
                    Description = "",
                    MachineRole = EMachineRole.BackOffice,
                    AccessRole = Role.User,
                    ImageSource = "Clients64",
                };


        /// <summary>
        /// An IsBasic App entry with the BackOffice machine role. Its Code is
        /// BusinessEntitySalesCode, and it is listed in the literal next to BusinessEntityOpeAdmin.
        /// </summary>
        public static TouchApplication BusinessEntitySales =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.BusinessEntitySalesCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "RAPPORTS CLOTURES",
                    Description = "",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ForeColor = HomeForeground,
                    ImageSource = "Archives64"
                };
        /// <summary>
        /// An IsBasic entry in the Statistic section with BackOffice configuration and option. In
        /// the literal it comes before BackOffice, so a request containing both Statistic and App
        /// returns it first.
        /// </summary>
        public static TouchApplication LostStatistics =
                new TouchApplication
                {
                    IsBasic = true,
                    Code = TouchApplication.LostStatisticsCode,
                    SystemConfiguration = ESystemConfiguration.BackOffice,
                    SystemOption = ESystemOption.BackOffice,
                    SystemSection = ESystemSection.Statistic,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "STATISTIQUES PERTES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "StatPertesC32"
                };

        /// <summary>
        /// The App entry of the BackOffice configuration group, marked IsBasic and drawn with
        /// HomeForeground. It shares the "BackOffice64" image with BrimeraCloudArchive.
        /// </summary>
        public static TouchApplication BackOffice =
                new TouchApplication
                {
                    IsBasic = true,
                    Code = TouchApplication.BackOfficeCode,
                    SystemConfiguration = ESystemConfiguration.BackOffice,
                    SystemOption = ESystemOption.BackOffice,
                    SystemSection = ESystemSection.App,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "STATISTIQUES",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "BackOffice64",
                };


        /// <summary>
        /// An App entry with BackOffice configuration and option and no MachineRole. It is left out
        /// of the array literal, so GetTouchApplications never returns it.
        /// </summary>
        public static TouchApplication XSalesDashBoard =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.BackOffice,
                    SystemOption = ESystemOption.BackOffice,
                    SystemSection = ESystemSection.App,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.XSalesDashBoardCode,
                    Name = "TABLEAU DE BORD",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Dashboard",
                };


        /// <summary>
        /// A Statistic-section entry with BackOffice configuration and option and the BackOffice
        /// machine role. In the literal it sits between SalesMapOpeAdmin and AccountingExport.
        /// </summary>
        public static TouchApplication DashBoardStatistic =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.BackOffice,
                    SystemOption = ESystemOption.BackOffice,
                    SystemSection = ESystemSection.Statistic,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.DashBoardStatisticCode,
                    Name = "STATISTIQUES VENTES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    MachineRole = EMachineRole.BackOffice,
                    AccessRole = Role.User,
                    ImageSource = "StatistiquesVentes64",
                };


        /// <summary>
        /// Combines the WebApi configuration with the BackOffice option. It belongs to the
        /// Statistic section but requires Role.Admin, unlike the other statistics entries, which
        /// use User or Manager.
        /// </summary>
        public static TouchApplication ScoringManager =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.WebApi,
                    SystemOption = ESystemOption.BackOffice,
                    SystemSection = ESystemSection.Statistic,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.ScoringManagerCode,
                    Name = "PARAMS SCORING",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Admin,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "ScoringApp",
                };

        /// <summary>
        /// The only entry with the GiftCard configuration. It is an App entry for Role.Manager on
        /// the BackOffice machine role. Its option is written ESystemOption.Giftcard, with that
        /// casing.
        /// </summary>
        public static TouchApplication GiftCardManager =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.GiftCard,
                    SystemOption = ESystemOption.Giftcard,
                    SystemSection = ESystemSection.App,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.GiftCardManagerCode,
                    Name = "CARTES CADEAUX",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.Manager,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "Cartes_cadeaux_app",
                };


        /// <summary>
        /// Shares Name and image with CashBook but has option CashBook (not Null) and
        /// HomeForeground. Of the two, only this entry is listed in the array literal.
        /// </summary>
        public static TouchApplication BusinessInOutReport =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.CashBook,
                    SystemOption = ESystemOption.CashBook,
                    SystemSection = ESystemSection.App,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.BusinessInOutReportCode,
                    Name = "LIVRE DE CAISSE",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.Manager,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "CashBookApp",
                };

        /// <summary>
        /// A Statistic-section entry for Role.Manager that sets no MachineRole. It is the third
        /// element of the array literal, right after Kiosk.
        /// </summary>
        public static TouchApplication BusinessDataExplorer =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.BackOffice,
                    SystemOption = ESystemOption.BackOffice,
                    SystemSection = ESystemSection.Statistic,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.BusinessDataExplorerCode,
                    Name = "EXPLORATEUR DONNEES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "DataExplorerApp",
                };


        /// <summary>
        /// Same classification as BusinessDataExplorer; only Code, Name and ImageSource differ. The
        /// two are adjacent in the literal, so they come back together and in this order.
        /// </summary>
        public static TouchApplication AnomaliesViewer =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.BackOffice,
                    SystemOption = ESystemOption.BackOffice,
                    SystemSection = ESystemSection.Statistic,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.AnomaliesViewerCode,
                    Name = "RAPPORT D'ANOMALIES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "IssuesApp",
                };


        /// <summary>
        /// Carries the CashBook configuration with option Null and TechAdminForeground. It is not
        /// in the array literal, so only BusinessInOutReport, which has the same Name, is returned
        /// by the filter.
        /// </summary>
        public static TouchApplication CashBook =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.CashBook,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.CashBookCode,
                    Name = "LIVRE DE CAISSE",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "CashBookApp",
                };


        /// <summary>
        /// The only entry with the CashOut configuration. Its Code constant is
        /// CashOutStatisticCode. It is left out of the array literal.
        /// </summary>
        public static TouchApplication CashDrawerOutStatistic =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.CashOut,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.CashOutStatisticCode,
                    Name = "HISTO SORTIES CAISSES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "CashOutApp",
                };


        /// <summary>
        /// Has the same Name, image and classification as AccountingExport; only its Code differs.
        /// It is not in the array literal, so a Statistic request yields AccountingExport alone.
        /// </summary>
        public static TouchApplication FiscalDateToDateStatistic =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.Statistic,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.FiscalDateToDateStatisticCode,
                    Name = "EXPORTS COMPTABLES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Comptable64",
                };

        /// <summary>
        /// The entry of the accounting-export pair that the array literal includes. It follows
        /// DashBoardStatistic there.
        /// </summary>
        public static TouchApplication AccountingExport =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.Statistic,
                    UserApplication = EUserApplication.BusinessManagement,
                    Code = TouchApplication.AccountingExportCode,
                    Name = "EXPORTS COMPTABLES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Comptable64",
                };


        /// <summary>
        /// Pairs the Log configuration and option in LocalAdmin, restricted to Role.Admin. The
        /// field is Log, not to be confused with LogIn, which is absent from the literal.
        /// </summary>
        public static TouchApplication Log =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Log,
                    SystemOption = ESystemOption.Log,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.LogCode,
                    UserApplication = EUserApplication.TechAdmin,
                    Name = "TRACEUR ENCAISSEMENT",
                    Description = "",
                    AccessRole = Role.Admin,
                    ImageSource = "TraceurC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// IsBasic App entry with the CashCounter configuration and user application CashCounter,
        /// and option Null.
        /// </summary>
        public static TouchApplication CashCounter =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.CashCounter,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.CashCounterCode,
                    UserApplication = EUserApplication.CashCounter,
                    Name = "COMPTEUR ESPECES",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    ImageSource = "Compteur64",
                };


        /// <summary>
        /// An App entry whose user application is TechAdmin. It is not in the array literal, so it
        /// is available only through this field.
        /// </summary>
        public static TouchApplication CustomerScreen =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.CustomerScreenCode,
                    UserApplication = EUserApplication.TechAdmin,
                    Name = "ECRAN CLIENT",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "Afficheur64",
                };
        /// <summary>
        /// Marked IsBasic and IsPrimary, with UserApplication Null and MachineRole EMachineRole.Z.
        /// Its Code is also used by PendingSalesOrders, so matching on Code finds both.
        /// </summary>
        public static TouchApplication PointOfSale =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration =ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.PointOfSaleCode,
                    UserApplication = EUserApplication.Null,
                    IsPrimary = true,
                    Name = "CAISSE",
                    Description = "",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.Z,
                    ForeColor = HomeForeground,
                    ImageSource = "Caisse",
                };

        /// <summary>
        /// Same Name, image, roles and flags as PointOfSale, but in the Manual section with its own
        /// PointOfSaleAppCode. It is not in the array literal.
        /// </summary>
        public static TouchApplication PointOfSaleApp =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.Manual,
                    Code = TouchApplication.PointOfSaleAppCode,
                    UserApplication = EUserApplication.Null,
                    IsPrimary = true,
                    Name = "CAISSE",
                    Description = "",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.Z,
                    ForeColor = HomeForeground,
                    ImageSource = "Caisse",
                };

        /// <summary>
        /// Uses ProfilApplication MultiZ and the BackOffice machine role. Its Name is the same as
        /// EndOfService, which differs by using MonoZ and its own Code. Only these three
        /// end-of-service entries set ProfilApplication.
        /// </summary>
        public static TouchApplication EndOfServiceGlobal =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.EndOfServiceGlobalCode,
                    UserApplication = EUserApplication.EndOfServiceManagement,
                    IsPrimary = false,
                    Name = "Z ETABLISSEMENT",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ProfilApplication = EProfilApplication.MultiZ,
                    ImageSource = "Cloture64",
                };

        /// <summary>
        /// Shares ProfilApplication MultiZ with EndOfServiceGlobal but uses MachineRole
        /// EMachineRole.Z and its own image. The blank line inside the initializer has no effect.
        /// </summary>
        public static TouchApplication EndOfServicePosMachine =
                new TouchApplication
                {
                    IsBasic = true,                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.EndOfServicePosMachineCode,
                    UserApplication = EUserApplication.EndOfServiceManagement,
                    IsPrimary = false,
                    Name = "Z CAISSE",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.Z,
                    ProfilApplication = EProfilApplication.MultiZ,

                    ImageSource = "ZCaisseApp",
                };
        /// <summary>
        /// The MonoZ counterpart of EndOfServiceGlobal, with the same Name, image and machine role.
        /// In the literal order EndOfServicePosMachine, EndOfService, EndOfServiceGlobal, it comes
        /// back second.
        /// </summary>
        public static TouchApplication EndOfService =
                new TouchApplication
                {
                    IsBasic = true,                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.EndOfServiceCode,
                    UserApplication = EUserApplication.EndOfServiceManagement,
                    IsPrimary = false,
                    Name = "Z ETABLISSEMENT",
                    Description = "",
                    ForeColor = HomeForeground,
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ProfilApplication = EProfilApplication.MonoZ,
                    ImageSource = "Cloture64",
                };

        /// <summary>
        /// An IsBasic App entry for SalesManagement that is not in the array literal. It shares the
        /// "FichesProduits64" image with ProductListOpeAdmin.
        /// </summary>
        public static TouchApplication CustomerOrders =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.CustomerOrdersCode,
                    UserApplication = EUserApplication.SalesManagement,
                    IsPrimary = false,
                    Name = "GERER COMMANDES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.User,
                    ImageSource = "FichesProduits64"
                };


        // ProductsAdmin
        public static TouchApplication AjectiveManagement =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.CommentsOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "COMMENTAIRES",
                    Description = "",
                    AccessRole = Role.User,
                    ForeColor = TechAdminForeground,
                    ImageSource = "Commentaires64"
                };


        /// <summary>
        /// An IsBasic App entry with a non-empty Description. It is left out of the array literal,
        /// so App requests do not return it.
        /// </summary>
        public static TouchApplication TrainingMode =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.TrainingModeCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    IsPrimary = false,
                    Name = "MODE ECOLE",
                    ForeColor = TechAdminForeground,
                    Description = "Démarre le mode école",
                    AccessRole = Role.User,
                    ImageSource = "Training64",
                };


        /// <summary>
        /// Belongs to the App section even though its user application is ProductManagement. It is
        /// drawn with HomeForeground and has the same Description as ProductListOpeAdmin.
        /// </summary>
        public static TouchApplication ProductsOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.ProductsOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "GESTION PRODUITS",
                    ForeColor = HomeForeground,
                    Description = "Ajouter, modifier, supprimer des produits",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "Produits64",
                };


        /// <summary>
        /// A ProductAdmin entry with the AdvancedProduct configuration and option Null, on the
        /// BackOffice machine role.
        /// </summary>
        public static TouchApplication ProductSpecialOfferSetOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.AdvancedProduct,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductSpecialOfferSetOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "FORMULES PROMOS",
                    ForeColor = TechAdminForeground,
                    Description = "Définir les produits formules promo à calculer avant encaissement",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "FormulePromo",
                };


        /// <summary>
        /// An AdvancedProduct entry that also sets the KitchenPrinter option, as
        /// ModifierProductPageOpeAdmin and ProductSetListOpeAdmin do.
        /// </summary>
        public static TouchApplication ProductSPSetOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.AdvancedProduct,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductSPSetOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "FORMULES 'SERVICE'",
                    ForeColor = TechAdminForeground,
                    Description = "Définir les produits formules entrées-plats-desserts",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "FormuleSP",
                };


        /// <summary>
        /// An AdvancedProduct ProductAdmin entry with no MachineRole. It is not in the array
        /// literal, so ProductAdmin requests skip it.
        /// </summary>
        public static TouchApplication ProductLinkedSetOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.AdvancedProduct,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductLinkedSetOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "PRODUITS 'CHAINE'",
                    ForeColor = TechAdminForeground,
                    Description = "Définir les produits enchainés",
                    AccessRole = Role.User,
                    ImageSource = "FORMULEV",
                };


        /// <summary>
        /// Same classification as ProductSpecialOfferSetOpeAdmin; only Code, Name, Description and
        /// ImageSource differ.
        /// </summary>
        public static TouchApplication ProductPackageOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.AdvancedProduct,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductPackageOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "FORMULES 'PACKAGES'",
                    ForeColor = TechAdminForeground,
                    Description = "Définir les produits comportant plusieurs produits",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "FormulePack",
                };


        /// <summary>
        /// An IsBasic ProductAdmin entry with Null configuration and option and no MachineRole. It
        /// is listed in the literal just after BrimeraCloudBackEnd.
        /// </summary>
        public static TouchApplication AddProductWizard =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.AddProductWizardCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "ASSISTANT CREATION PRODUIT",
                    ForeColor = TechAdminForeground,
                    Description = "Ajouter un produit",
                    AccessRole = Role.User,
                    ImageSource = "Assistant64",
                };


        /// <summary>
        /// Sets no ForeColor, so that property keeps TouchApplication's default. Several
        /// ProductAdmin entries below do the same.
        /// </summary>
        public static TouchApplication StandardProductPageOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.StandardProductPageOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "CLAVIERS",
                    Description = "Ajouter, modifier, supprimer des produits sur le clavier",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "Carte64",
                };


        /// <summary>
        /// An AdvancedProduct ProductAdmin entry with option Null and no ForeColor set.
        /// </summary>
        public static TouchApplication SideDishProductPageOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.AdvancedProduct,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.SideDishProductPageOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "GESTION DES SUPPLEMENTS",
                    Description = "Ajouter, modifier, supprimer la liste des suppléments",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "Accompagnements64",
                };


        /// <summary>
        /// Same configuration and option pair as ProductSPSetOpeAdmin (AdvancedProduct with
        /// KitchenPrinter) and no ForeColor. In the literal it sits between
        /// SideDishProductPageOpeAdmin and StandardProductPageOpeAdmin.
        /// </summary>
        public static TouchApplication ModifierProductPageOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.AdvancedProduct,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ModifierProductPageOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "GESTION DES GROUPES D'OPTIONS",
                    Description = "Ajouter, modifier, supprimer la liste des groupes options",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "ProductModifierC32",
                };


        /// <summary>
        /// A ProductAdmin entry absent from the array literal. Its "FILE" image key is the same one
        /// the data-control entries use.
        /// </summary>
        public static TouchApplication ProductCategoryListOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductCategoryListOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "CATEGORIES PRODUITS",
                    Description = "Ajouter, modifier, supprimer la liste des catégories de produit",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "FILE",
                };


        /// <summary>
        /// A ProductAdmin entry with option KitchenPrinter but Null configuration, and no
        /// MachineRole.
        /// </summary>
        public static TouchApplication FactoryMessageListOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.FactoryMessageListOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "LISTE MESSAGES PREPARATIONS",
                    Description = "Ajouter, modifier, supprimer la liste des messages envoyés aux points de préparations",
                    AccessRole = Role.User,
                    ImageSource = "Messages",
                };


        /// <summary>
        /// Has the same Description as ProductsOpeAdmin but lives in ProductAdmin rather than App,
        /// so a section filter returns only one of the two for a single-section mask.
        /// </summary>
        public static TouchApplication ProductListOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductListOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "TOUS LES PRODUITS",
                    Description = "Ajouter, modifier, supprimer des produits",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "FichesProduits64",
                };


        /// <summary>
        /// Marked IsBasic false, while most neighbouring ProductAdmin entries are IsBasic true. It
        /// sets no MachineRole and no ForeColor.
        /// </summary>
        public static TouchApplication VariantProductAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.VariantProductAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "PRODUITS VARIABLES",
                    Description = "Gestion des produits variables",
                    AccessRole = Role.User,
                    ImageSource = "VariantProductsApp",
                };


        /// <summary>
        /// An IsBasic ProductAdmin entry on the BackOffice machine role that is not listed in the
        /// array literal.
        /// </summary>
        public static TouchApplication ProductGoodListOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductGoodListOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "MARCHANDISES",
                    Description = "Ajouter, modifier, supprimer les marchandises",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "Ingredients64",
                };


        /// <summary>
        /// An AdvancedProduct entry with the KitchenPrinter option and the BackOffice machine role.
        /// It is listed after ProductPackageOpeAdmin in the literal.
        /// </summary>
        public static TouchApplication ProductSetListOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.AdvancedProduct,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductSetListOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "FORMULES 'DIRECTE'",
                    Description = "Ajouter, modifier, supprimer les formules",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "FormuleEMP",
                };


        /// <summary>
        /// An App entry requiring Role.Admin with user application BusinessManagement. It sets
        /// MachineRole last in its initializer, which does not change the stored values.
        /// </summary>
        public static TouchApplication UberEatsMenuAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.UberEatsMenuAdminCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    IsPrimary = false,
                    Name = "UBER EATS",
                    Description = "Tableau de bord UberEats",
                    AccessRole = Role.Admin,
                    ForeColor = HomeForeground,
                    ImageSource = "Uber64",
                    MachineRole = EMachineRole.BackOffice,
                };

        /// <summary>
        /// An AdvancedProduct ProductAdmin entry with option Null on the BackOffice machine role.
        /// </summary>
        public static TouchApplication ProductCompositionListOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.AdvancedProduct,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.ProductCompositionListOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "PRODUITS A COMPOSER",
                    Description = "Ajouter, modifier, supprimer les compositions",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "Compositions64",
                };


        /// <summary>
        /// Shares TouchApplication.SupplierAdminCode with StockSupplier. Only the section differs
        /// for filtering purposes, ProductAdmin here and Stock there, and both entries are in the
        /// array literal.
        /// </summary>
        public static TouchApplication SupplierListAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.SupplierAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "FOURNISSEURS",
                    Description = "Ajouter, modifier, supprimer les fournisseurs",
                    AccessRole = Role.User,
                    ImageSource = "Fournisseurs64",
                };


        /// <summary>
        /// Uses the StockManagement configuration and option inside ProductAdmin, like
        /// SupplierListAdmin, and sets neither MachineRole nor ForeColor.
        /// </summary>
        public static TouchApplication BrandListAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.StockManagement,
                    SystemOption = ESystemOption.StockManagement,
                    SystemSection = ESystemSection.ProductAdmin,
                    Code = TouchApplication.BrandAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "MARQUES",
                    Description = "Ajouter, modifier, supprimer les marques",
                    AccessRole = Role.User,
                    ImageSource = "Marques64",
                };


        /// <summary>
        /// An IsBasic App entry with user application UserManagement that requires Role.Admin and
        /// the BackOffice machine role.
        /// </summary>
        public static TouchApplication UsersOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.UsersOpeAdminCode,
                    UserApplication = EUserApplication.UserManagement,
                    IsPrimary = false,
                    Name = "UTILISATEURS",
                    Description = "Ajouter, modifier, supprimer des utilisateurs",
                    AccessRole = Role.Admin,
                    MachineRole = EMachineRole.BackOffice,
                    ForeColor = HomeForeground,
                    ImageSource = "Utilisateurs64",
                };


        /// <summary>
        /// An IsBasic App entry for Role.Manager with the BackOffice machine role. In the array
        /// literal it appears between UsersOpeAdmin and VirtualKeyBoard.
        /// </summary>
        public static TouchApplication BrimeraWebApp =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.BrimeraWebAppCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    IsPrimary = false,
                    Name = "WEBAPPS BRIMERA",
                    Description = "Accéder aux applis web Brimera",
                    AccessRole = Role.Manager,
                    MachineRole = EMachineRole.BackOffice,
                    ForeColor = HomeForeground,
                    ImageSource = "WebApp",
                };


        /// <summary>
        /// An IsBasic App entry with Null configuration and option, on the BackOffice machine role,
        /// drawn with HomeForeground.
        /// </summary>
        public static TouchApplication TaxesOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.TaxesOpeAdminCode,
                    IsPrimary = false,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "TVA",
                    Description = "Ajouter, modifier, supprimer la TVA",
                    AccessRole = Role.User,
                    ForeColor = HomeForeground,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "TVA64",
                };


        /// <summary>
        /// A ReferentialAdmin entry whose Code constant is SiteOpeAdminCode, which does not match
        /// the field name.
        /// </summary>
        public static TouchApplication BusinessEntityOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ReferentialAdmin,
                    Code = TouchApplication.SiteOpeAdminCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    IsPrimary = false,
                    Name = "ETABLISSEMENT",
                    Description = "Modifier les informations de l'établissement",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "ChezMoiC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// A LocalAdmin entry requiring Role.Admin with the BackOffice machine role, and user
        /// application BusinessManagement rather than TechAdmin.
        /// </summary>
        public static TouchApplication GoogleAccountAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.GoogleAccountAdminCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    IsPrimary = false,
                    Name = "MAILING ET COMPTE SMTP",
                    Description = "Modifier le compte Google",
                    AccessRole = Role.Admin,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "MailingC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// An IsBasic LocalAdmin entry for TechAdmin with Role.Admin. It sets no MachineRole.
        /// </summary>
        public static TouchApplication PosMachineOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.PosMachineOpeAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    IsPrimary = false,
                    Name = "MACHINE",
                    Description = "Modifier les options de la machine",
                    AccessRole = Role.Admin,
                    ImageSource = "MachineC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// An IsBasic LocalAdmin entry for TechAdmin requiring Role.Admin. Its Code is assigned
        /// after UserApplication in the initializer, which has no effect on the result.
        /// </summary>
        public static TouchApplication FullBackupAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    UserApplication = EUserApplication.TechAdmin,
                    Code = TouchApplication.FullBackupAdminCode,
                    IsPrimary = false,
                    Name = "SAUVEGARDE COMPLETE",
                    Description = "Sauvegarde complete",
                    AccessRole = Role.Admin,
                    ImageSource = "SauvegardeBDDC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// A LocalAdmin entry whose Code constant is ReceiptPrinterAdminCode. Unlike most
        /// LocalAdmin entries, it allows Role.User.
        /// </summary>
        public static TouchApplication ReceiptPrinterOpeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.ReceiptPrinterAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    IsPrimary = false,
                    Name = "IMPRIMANTE TICKET",
                    Description = "Paramétrage du ticket de caisse",
                    AccessRole = Role.User,
                    ImageSource = "ImprimanteC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// The only entry with the Map configuration. It sits in ReferentialAdmin with the
        /// BackOffice machine role.
        /// </summary>
        public static TouchApplication SalesMapOpeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Map,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ReferentialAdmin,
                    Code = TouchApplication.SalesMapOpeAdminCode,
                    IsPrimary = false,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "PLAN DE SALLE",
                    Description = "Paramétrage des plans de salles",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "PlanSalleC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// Uses the KitchenPrinter configuration and option, shared with PreparationScreen, in the
        /// LocalAdmin section, with user application ProductManagement.
        /// </summary>
        public static TouchApplication KitchenPrinterOpeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.KitchenPrinter,
                    SystemOption = ESystemOption.KitchenPrinter,
                    SystemSection = ESystemSection.LocalAdmin,
                    UserApplication = EUserApplication.ProductManagement,
                    Code = TouchApplication.KitchenPrinterOpeAdminCode,
                    IsPrimary = false,
                    Name = "IMPRIMANTES DE PREPARATION",
                    Description = "Paramétrage des produits à envoyer en cuisine",
                    AccessRole = Role.User,
                    ImageSource = "ImprimanteCuisineC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// The Tpe configuration and option entry in LocalAdmin. It sets no ForeColor, so
        /// TouchApplication's default applies.
        /// </summary>
        public static TouchApplication TpeOpeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Tpe,
                    SystemOption = ESystemOption.Tpe,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.TpeOpeAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    IsPrimary = false,
                    Name = "TPE BANCAIRE",
                    Description = "Paramétrage de la communication avec le TPE",
                    AccessRole = Role.User,
                    ImageSource = "TPEC64",

                };


        /// <summary>
        /// Shares the CashDrawer configuration with the CashDrawer entry but sits in LocalAdmin.
        /// Its Code constant is CashDrawerAdminCode.
        /// </summary>
        public static TouchApplication CashDrawerOpeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.CashDrawer,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.CashDrawerAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    IsPrimary = false,
                    Name = "TIROIR CAISSE",
                    Description = "Paramétrage tiroir caisse",
                    AccessRole = Role.User,
                    ImageSource = "TiroirC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// The only entry with the CustomerDisplay configuration. It is a LocalAdmin entry for
        /// TechAdmin with Role.User.
        /// </summary>
        public static TouchApplication CustomerDisplayOpeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.CustomerDisplay,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.CustomerDisplayOpeAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    IsPrimary = false,
                    Name = "AFFICHEUR CLIENT",
                    Description = "Paramétrage afficheur client",
                    AccessRole = Role.User,
                    ImageSource = "AfficheurC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// Pairs the BarCodeReader configuration and option in LocalAdmin, with user application
        /// ProductManagement.
        /// </summary>
        public static TouchApplication BarCodeReaderOpeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.BarCodeReader,
                    SystemOption = ESystemOption.BarCodeReader,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.BarCodeReaderOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "LECTEUR CODE BARRE",
                    Description = "Définir le paramétrage du lecteur code barres",
                    AccessRole = Role.User,
                    ImageSource = "CodeBarreC64",
                    ForeColor = TechAdminForeground,

                };


        /// <summary>
        /// Pairs the Balance configuration and option in LocalAdmin, with user application
        /// ProductManagement. In the array literal it follows BackOffice.
        /// </summary>
        public static TouchApplication BalanceOpeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Balance,
                    SystemOption = ESystemOption.Balance,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.BalanceOpeAdminCode,
                    UserApplication = EUserApplication.ProductManagement,
                    IsPrimary = false,
                    Name = "BALANCE",
                    Description = "Paramétrage de la balance",
                    AccessRole = Role.User,
                    ImageSource = "BalanceC64",
                    ForeColor = TechAdminForeground,

                };


        /// <summary>
        /// An App entry with the DallasSystem configuration and user application UserManagement.
        /// Its Code constant is DallasSytemOpeAdminCode, spelled that way.
        /// </summary>
        public static TouchApplication DallasSystemOpeAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.DallasSystem,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.DallasSytemOpeAdminCode,
                    IsPrimary = false,
                    UserApplication = EUserApplication.UserManagement,
                    Name = "SYSTEME DALLAS",
                    ForeColor = HomeForeground,
                    Description = "Paramétrage des clés Dallas",
                    AccessRole = Role.User,
                    ImageSource = "Dallas64",
                };


        /// <summary>
        /// One of the five IsPrimary entries. It pairs the SpecialOffers configuration with the
        /// SpecialOffersSystem option and sits in App with the BackOffice machine role.
        /// </summary>
        public static TouchApplication FidelityAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.SpecialOffers,
                    SystemOption = ESystemOption.SpecialOffersSystem,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.FidelityAdminCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    IsPrimary = true,
                    ForeColor = HomeForeground,
                    Name = "PROGRAMMES FIDELITES",
                    MachineRole = EMachineRole.BackOffice,
                    Description = "Voir les programmes de fidélités",
                    AccessRole = Role.User,
                    ImageSource = "Fidelite64",
                };


        /// <summary>
        /// The ReferentialAdmin half of the BarDistribution pair, with user application TechAdmin.
        /// BarDistributionManagement carries the same configuration and option in App.
        /// </summary>
        public static TouchApplication BarDistributionAdmin =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.BarDistribution,
                    SystemOption = ESystemOption.BarDistribution,
                    SystemSection = ESystemSection.ReferentialAdmin,
                    UserApplication = EUserApplication.TechAdmin,
                    Code = TouchApplication.BarDistributionAdminCode,
                    IsPrimary = false,
                    Name = "CONTROLEUR DE BOISSON",
                    Description = "Paramétrage du control de boisson",
                    AccessRole = Role.User,
                    ImageSource = "DoseurC64",
                    ForeColor = TechAdminForeground,
                };

        /// <summary>
        /// The App half of the BarDistribution pair, with HomeForeground and user application
        /// BusinessManagement. It directly follows BarDistributionAdmin in the literal.
        /// </summary>
        public static TouchApplication BarDistributionManagement =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.BarDistribution,
                    SystemOption = ESystemOption.BarDistribution,
                    SystemSection = ESystemSection.App,
                    Code = TouchApplication.BarDistributionManagementCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    IsPrimary = false,
                    Name = "CONTROLE DE BOISSON",
                    Description = "Gestion du control de boisson",
                    AccessRole = Role.User,
                    ForeColor = HomeForeground,
                    ImageSource = "BarDistributionApp",
                };


        /// <summary>
        /// An IsBasic ReferentialAdmin entry for TechAdmin on the BackOffice machine role, with
        /// Role.User access.
        /// </summary>
        public static TouchApplication SalesTypeTechAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ReferentialAdmin,
                    Code = TouchApplication.SalesTypeTechAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    IsPrimary = false,
                    Name = "TYPES DE VENTES",
                    Description = "Paramétrage des types de vente : SP, EMP, BAR, CAISSE etc.",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "TypesVentesC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// Same classification as SalesTypeTechAdmin; only Code, Name, Description and ImageSource
        /// differ. It lacks a trailing comma after ForeColor, which the initializer syntax allows.
        /// </summary>
        public static TouchApplication PaymentTypeAdmin =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ReferentialAdmin,
                    Code = TouchApplication.PaymentTypeAdminCode,
                    UserApplication = EUserApplication.TechAdmin,
                    IsPrimary = false,
                    Name = "TYPES DE PAIEMENT",
                    Description = "Paramétrage des types de paiement : CB, CH, ESP, TR etc.",
                    AccessRole = Role.User,
                    MachineRole = EMachineRole.BackOffice,
                    ImageSource = "PaiementsC64",
                    ForeColor = TechAdminForeground

                };


        /// <summary>
        /// A ReferentialAdmin entry requiring Role.Admin, with user application BusinessManagement,
        /// on the BackOffice machine role.
        /// </summary>
        public static TouchApplication FunctionSecuritySystem =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.ReferentialAdmin,
                    Code = TouchApplication.FunctionSecuritySystemCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    IsPrimary = false,
                    Name = "FONCTIONS SECURITES",
                    MachineRole = EMachineRole.BackOffice,
                    Description = "Paramétrage des codes pour ouvrir tiroir, réductions et admin.",
                    AccessRole = Role.Admin,
                    ImageSource = "SecureC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// The LocalAdmin counterpart of FunctionSecuritySystem, also restricted to Role.Admin, but
        /// with no MachineRole set.
        /// </summary>
        public static TouchApplication LocalFunctionSecuritySystem =
                new TouchApplication
                {
                    IsBasic = true,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.LocalFunctionSecuritySystemCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    IsPrimary = false,
                    Name = "FONCTIONS SECURITES LOCALES",
                    Description = "Deconnexion utilisateur",
                    AccessRole = Role.Admin,
                    ImageSource = "SecureLC64",
                    ForeColor = TechAdminForeground,
                };


        /// <summary>
        /// One of six DataControl-section entries, all for Role.Manager with the "FILE" image. A
        /// DataControl request returns them in literal order: Receipt, Note, Duplicata, GrandTotal,
        /// Bill, then this entry.
        /// </summary>
        public static TouchApplication PisteAuditDataControl =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.DataControl,
                    Code = TouchApplication.PisteAuditDataControlCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "PISTE AUDIT",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "FILE",
                };


        /// <summary>
        /// First DataControl entry in the array literal. Its Code constant is
        /// ReceipDataControlCode, spelled that way.
        /// </summary>
        public static TouchApplication ReceiptDataControl =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.DataControl,
                    Code = TouchApplication.ReceipDataControlCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "TICKETS",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "FILE",
                };

        
        /// <summary>
        /// Second DataControl entry in the literal, following ReceiptDataControl.
        /// </summary>
        public static TouchApplication NoteDataControl =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.DataControl,
                    Code = TouchApplication.NoteDataControlCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "NOTES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "FILE",
                };


        /// <summary>
        /// Fifth DataControl entry in the literal, between GrandTotalDataControl and
        /// PisteAuditDataControl, although it is declared before both of them.
        /// </summary>
        public static TouchApplication BillDataControl =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.DataControl,
                    Code = TouchApplication.BillDataControlCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "FACTURES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "FILE",
                };


        /// <summary>
        /// Fourth DataControl entry in the literal, after DuplicataDataControl.
        /// </summary>
        public static TouchApplication GrandTotalDataControl =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.DataControl,
                    Code = TouchApplication.GrandTotalDataControlCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "GRAND TOTAUX",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "FILE",
                };
        /// <summary>
        /// Third DataControl entry in the literal, right after NoteDataControl.
        /// </summary>
        public static TouchApplication DuplicataDataControl =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.DataControl,
                    Code = TouchApplication.DuplicataDataControlCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "DUPLICATA",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "FILE",
                };


        /// <summary>
        /// A LocalAdmin entry for Role.Manager with the "FILE" image. It is not in the array
        /// literal, so LocalAdmin requests do not return it.
        /// </summary>
        public static TouchApplication DataControlHome =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.DataControlHomeCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "PIECES JUSTIFICATIVES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "FILE",
                };


        /// <summary>
        /// A LocalAdmin entry for Role.Manager that is absent from the array literal and reachable
        /// only through this field.
        /// </summary>
        public static TouchApplication ArchivedPeriod =
                new TouchApplication
                {
                    IsBasic = false,
                    SystemConfiguration = ESystemConfiguration.Null,
                    SystemOption = ESystemOption.Null,
                    SystemSection = ESystemSection.LocalAdmin,
                    Code = TouchApplication.ArchivedPeriodCode,
                    UserApplication = EUserApplication.BusinessManagement,
                    Name = "CLÔTURES PERIODIQUES",
                    Description = "",
                    ForeColor = TechAdminForeground,
                    AccessRole = Role.Manager,
                    ImageSource = "PagesN32",
                };

        /// <summary>
        /// Returns the catalogue entries whose SystemSection fits inside the given section mask. A
        /// new array is built on every call. The result may be empty but is never null, and it
        /// keeps the order of the array literal rather than declaration order.
        /// </summary>
        public static TouchApplication[] GetTouchApplications(ESystemSection section)
        {
            // This literal decides what GetTouchApplications can return. A new field is returned
            // only once it is added here, and its position here fixes its place in every result.
            // The fields are read when the method runs, so reassigned fields are picked up.
            var apps = new[] {ProductVoucherSystem,Kiosk,BusinessDataExplorer,AnomaliesViewer,BusinessInOutReport,UserStatistics,MyCashIn,MyXSales,MyArchiveSales,BrimeraCloudArchive,BrimeraCloudBackEnd,AddProductWizard,AjectiveManagement,ProductPreparationScreen,AllPreparationScreen,CustomerPreparationScreen,ArchiveServer,CarreWebStatAdmin,PricingPlanningAdmin,LostStatistics,BackOffice,BalanceOpeAdmin,Bar1PreparationScreen,Bar2PreparationScreen,Bar3PreparationScreen,Bar4PreparationScreen,BarCodeReaderOpeAdmin,BrandListAdmin,BusinessEntityOpeAdmin,BusinessEntitySales,Calc,CashCounter,CashDrawer,CashDrawerOpeAdmin,ClientPosMachineManagement,CustomerAccountSystem,CustomerDisplayOpeAdmin,DallasSystemOpeAdmin,EndOfServicePosMachine,EndOfService,EndOfServiceGlobal,FactoryMessageListOpeAdmin,FullBackupAdmin,FunctionSecuritySystem,InstancesManagement,LocalFunctionSecuritySystem,GiftCardManager,GlobalVoucherSystem,GoogleAccountAdmin,Kitchen1PreparationScreen,Kitchen2PreparationScreen,Kitchen3PreparationScreen,Kitchen4PreparationScreen,Prepa1PreparationScreen,Prepa2PreparationScreen,Prepa3PreparationScreen,Prepa4PreparationScreen,LastStepPreparationScreen,KitchenPrinterOpeAdmin,Log,NoteMaid,PaymentTypeAdmin,PointOfSale,PosMachineOpeAdmin,ScoringManager,PreparationScreen,PreparationPrinterOrderScreen,ProductColorAdmin,ProductCompositionListOpeAdmin,ProductListOpeAdmin,ProductSpecialOfferSetOpeAdmin,ProductSPSetOpeAdmin,ProductPackageOpeAdmin,ProductSetListOpeAdmin,ProductSizeAdmin,ProductsOpeAdmin,UberEatsMenuAdmin,Quit,ReceiptPrinterOpeAdmin,SalesMapOpeAdmin,DashBoardStatistic,AccountingExport,SalesTypeTechAdmin,ServerAdmin,SideDishProductPageOpeAdmin,ModifierProductPageOpeAdmin,StandardProductPageOpeAdmin,StockManagement,StockMovement,StockInventory,StockSupplierOrder,StockSupplierReceipt,StockSupplier,SupplierListAdmin,TaxesOpeAdmin,RemoteControl,RemoteControlTeamViewer,RemoteControlAnyDesk,RemoteControlCustom,TpeOpeAdmin,UsersOpeAdmin, BrimeraWebApp ,VirtualKeyBoard,VoucherSystem,SpecialOffersOpeAdmin,ReceiptDataControl,NoteDataControl,DuplicataDataControl,GrandTotalDataControl,BillDataControl,PisteAuditDataControl,BarDistributionAdmin,BarDistributionManagement,FidelityAdmin,VariantProductAdmin,MultiBusinessHome, UsersXSales, WebApiAdmin, WebApiV2Admin,CashAutomateAdmin};

            // Keeps an entry when masking its SystemSection with section leaves the entry's value
            // unchanged, that is when every bit of the entry's section is also set in section.
            // With illustrative bits 0100 for an entry and 0110 requested, 0100 & 0110 = 0100, so
            // it is kept; with 0010 requested the result is 0000, so it is dropped. If an entry's
            // section value were zero, it would pass for any argument. ToArray runs the deferred
            // Where at once.
            return apps.Where(app => (app.SystemSection & section) == app.SystemSection).ToArray();           
        }
    }
}
