/*
 * Describes application entries. Each TouchApplication instance carries a name, a code, colours,
 * page, row and column numbers, an access role string, several bool flags and several enum
 * classifications. All of these are serializable through DataContract except the two enum wrapper
 * properties and SaveForeColor. Static members hold a shared list that starts empty, demo-mode
 * settings and a long catalogue of code strings. CustomTouchApplication derives from it through
 * the bool constructor and adds no members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.ApplicationObjects
{
    [DataContract]
    public class TouchApplication
    {
        /// <summary>
        /// ProductName and the demo values below are public static fields, not constants. An
        /// assignment made anywhere in the process is therefore seen by every later reader.
        /// </summary>
        public static string ProductName = "CarrePOS";
        public static bool IsDemoMode = false;
        public static string DemoName = "CARRE DEMO";
        public static string DemoAltId1 = "1234567889012";
        public static string DemoAltId2 = "AZE1234";
        public static string DemoAltId3 = "FR123456789";
        public static string DemoAddressLine1 = "4 RUE DU CARRE POS";
        /// <summary>
        /// The options are combined with bitwise OR into one value, so ESystemOption is used as a
        /// bit set. The bits of each of the ten listed options are set in DemoSystemOptions, and a
        /// single option can be tested with a bitwise AND against it.
        /// </summary>
        public static ESystemOption DemoSystemOptions = ESystemOption.ClientServer | ESystemOption.KitchenPrinter | ESystemOption.StockManagement | ESystemOption.BackOffice | ESystemOption.CashCounter | ESystemOption.Log | ESystemOption.Map | ESystemOption.BarCodeReader | ESystemOption.VoucherSystem | ESystemOption.CustomerAccountSystem;

        /// <summary>
        /// One list instance is shared by all code in the process. It starts empty, and because it
        /// is a public non-readonly field, callers can replace it as well as add to or remove from
        /// it.
        /// </summary>
        public static List<TouchApplication> TouchApplications = new List<TouchApplication>();

        /// <summary>
        /// Application codes follow. Unlike the role names on Role, they are static non-readonly
        /// strings, so their values can change at runtime. A value does not always match its field
        /// name: KioskCode holds Kiosk, but CashBookCode holds CashBookCode. Use the field itself
        /// rather than retyping its name as a literal.
        /// </summary>
        public static string KioskCode = "Kiosk";
        public static string CashAutomateAdminCode = "CashAutomateAdminCode";
        public static string WebApiAdminCode = "WebApiAdminCode";
        public static string WebApiV2AdminCode = "WebApiV2AdminCode";
        public static string MyCashInCode = "MyCashInCode";
        public static string UsersSalesCode = "UsersSalesCode";
        public static string MyXSalesCode = "MyXSalesCode";
        public static string MyArchiveSalesCode = "MyArchiveSalesCode";
        public static string PricingPlanningAdminCode = "PricingPlanningAdminCode";
        public static string CarreWebStatAdminCode = "CarreWebStatAdminCode";
        public static string CashOutStatisticCode = "CashOutStatistic";
        public static string CashBookCode = "CashBookCode";
        public static string GiftCardManagerCode = "GiftCardManagerCode";
        public static string MultiBusinessHomeCode = "MultiBusinessHomeCode";
        public static string VariantProductAdminCode = "VariantProductAdminCode";
        public static string FidelityAdminCode = "FidelityAdminCode";
        public static string BarDistributionAdminCode = "BarDistributionAdminCode";
        public static string BarDistributionManagementCode = "BarDistributionManagementCode";
        public static string LogInCode = "LogInCode";
        public static string FiscalArchiveReaderCode = "FiscalArchiveReaderCode";
        public static string StartInstancesAppCode = "StartInstancesAppCode";
        /// <summary>
        /// These two cloud codes, like KioskCode and CashOutStatisticCode above, drop the Code
        /// suffix from their values.
        /// </summary>
        public static string BrimeraCloudBackEndCode = "BrimeraCloudBackEnd";
        public static string BrimeraCloudArchiveCode = "BrimeraCloudArchive";

        public static string ClientPosMachineManagementCode = "ClientPosMachineManagement";
        public static string InstancesManagementCode = "InstancesManagement";
        public static string StockMovementCode = "StockMovement";
        public static string StockManagementCode = "StockManagement";
        public static string StockInventoryCode = "StockInventory";
        public static string StockWriteProductionCode = "StockWriteProduction";
        public static string StockProductionOrderCode = "StockProductionOrder";
        public static string StockRefillOrderCode = "StockRefillOrder";
        public static string StockSupplierOrderCode = "StockSupplierOrder";
        public static string StockSupplierReceiptCode = "StockSupplierReceipt";
        public static string RecipeCode = "Recipe";
        public static string RemoteControlCode = "RemoteControlCode";
        public static string RemoteControlTeamViewerCode = "RemoteControlTeamViewerCode";
        public static string RemoteControlAnyDeskCode = "RemoteControlAnyDeskCode";
        public static string RemoteControlCustomCode = "RemoteControlCustomCode";

        public static string HomeCode = "HomeCode";
        public static string ArchiveServerCode = "ArchiveServer";
        public static string NoteMaidCode = "NoteMaid";
        public static string InteractiveCatalogCode = "InteractiveCatalog";

        /// <summary>
        /// Screen code values begin with a numeric prefix. Under ordinal string comparison, the
        /// prefixes 01 to 15 sort in numeric order. However, 999CustomerPreparationScreen sorts
        /// before 99ProductPreparationScreen, because after the shared 99 the character 9 comes
        /// before P.
        /// </summary>
        public static string Bar1ScreenCode = "01Bar1Screen";
        public static string Bar2ScreenCode = "02Bar2Screen";
        public static string Bar3ScreenCode = "03Bar2Screen";
        public static string Bar4ScreenCode = "04Bar4Screen";
        public static string Kitchen1ScreenCode = "05Kitchen1Screen";
        public static string Kitchen2ScreenCode = "06Kitchen2Screen";
        public static string Kitchen3ScreenCode = "07Kitchen3Screen";
        public static string Kitchen4ScreenCode = "08Kitchen4Screen";
        public static string Prepa1ScreenCode = "09Prepa1Screen";
        public static string Prepa2ScreenCode = "10Prepa2Screen";
        public static string Prepa3ScreenCode = "11Prepa3Screen";
        public static string Prepa4ScreenCode = "12Prepa4Screen";
        public static string AllPreparationScreenCode = "14AllPreparationScreen";
        public static string LastStepPreparationScreenCode = "15LastStepPreparationScreen";
        public static string ProductPreparationScreenCode = "99ProductPreparationScreen";
        public static string CustomerPreparationScreenCode = "999CustomerPreparationScreen";

        public static string TechAdminCode = "TechAdminCode";
        public static string LostStatisticsCode = "LostStatistics";
        public static string BackOfficeCode = "BackOffice";
        public static string XSalesDashBoardCode = "XSalesDashBoard";
        public static string XUserSalesStatisticCode = "XUserSalesStatistic";
        public static string DashBoardStatisticCode = "DashBoardStatistic";

        public static string BusinessInOutReportCode = "BusinessInOutReport";
        public static string BusinessDataExplorerCode = "BusinessDataExplorer";
        public static string AnomaliesViewerCode = "AnomaliesViewer";
        public static string SalesStatisticCode = "SalesStatistic";
        public static string ScoringManagerCode = "ScoringManager";
        public static string FiscalDateToDateStatisticCode = "FiscalDateToDateStatistic";

        /// <summary>
        /// UserStatisticsCode keeps the Code suffix in its value, while nearby entries such as
        /// PreparationScreenCode hold PreparationScreen. The suffix cannot be added or stripped by
        /// a fixed rule.
        /// </summary>
        public static string UserStatisticsCode = "UserStatisticsCode";
        public static string PreparationScreenCode = "PreparationScreen";
        public static string PreparationPrinterClaimScreenCode = "PreparationPrinterClaimScreen";
        public static string PreparationPrinterOrderScreenCode = "PreparationPrinterOrderScreen";

        public static string CustomerScreenCode = "CustomerScreen";
        public static string CustomerOrdersCode = "CustomerOrders";
        public static string EndOfServiceGlobalCode = "EndOfServiceGlobalCode";

        public static string EndOfServicePosMachineCode = "EndOfServicePosMachine";
        public static string EndOfServiceCode = "EndOfService";
        public static string PointOfSaleCode = "PointOfSale";
        public static string PointOfSaleAppCode = "PointOfSaleApp";
        public static string CurrentSalesOrderPrintingCode = "CurrentSalesOrderPrinting";
        public static string CashCounterCode = "CashCounter";
        public static string QuitCode = "Quit";
        public static string VirtualKeyboardCode = "VirtualKeyboard";
        public static string AccountingExportCode = "AccountingExport";
        public static string BusinessEntitySalesCode = "BusinessEntitySales";
        public static string LogCode = "Log";
        public static string CashDrawerCode = "CashDrawer";
        public static string CalcCode = "Calc";
        public static string VoucherSystemCode = "VoucherSystem";
        public static string ProductVoucherSystemCode = "ProductVoucherSystemCode";
        public static string GlobalVoucherSystemCode = "GlobalVoucherSystem";
        public static string AddProductWizardCode = "AddProductWizard";
        public static string ProductsOpeAdminCode = "ProductsOpeAdmin";
        public static string StandardProductPageOpeAdminCode = "StandardProductPageOpeAdmin";
        public static string ProductListOpeAdminCode = "ProductListOpeAdmin";
        public static string ProductSetListOpeAdminCode = "ProductSetListOpeAdmin";
        public static string ProductCompositionListOpeAdminCode = "ProductCompositionListOpeAdmin";
        public static string SideDishProductPageOpeAdminCode = "SideDishProductPageOpeAdmin";
        /// <summary>
        /// ModifierProductPageOpeAdminCode, ProductCategoryListOpeAdminCode,
        /// ProductLinkedSetOpeAdminCode, ProductPackageOpeAdminCode and ProductSPSetOpeAdminCode
        /// keep Code in their values. Their neighbours, such as SideDishProductPageOpeAdminCode, do
        /// not.
        /// </summary>
        public static string ModifierProductPageOpeAdminCode = "ModifierProductPageOpeAdminCode";
        public static string FactoryMessageListOpeAdminCode = "FactoryMessageListOpeAdmin";
        public static string ProductGoodListOpeAdminCode = "ProductGoodListOpeAdmin";
        public static string ProductCategoryListOpeAdminCode = "ProductCategoryListOpeAdminCode";
        public static string ProductLinkedSetOpeAdminCode = "ProductLinkedSetOpeAdminCode";
        public static string ProductPackageOpeAdminCode = "ProductPackageOpeAdminCode";
        public static string ProductSPSetOpeAdminCode = "ProductSPSetOpeAdminCode";
        public static string ProductSpecialOfferSetOpeAdminCode = "ProductSpecialOfferSetOpeAdmin";
        public static string FullBackupAdminCode = "FullBackupAdmin";
        public static string TrainingModeCode = "TrainingMode";

        public static string CommentsOpeAdminCode = "CommentsOpeAdmin";
        public static string SalesMapOpeAdminCode = "SalesMapOpeAdmin";
        public static string CustomerDisplayOpeAdminCode = "CustomerDisplayOpeAdmin";
        public static string BalanceOpeAdminCode = "BalanceOpeAdmin";
        public static string BarCodeReaderOpeAdminCode = "BarCodeReaderOpeAdmin";
        /// <summary>
        /// The values here do not always follow the field names. CashDrawerAdminCode and
        /// ReceiptPrinterAdminCode hold values ending in OpeAdmin although their field names lack
        /// Ope.
        /// </summary>
        public static string CashDrawerAdminCode = "CashDrawerOpeAdmin";
        public static string ReceiptPrinterAdminCode = "ReceiptPrinterOpeAdmin";
        public static string TpeOpeAdminCode = "TpeOpeAdmin";
        public static string DallasSytemOpeAdminCode = "DallasSytemOpeAdmin";
        public static string CompositionsOpeAdminCode = "CompositionsOpeAdmin";
        public static string SpecialOffersOpeAdminCode = "SpecialOffersOpeAdmin";
        public static string UsersOpeAdminCode = "UsersOpeAdmin";
        public static string TaxesOpeAdminCode = "TaxesOpeAdmin";
        public static string SiteOpeAdminCode = "SiteOpeAdmin";
        public static string CompanyOpeAdminCode = "CompanyOpeAdmin";
        public static string PosMachineOpeAdminCode = "PosMachineOpeAdmin";
        public static string KitchenPrinterOpeAdminCode = "KitchenPrinterOpeAdmin";
        public static string GoogleAccountAdminCode = "GoogleAccountAdmin";
        public static string BrimeraWebAppCode = "BrimeraWebAppAdmin";

        public static string PosMachineTechAdminCode = "PosMachineTechAdmin";
        public static string PosMachineProfilsTechAdminCode = "PosMachineProfilsTechAdmin";
        public static string SalesTypeTechAdminCode = "SalesTypeTechAdmin";
        public static string PaymentTypeAdminCode = "PaymentTypeAdmin";
        public static string CustomerAccountSystemCode = "CustomerAccountSystem";
        public static string FunctionSecuritySystemCode = "FunctionSecuritySystem";
        public static string LocalFunctionSecuritySystemCode = "LocalFunctionSecuritySystem";
        public static string SupplierAdminCode = "SupplierAdmin";
        public static string BrandAdminCode = "BrandAdmin";
        public static string ProductColorAdminCode = "ProductColorAdmin";
        public static string ProductSizeAdminCode = "ProductSizeAdmin";
        public static string ServerAdminCode = "ServerAdmin";
        public static string PisteAuditDataControlCode = "PisteAuditDataControl";
        public static string ReceipDataControlCode = "ReceipDataControl";
        public static string NoteDataControlCode = "NoteDataControl";
        public static string BillDataControlCode = "BillDataControl";
        public static string DuplicataDataControlCode = "DuplicataDataControl";
        /// <summary>
        /// GrandTotalDataControlCode keeps Code in its value, unlike the other data control codes
        /// around it.
        /// </summary>
        public static string GrandTotalDataControlCode = "GrandTotalDataControlCode";
        public static string DataControlHomeCode = "DataControlHome";
        public static string ArchivedPeriodCode = "ArchivedPeriod";

        public static string UberEatsMenuAdminCode = "UberEatsMenu";

        /// <summary>
        /// The parameterless constructor chains to the bool overload with true. All construction
        /// therefore goes through that overload and gets the same default colours.
        /// </summary>
        public TouchApplication() : this(true)
        {
        }

        /// <summary>
        /// Sets BackColor to Transparent and ForeColor to Black. Every other property keeps its
        /// type default: null strings, zero ints, false flags and zero-valued enums.
        /// DataContractSerializer does not run constructors, so a deserialized instance takes its
        /// colours only from the data, and a missing colour stays null.
        /// </summary>
        public TouchApplication(bool addToSingleton)
        {
            BackColor = "Transparent";
            ForeColor = "Black";
        }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Code { get; set; }
        /// <summary>
        /// These are plain backing fields for BackColor and ForeColor. The properties add no
        /// checks, so any string, including null or empty, is stored as given.
        /// </summary>
        string _BackColor;
        [DataMember]
        public string BackColor
        {
            get { return _BackColor; }
            set { _BackColor = value; }
        }

        string _ForeColor;
        [DataMember]
        public string ForeColor
        {
            get { return _ForeColor; }
            set { _ForeColor = value; }
        }

        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int Page { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public int Row { get; set; }
        [DataMember]
        public int Column { get; set; }
        [DataMember]
        public string ImageSource { get; set; }
        [DataMember]
        public string AccessRole { get; set; }
        /// <summary>
        /// These four flags are independent bools. Nothing here ties them together, and all start
        /// false on a new instance.
        /// </summary>
        [DataMember]
        public bool IsBasic { get; set; }
        [DataMember]
        public bool IsDeblocked { get; set; }
        [DataMember]
        public bool IsEnabled { get; set; }
        [DataMember]
        public bool IsPrimary { get; set; }
        /// <summary>
        /// These enum-typed properties are DataMembers and serialize directly, unlike
        /// ProfilApplication and MachineRole, which go through int properties.
        /// </summary>
        [DataMember]
        public ESystemConfiguration SystemConfiguration { get; set; }
        [DataMember]
        public ESystemOption SystemOption { get; set; }
        [DataMember]
        public ESystemSection SystemSection { get; set; }
        [DataMember]
        public EUserApplication UserApplication { get; set; }
        /// <summary>
        /// The profile application is stored and serialized as a raw int. ProfilApplication below
        /// only casts to and from it with no range check, so an int matching no EProfilApplication
        /// member passes through unchanged. For example, setting ProfilApplication to a member
        /// whose value is 3 stores 3, and reading it casts 3 back.
        /// </summary>
        [DataMember]
        public int ProfilApplicationValue { get; set; }
        /// <summary>
        /// This property is not a DataMember, so it never appears in serialized data on its own.
        /// Its value travels only through ProfilApplicationValue, and writing either one changes
        /// what the other returns.
        /// </summary>
        public EProfilApplication ProfilApplication
        {
            get { return (EProfilApplication)ProfilApplicationValue; }
            set { ProfilApplicationValue = (int)value; }
        }

        /// <summary>
        /// Uses the same int-backed pattern as ProfilApplicationValue, here for EMachineRole. The
        /// int is serialized, and MachineRole is an unchecked cast view over it.
        /// </summary>
        [DataMember]
        public int MachineRoleValue { get; set; }
        public EMachineRole MachineRole
        {
            get { return (EMachineRole)MachineRoleValue; }
            set { MachineRoleValue = (int)value; }
        }

        /// <summary>
        /// This property has no DataMember attribute, so it is left out of serialized data. A
        /// deserialized instance has it null, and it does not change when ForeColor is set.
        /// </summary>
        public string SaveForeColor { get; set; }
    }

    /// <summary>
    /// The subclass adds no members. It only calls the base constructor with false, so it gets the
    /// same default colours and starts with the same type defaults as a TouchApplication.
    /// </summary>
    public class CustomTouchApplication : TouchApplication
    {
        public CustomTouchApplication() : base(false)
        {
        }
    }
}
