/*
 * Exposes the app's settings as get/set properties: payment options, feature toggles, display and
 * keyboard sizes, command button positions, printer choice, licence data and server addresses.
 * Choices such as the selected payment service and the receipt printer selection mode are typed
 * int, not enum. Two methods build endpoint and base address strings.
 */
namespace JalvoVan.Services.Settings
{
    public interface ISettingsService
    {
        bool IsTipVisible { get; set; }
        bool IsCarrePAY { get; set; }
        /// <summary>
        /// Typed int rather than EPaymentService, so any caller using the enum converts between the
        /// two.
        /// </summary>
        int SelectedPaymentService { get; set; }
        bool NeptingPromptTips { get; set; }
        bool PayPrintClientTicketOnTerminal { get; set; }
        bool PayPrintClientTicketOnPOS { get; set; }
        bool PayPrintMerchantTicketOnPOS { get; set; }
        bool PayPrintMerchantTicketOnTerminal { get; set; }
        string PayCurrency { get; set; }
        bool PayShowPrepay { get; set; }
        bool PayShowPostpay { get; set; }
        bool PayShowOnlyLastPostpay { get; set; }
        bool PayForcePayment { get; set; }
        bool PayUsePaymentService { get; set; }
        bool UseMocks { get; set; }

        bool UseDirectSyncMode { get; set; }

        string PosMachineId { get; set; }

        string LastSelectedUserLogin { get; set; }

        string CarrePOSIp { get; set; }

        /// <summary>
        /// Takes the ip as an argument, so an endpoint can be built for an address other than the
        /// stored one.
        /// </summary>
        string GetCarrePOSEndPoint(string ip);

        string GetWebApiBaseAddress();

        bool IsUserConnectionByCode { get; set; }

        bool IsConfigProtected { get; set; }

        bool ShowMyClosedSalesOrdersFirst { get; set; }
        bool ShowThisMachineClosedSalesOrdersFirst { get; set; }
        bool ShowMySalesOrdersFirst { get; set; }
        bool ShowNumPad { get; set; }
        bool ShowDrawingMapFirst { get; set; }

        bool IsDirEnabled { get; set; }
        bool IsLimEnabled { get; set; }
        bool IsLimPaymentEnabled { get; set; }
        bool IsCashInEnabled { get; set; }
        bool IsPrintNoteEnabled { get; set; }
        bool IsCartManagementEnabled { get; set; }
        bool IsSaniPasseEnabled { get; set; }
        bool IsClosedSalesEnabled { get; set; }
        bool IsBackOfficeEnabled { get; set; }

        string DefaultGroup { get; set; }

        bool IsClaimEnabled { get; set; }
        bool IsOrderEnabled { get; set; }
        bool IsSwitchProductPageVisible { get; set; }
        bool IsPrintProofVisible { get; set; }
        bool IsSalesOrderSplitVisible { get; set; }
        bool IsSalesOrderPaymentSplitVisible { get; set; }
        bool IsHeaderStateViewVisible { get; set; }
        bool IsAddNewSalesOrderVisible { get; set; }
        /// <summary>
        /// The only get-only property in this interface; every other property here has a setter.
        /// </summary>
        string CarrePOSEndpoint { get; }
        string DefaultSalesTypeName { get; set; }
        int DefaultSalesLocationIndex { get; set; }
        int KeyBoardDisplayMode { get; set; }
        int AdjectiveMode { get; set; }
        int SetMode { get; set; }
        int MaxCountBeforeRecycle { get; set; }
        int SalesOrderKeyBoardHeight { get; set; }
        int SalesOrderKeyBoardRowHeight { get; set; }
        int SalesOrderSubProductPageWidth { get; set; }
        int KeyboardFontSize { get; set; }
        /// <summary>
        /// Unit is carried by the name: hours here, minutes for the cart validation limit below.
        /// </summary>
        int ConfigTimeOutInH { get; set; }
        int CartValidationLimitInMinutes { get; set; }
        int MapStrictMode { get; set; }
        int OrderMode { get; set; }
        int SalesOrderIndex { get; set; }

        string DefaultReceiptPrinterName { get; set; }

        string PreparationProfilId { get; set; }

        string DefaultPrinterId { get; set; }

        /// <summary>
        /// Held as int rather than EReceiptPrinterSelectionMode.
        /// </summary>
        int ReceiptPrinterSelectionMode { get; set; }

        int ResetSalesOrderIndexDay { get; set; }

        string MasterMachineName { get; set; }

        bool IsDeviceLicence { get; set; }

        string DeviceLicenceLey { get; set; }
        string BrimeraCode1 { get; set; }
        string BrimeraCode2 { get; set; }

        int DeviceLicenceActivationCount { get; set; }

        /// <summary>
        /// Activation date is kept as a string, not a DateTime, so its format is left to the
        /// implementation.
        /// </summary>
        string DeviceLicenceActivationDate { get; set; }

        string DeviceLicenceBusinessEntityName { get; set; }

        string CashInCashDrawerCode { get; set; }

        /// <summary>
        /// Each command position here is a plain int; the interface sets no range and does not
        /// require the positions to be unique.
        /// </summary>
        int RemoveSalesOrderDetailCommandPosition { get; set; }

        int EditSideDishSalesOrderDetailPosition { get; set; }

        int EditAdjectivesCommandPosition { get; set; }

        int AddLevelCommandPosition { get; set; }

        int MoveToPreviousLevelCommandPosition { get; set; }

        int MoveToNextLevelCommandPosition { get; set; }

        int AddSalesOrderDetailCommandPosition { get; set; }

        int FreeSalesOrderDetailCommandPosition { get; set; }

        int ComposeCommandPosition { get; set; }

        bool UseEmbeddedPrinter { get; set; }

        string BluetoothPrinterName { get; set; }

        string CustomPaymentTypes { get; set; }

        /// <summary>
        /// A single base address string plus an index; GetWebApiBaseAddress is declared separately
        /// to produce the address used.
        /// </summary>
        string WebApiBaseAddress1 { get; set; }

        int WebApiSvrIndex { get; set; }

        bool UseWebApi { get; set; }

        string WebApiUser { get; set; }

        string WebApiPassword { get; set; }

        string WebApiPosId { get; set; }
    }
}
