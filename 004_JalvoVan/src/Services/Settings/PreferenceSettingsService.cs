/*
 * Stores the app's per-device settings as key/value pairs in Xamarin.Essentials Preferences and
 * exposes each one as a typed property of ISettingsService. Every getter and setter calls one of
 * three private overload pairs (int, bool, string), which pass straight to Preferences.Get or
 * Preferences.Set. No value is cached in the object, so each read sees the latest write made
 * through any instance. The storage key of each setting is its own property name, taken with
 * nameof, and the getter's second argument is what comes back while that key has never been
 * written. The last members build a server endpoint from the stored web API and IP settings.
 */
namespace JalvoVan.Services.Settings
{
  using Brimera.Objects;
  using Xamarin.Essentials;

  // The PreferenceSettingsService is the Service layer between the View and
  // The plaform specific implementation of the Preferences - in this case the Xamarin.Essentials.Preferences
  public class PreferenceSettingsService : ISettingsService
  {
    /// <summary>
    /// Writers share one Preferences store keyed by plain strings, and a later Set on the same key
    /// overwrites the earlier value. The overload is picked by the compile-time type of the value,
    /// so a key keeps one stored type only as long as its property keeps that type.
    /// </summary>
    private void AddOrUpdateValue(string key, int value) => Preferences.Set(key, value);

    private void AddOrUpdateValue(string key, bool value) => Preferences.Set(key, value);

    private void AddOrUpdateValue(string key, string value) => Preferences.Set(key, value);

    /// <summary>
    /// Readers return defaultValue whenever the key is absent, and that default is never written
    /// back. A setting that was never saved therefore follows whatever default its property passes,
    /// and changing that default in code changes the effective value on every device that never
    /// stored one.
    /// </summary>
    private int GetValueOrDefault(string key, int defaultValue) => Preferences.Get(key, defaultValue);

    private bool GetValueOrDefault(string key, bool defaultValue) => Preferences.Get(key, defaultValue);

    /// <summary>
    /// Properties that pass a literal null as their default resolve to this overload, because among
    /// the three overloads null converts only to string. Such settings read as null until something
    /// is stored.
    /// </summary>
    private string GetValueOrDefault(string key, string defaultValue) => Preferences.Get(key, defaultValue);

    /// <summary>
    /// Every property below has the same shape. The key is nameof of the property, which gives only
    /// the bare name: nameof(this.X) and nameof(X) both yield "X". Getter and setter match because
    /// both use the same nameof. Renaming a property changes its key, so values saved under the old
    /// name are no longer found.
    /// </summary>
    public bool ShowThisMachineClosedSalesOrdersFirst
    {
      get => GetValueOrDefault(nameof(this.ShowThisMachineClosedSalesOrdersFirst), false);
      set => AddOrUpdateValue(nameof(this.ShowThisMachineClosedSalesOrdersFirst), value);
    }

    /// <summary>
    /// Like most flags in this class, this one reads false until a caller stores true.
    /// </summary>
    public bool ShowMyClosedSalesOrdersFirst
    {
      get => GetValueOrDefault(nameof(this.ShowMyClosedSalesOrdersFirst), false);
      set => AddOrUpdateValue(nameof(this.ShowMyClosedSalesOrdersFirst), value);
    }

    /// <summary>
    /// Defaults to false. The printer choice itself is kept in separate string settings further
    /// down.
    /// </summary>
    public bool UseEmbeddedPrinter
    {
      get => GetValueOrDefault(nameof(this.UseEmbeddedPrinter), false);
      set => AddOrUpdateValue(nameof(this.UseEmbeddedPrinter), value);
    }

    public bool IsTipVisible
    {
      get => GetValueOrDefault(nameof(this.IsTipVisible), false);
      set => AddOrUpdateValue(nameof(this.IsTipVisible), value);
    }

    public bool PayPrintReceiptOnTerminal
    {
      get => GetValueOrDefault(nameof(this.PayPrintReceiptOnTerminal), false);
      set => AddOrUpdateValue(nameof(this.PayPrintReceiptOnTerminal), value);
    }

    /// <summary>
    /// Defaults to true, unlike the neighbouring print flags, which default to false.
    /// </summary>
    public bool PayPrintClientTicketOnTerminal
    {
      get => GetValueOrDefault(nameof(this.PayPrintClientTicketOnTerminal), true);
      set => AddOrUpdateValue(nameof(this.PayPrintClientTicketOnTerminal), value);
    }

    public bool PayPrintClientTicketOnPOS
    {
      get => GetValueOrDefault(nameof(this.PayPrintClientTicketOnPOS), false);
      set => AddOrUpdateValue(nameof(this.PayPrintClientTicketOnPOS), value);
    }

    public bool PayPrintMerchantTicketOnPOS
    {
      get => GetValueOrDefault(nameof(this.PayPrintMerchantTicketOnPOS), false);
      set => AddOrUpdateValue(nameof(this.PayPrintMerchantTicketOnPOS), value);
    }

    public bool PayPrintMerchantTicketOnTerminal
    {
      get => GetValueOrDefault(nameof(this.PayPrintMerchantTicketOnTerminal), false);
      set => AddOrUpdateValue(nameof(this.PayPrintMerchantTicketOnTerminal), value);
    }

    /// <summary>
    /// Falls back to the currency code "EUR" when nothing is stored. The stored text is returned as
    /// written, with no check that it is a valid code.
    /// </summary>
    public string PayCurrency
    {
      get => GetValueOrDefault(nameof(this.PayCurrency), "EUR");
      set => AddOrUpdateValue(nameof(this.PayCurrency), value);
    }

    /// <summary>
    /// PayShowPrepay, PayShowPostpay and PayUsePaymentService all default to true.
    /// </summary>
    public bool PayShowPrepay
    {
      get => GetValueOrDefault(nameof(this.PayShowPrepay), true);
      set => AddOrUpdateValue(nameof(this.PayShowPrepay), value);
    }

    public bool PayShowPostpay
    {
      get => GetValueOrDefault(nameof(this.PayShowPostpay), true);
      set => AddOrUpdateValue(nameof(this.PayShowPostpay), value);
    }

    public bool PayShowOnlyLastPostpay
    {
      get => GetValueOrDefault(nameof(this.PayShowOnlyLastPostpay), false);
      set => AddOrUpdateValue(nameof(this.PayShowOnlyLastPostpay), value);
    }

    public bool PayForcePayment
    {
      get => GetValueOrDefault(nameof(this.PayForcePayment), false);
      set => AddOrUpdateValue(nameof(this.PayForcePayment), value);
    }

    public bool PayUsePaymentService
    {
      get => GetValueOrDefault(nameof(this.PayUsePaymentService), true);
      set => AddOrUpdateValue(nameof(this.PayUsePaymentService), value);
    }

    public bool IsCarrePAY
    {
      get => GetValueOrDefault(nameof(this.IsCarrePAY), false);
      set => AddOrUpdateValue(nameof(this.IsCarrePAY), value);
    }

    /// <summary>
    /// Holds a plain int with default 0. This class checks no range, so any number a caller writes
    /// comes back unchanged.
    /// </summary>
    public int SelectedPaymentService
    {
      get => GetValueOrDefault(nameof(this.SelectedPaymentService), 0);
      set => AddOrUpdateValue(nameof(this.SelectedPaymentService), value);
    }

    /// <summary>
    /// Both split-visibility flags default to true.
    /// </summary>
    public bool IsSalesOrderSplitVisible
    {
      get => GetValueOrDefault(nameof(this.IsSalesOrderSplitVisible), true);
      set => AddOrUpdateValue(nameof(this.IsSalesOrderSplitVisible), value);
    }

    public bool IsSalesOrderPaymentSplitVisible
    {
      get => GetValueOrDefault(nameof(this.IsSalesOrderPaymentSplitVisible), true);
      set => AddOrUpdateValue(nameof(this.IsSalesOrderPaymentSplitVisible), value);
    }

    public bool NeptingPromptTips
    {
      get => GetValueOrDefault(nameof(this.NeptingPromptTips), false);
      set => AddOrUpdateValue(nameof(this.NeptingPromptTips), value);
    }

    public bool IsSaniPasseEnabled
    {
      get => GetValueOrDefault(nameof(this.IsSaniPasseEnabled), false);
      set => AddOrUpdateValue(nameof(this.IsSaniPasseEnabled), value);
    }

    public bool IsClosedSalesEnabled
    {
      get => GetValueOrDefault(nameof(this.IsClosedSalesEnabled), false);
      set => AddOrUpdateValue(nameof(this.IsClosedSalesEnabled), value);
    }

    public bool IsBackOfficeEnabled
    {
      get => GetValueOrDefault(nameof(this.IsBackOfficeEnabled), false);
      set => AddOrUpdateValue(nameof(this.IsBackOfficeEnabled), value);
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    public bool UseDirectSyncMode
    {
      get => GetValueOrDefault(nameof(this.UseDirectSyncMode), true);
      set => AddOrUpdateValue(nameof(this.UseDirectSyncMode), value);
    }

    /// <summary>
    /// The "" default is the same value as the string.Empty used by the string settings below.
    /// </summary>
    public string LastSelectedUserLogin
    {
      get => GetValueOrDefault(nameof(this.LastSelectedUserLogin), "");
      set => AddOrUpdateValue(nameof(this.LastSelectedUserLogin), value);
    }

    public string PosMachineId
    {
      get => GetValueOrDefault(nameof(this.PosMachineId), string.Empty);
      set => AddOrUpdateValue(nameof(this.PosMachineId), value);
    }

    public bool UseMocks
    {
      get => GetValueOrDefault(nameof(this.UseMocks), false);
      set => AddOrUpdateValue(nameof(this.UseMocks), value);
    }

    /// <summary>
    /// Mode settings are plain ints that this class stores without interpreting them. OrderMode
    /// defaults to 1, while MapStrictMode, AdjectiveMode and SetMode default to 0.
    /// </summary>
    public int OrderMode
    {
      get => GetValueOrDefault(nameof(this.OrderMode), 1);
      set => AddOrUpdateValue(nameof(this.OrderMode), value);
    }

    public int MapStrictMode
    {
      get => GetValueOrDefault(nameof(this.MapStrictMode), 0);
      set => AddOrUpdateValue(nameof(this.MapStrictMode), value);
    }

    public int AdjectiveMode
    {
      get => GetValueOrDefault(nameof(this.AdjectiveMode), 0);
      set => AddOrUpdateValue(nameof(AdjectiveMode), value);
    }

    public int SetMode
    {
      get => GetValueOrDefault(nameof(this.SetMode), 0);
      set => AddOrUpdateValue(nameof(this.SetMode), value);
    }

    /// <summary>
    /// Layout sizes default to 360 for keyboard height, 52 for row height, 94 for sub-product page
    /// width and 14 for font size. No lower or upper bound is applied, so a zero or negative value
    /// written by a caller is returned as is.
    /// </summary>
    public int SalesOrderKeyBoardHeight
    {
      get => GetValueOrDefault(nameof(this.SalesOrderKeyBoardHeight), 360);
      set => AddOrUpdateValue(nameof(this.SalesOrderKeyBoardHeight), value);
    }

    public int SalesOrderKeyBoardRowHeight
    {
      get => GetValueOrDefault(nameof(this.SalesOrderKeyBoardRowHeight), 52);
      set => AddOrUpdateValue(nameof(this.SalesOrderKeyBoardRowHeight), value);
    }

    public int SalesOrderSubProductPageWidth
    {
      get => GetValueOrDefault(nameof(this.SalesOrderSubProductPageWidth), 94);
      set => AddOrUpdateValue(nameof(this.SalesOrderSubProductPageWidth), value);
    }

    public int KeyboardFontSize
    {
      get => GetValueOrDefault(nameof(this.KeyboardFontSize), 14);
      set => AddOrUpdateValue(nameof(this.KeyboardFontSize), value);
    }

    /// <summary>
    /// An index with default 0. This class does not check it against any list length.
    /// </summary>
    public int DefaultSalesLocationIndex
    {
      get => GetValueOrDefault(nameof(this.DefaultSalesLocationIndex), 0);
      set => AddOrUpdateValue(nameof(this.DefaultSalesLocationIndex), value);
    }

    public bool IsUserConnectionByCode
    {
      get => GetValueOrDefault(nameof(this.IsUserConnectionByCode), false);
      set => AddOrUpdateValue(nameof(this.IsUserConnectionByCode), value);
    }

    public bool IsConfigProtected
    {
      get => GetValueOrDefault(nameof(this.IsConfigProtected), false);
      set => AddOrUpdateValue(nameof(this.IsConfigProtected), value);
    }

    /// <summary>
    /// The activation count defaults to 0. The date is kept as a string rather than a DateTime, so
    /// any parsing or formatting happens outside this class.
    /// </summary>
    public int DeviceLicenceActivationCount
    {
      get => GetValueOrDefault(nameof(this.DeviceLicenceActivationCount), 0);
      set => AddOrUpdateValue(nameof(this.DeviceLicenceActivationCount), value);
    }

    public string DeviceLicenceActivationDate
    {
      get => GetValueOrDefault(nameof(this.DeviceLicenceActivationDate), string.Empty);
      set => AddOrUpdateValue(nameof(this.DeviceLicenceActivationDate), value);
    }

    public string DeviceLicenceBusinessEntityName
    {
      get => GetValueOrDefault(nameof(this.DeviceLicenceBusinessEntityName), string.Empty);
      set => AddOrUpdateValue(nameof(this.DeviceLicenceBusinessEntityName), value);
    }

    /// <summary>
    /// Reads false until a licence flag has been stored.
    /// </summary>
    public bool IsDeviceLicence
    {
      get => GetValueOrDefault(nameof(IsDeviceLicence), false);
      set => AddOrUpdateValue(nameof(IsDeviceLicence), value);
    }

    public string DeviceLicenceLey
    {
      get => GetValueOrDefault(nameof(DeviceLicenceLey), string.Empty);
      set => AddOrUpdateValue(nameof(DeviceLicenceLey), value);
    }

    public bool ShowNumPad
    {
      get => GetValueOrDefault(nameof(ShowNumPad), false);
      set => AddOrUpdateValue(nameof(ShowNumPad), value);
    }

    /// <summary>
    /// Defaults to true, unlike the two closed-order sort flags near the top, which default to
    /// false.
    /// </summary>
    public bool ShowMySalesOrdersFirst
    {
      get => GetValueOrDefault(nameof(ShowMySalesOrdersFirst), true);
      set => AddOrUpdateValue(nameof(ShowMySalesOrdersFirst), value);
    }

    public bool IsLimEnabled
    {
      get => GetValueOrDefault(nameof(IsLimEnabled), false);
      set => AddOrUpdateValue(nameof(IsLimEnabled), value);
    }

    public bool IsDirEnabled
    {
      get => GetValueOrDefault(nameof(IsDirEnabled), false);
      set => AddOrUpdateValue(nameof(IsDirEnabled), value);
    }

    public bool IsSwitchProductPageVisible
    {
      get => GetValueOrDefault(nameof(IsSwitchProductPageVisible), false);
      set => AddOrUpdateValue(nameof(IsSwitchProductPageVisible), value);
    }

    /// <summary>
    /// IsAddNewSalesOrderVisible, IsLimPaymentEnabled, IsCashInEnabled and IsPrintNoteEnabled all
    /// default to true.
    /// </summary>
    public bool IsAddNewSalesOrderVisible
    {
      get => GetValueOrDefault(nameof(IsAddNewSalesOrderVisible), true);
      set => AddOrUpdateValue(nameof(IsAddNewSalesOrderVisible), value);
    }

    public bool IsLimPaymentEnabled
    {
      get => GetValueOrDefault(nameof(IsLimPaymentEnabled), true);
      set => AddOrUpdateValue(nameof(IsLimPaymentEnabled), value);
    }

    public bool IsCashInEnabled
    {
      get => GetValueOrDefault(nameof(IsCashInEnabled), true);
      set => AddOrUpdateValue(nameof(IsCashInEnabled), value);
    }

    public bool IsPrintNoteEnabled
    {
      get => GetValueOrDefault(nameof(IsPrintNoteEnabled), true);
      set => AddOrUpdateValue(nameof(IsPrintNoteEnabled), value);
    }

    public bool IsPrintProofVisible
    {
      get => GetValueOrDefault(nameof(IsPrintProofVisible), false);
      set => AddOrUpdateValue(nameof(IsPrintProofVisible), value);
    }

    public bool IsCartManagementEnabled
    {
      get => GetValueOrDefault(nameof(IsCartManagementEnabled), false);
      set => AddOrUpdateValue(nameof(IsCartManagementEnabled), value);
    }

    /// <summary>
    /// A null default means callers see null, not an empty string, until a group has been stored.
    /// </summary>
    public string DefaultGroup
    {
      get => GetValueOrDefault(nameof(DefaultGroup), null);
      set => AddOrUpdateValue(nameof(DefaultGroup), value);
    }
    
    /// <summary>
    /// The literal "InnerPrinter" is the same text that EPrintLocation.InnerPrinter.ToString()
    /// produces for DefaultReceiptPrinterName, because an enum's ToString returns the member name.
    /// </summary>
    public string BluetoothPrinterName
    {
      get => GetValueOrDefault(nameof(this.BluetoothPrinterName), "InnerPrinter");
      set => AddOrUpdateValue(nameof(this.BluetoothPrinterName), value);
    }

    /// <summary>
    /// IsClaimEnabled, IsOrderEnabled and IsHeaderStateViewVisible all default to true.
    /// </summary>
    public bool IsClaimEnabled
    {
      get => GetValueOrDefault(nameof(IsClaimEnabled), true);
      set => AddOrUpdateValue(nameof(this.IsClaimEnabled), value);
    }

    public bool IsOrderEnabled
    {
      get => GetValueOrDefault(nameof(IsOrderEnabled), true);
      set => AddOrUpdateValue(nameof(this.IsOrderEnabled), value);
    }

    public bool IsHeaderStateViewVisible
    {
      get => GetValueOrDefault(nameof(IsHeaderStateViewVisible), true);
      set => AddOrUpdateValue(nameof(IsHeaderStateViewVisible), value);
    }

    /// <summary>
    /// ConfigTimeOutInH defaults to 24 and CartValidationLimitInMinutes to 30. The units come only
    /// from the names; the stored values are plain ints.
    /// </summary>
    public int ConfigTimeOutInH
    {
      get => GetValueOrDefault(nameof(ConfigTimeOutInH), 24);
      set => AddOrUpdateValue(nameof(ConfigTimeOutInH), value);
    }

    public int CartValidationLimitInMinutes
    {
      get => GetValueOrDefault(nameof(CartValidationLimitInMinutes), 30);
      set => AddOrUpdateValue(nameof(CartValidationLimitInMinutes), value);
    }

    /// <summary>
    /// Defaults to 12.
    /// </summary>
    public int MaxCountBeforeRecycle
    {
      get => GetValueOrDefault(nameof(this.MaxCountBeforeRecycle), 12);
      set => AddOrUpdateValue(nameof(this.MaxCountBeforeRecycle), value);
    }

    /// <summary>
    /// Defaults to null. CarrePOSEndpoint passes this value to GetCarrePOSEndPoint on every read.
    /// </summary>
    public string CarrePOSIp
    {
      get => GetValueOrDefault(nameof(CarrePOSIp), null);
      set => AddOrUpdateValue(nameof(this.CarrePOSIp), value);
    }
    
    public string DefaultSalesTypeName
    {
      get => GetValueOrDefault(nameof(this.DefaultSalesTypeName), string.Empty);
      set => AddOrUpdateValue(nameof(this.DefaultSalesTypeName), value);
    }
    
    public string DefaultReceiptPrinterName
    {
      // The default is the enum member's name, computed on each read rather than written as a
      // literal.
      get => GetValueOrDefault(nameof(this.DefaultReceiptPrinterName), EPrintLocation.InnerPrinter.ToString());
      set => AddOrUpdateValue(nameof(this.DefaultReceiptPrinterName), value);
    }

    public string MasterMachineName
    {
      get => GetValueOrDefault(nameof(this.MasterMachineName), string.Empty);
      set => AddOrUpdateValue(nameof(this.MasterMachineName), value);
    }

    /// <summary>
    /// Defaults to 0 and is stored without a range check.
    /// </summary>
    public int KeyBoardDisplayMode
    {
      get => GetValueOrDefault(nameof(this.KeyBoardDisplayMode), 0);
      set => AddOrUpdateValue(nameof(this.KeyBoardDisplayMode), value);
    }

    /// <summary>
    /// SalesOrderIndex defaults to 1 and ResetSalesOrderIndexDay to 0. Each access is a separate
    /// Preferences call, so a caller that changes the index does a get followed by a set.
    /// </summary>
    public int SalesOrderIndex
    {
      get => GetValueOrDefault(nameof(this.SalesOrderIndex),1);
      set => AddOrUpdateValue(nameof(this.SalesOrderIndex), value);
    }
    
    public int ResetSalesOrderIndexDay
    {
      get => GetValueOrDefault(nameof(this.ResetSalesOrderIndexDay),0);
      set => AddOrUpdateValue(nameof(this.ResetSalesOrderIndexDay), value);
    }

    /// <summary>
    /// PreparationProfilId and DefaultPrinterId read as null until stored.
    /// </summary>
    public string PreparationProfilId
    {
      get => GetValueOrDefault(nameof(this.PreparationProfilId), null);
      set => AddOrUpdateValue(nameof(this.PreparationProfilId), value);
    }
    
    public string DefaultPrinterId
    {
      get => GetValueOrDefault(nameof(this.DefaultPrinterId), null);
      set => AddOrUpdateValue(nameof(this.DefaultPrinterId), value);
    }

    /// <summary>
    /// BrimeraCode1 and BrimeraCode2 both read as null until a value is stored.
    /// </summary>
    public string BrimeraCode1
    {
      get => GetValueOrDefault(nameof(this.BrimeraCode1), null);
      set => AddOrUpdateValue(nameof(this.BrimeraCode1), value);
    }

    public string BrimeraCode2
    {
      get => GetValueOrDefault(nameof(this.BrimeraCode2), null);
      set => AddOrUpdateValue(nameof(this.BrimeraCode2), value);
    }

    /// <summary>
    /// Defaults to 0 and is stored without a range check.
    /// </summary>
    public int ReceiptPrinterSelectionMode
    {
      get => GetValueOrDefault(nameof(this.ReceiptPrinterSelectionMode), 0);
      set => AddOrUpdateValue(nameof(this.ReceiptPrinterSelectionMode), value);
    }

    /// <summary>
    /// Command position defaults run 0, 1, 2, 3, 5, 6, 7, 8 and 9 from here through
    /// ComposeCommandPosition. Each position is its own key, so this class does not stop two
    /// commands from being given the same number.
    /// </summary>
    public int RemoveSalesOrderDetailCommandPosition
    {
      get => GetValueOrDefault(nameof(this.RemoveSalesOrderDetailCommandPosition), 0);
      set => AddOrUpdateValue(nameof(this.RemoveSalesOrderDetailCommandPosition), value);
    }
    public int EditSideDishSalesOrderDetailPosition
    {
      get => GetValueOrDefault(nameof(this.EditSideDishSalesOrderDetailPosition), 1);
      set => AddOrUpdateValue(nameof(this.EditSideDishSalesOrderDetailPosition), value);
    }
    public int EditAdjectivesCommandPosition
    {
      get => GetValueOrDefault(nameof(this.EditAdjectivesCommandPosition), 2);
      set => AddOrUpdateValue(nameof(this.EditAdjectivesCommandPosition), value);
    }

    public int AddLevelCommandPosition
    {
      get => GetValueOrDefault(nameof(this.AddLevelCommandPosition), 3);
      set => AddOrUpdateValue(nameof(this.AddLevelCommandPosition), value);
    }

    public int MoveToPreviousLevelCommandPosition
    {
      get => GetValueOrDefault(nameof(this.MoveToPreviousLevelCommandPosition), 5);
      set => AddOrUpdateValue(nameof(this.MoveToPreviousLevelCommandPosition), value);
    }

    public int MoveToNextLevelCommandPosition
    {
      get => GetValueOrDefault(nameof(this.MoveToNextLevelCommandPosition), 6);
      set => AddOrUpdateValue(nameof(this.MoveToNextLevelCommandPosition), value);
    }

    public int AddSalesOrderDetailCommandPosition
    {
      get => GetValueOrDefault(nameof(this.AddSalesOrderDetailCommandPosition), 7);
      set => AddOrUpdateValue(nameof(this.AddSalesOrderDetailCommandPosition), value);
    }
    
    public int FreeSalesOrderDetailCommandPosition
    {
      get => GetValueOrDefault(nameof(this.FreeSalesOrderDetailCommandPosition), 8);
      set => AddOrUpdateValue(nameof(this.FreeSalesOrderDetailCommandPosition), value);
    }

    public int ComposeCommandPosition
    {
      get => GetValueOrDefault(nameof(this.ComposeCommandPosition), 9);
      set => AddOrUpdateValue(nameof(ComposeCommandPosition), value);
    }

    /// <summary>
    /// Both this code and CustomPaymentTypes default to an empty string. CustomPaymentTypes is kept
    /// as one string, and any structure inside it is parsed elsewhere.
    /// </summary>
    public string CashInCashDrawerCode
    {
      get => GetValueOrDefault(nameof(this.CashInCashDrawerCode), string.Empty);
      set => AddOrUpdateValue(nameof(this.CashInCashDrawerCode), value);
    }

    public string CustomPaymentTypes
    {
      get => GetValueOrDefault(nameof(this.CustomPaymentTypes), string.Empty);
      set => AddOrUpdateValue(nameof(this.CustomPaymentTypes), value);
    }

    /// <summary>
    /// Falls back to a built-in https base address with an explicit port when nothing is stored.
    /// GetWebApiBaseAddress returns this value.
    /// </summary>
    public string WebApiBaseAddress1
    {
      get => GetValueOrDefault(nameof(this.WebApiBaseAddress1), "https://api.poscloud.example:28443");
      set => AddOrUpdateValue(nameof(this.WebApiBaseAddress1), value);
    }

    /// <summary>
    /// Defaults to 1.
    /// </summary>
    public int WebApiSvrIndex
    {
      get => GetValueOrDefault(nameof(WebApiSvrIndex), 1);
      set => AddOrUpdateValue(nameof(this.WebApiSvrIndex), value);
    }

    /// <summary>
    /// Decides which branch GetCarrePOSEndPoint takes. When true, the stored IP is ignored.
    /// </summary>
    public bool UseWebApi
    {
      get => GetValueOrDefault(nameof(this.UseWebApi), false);
      set => AddOrUpdateValue(nameof(this.UseWebApi), value);
    }

    /// <summary>
    /// WebApiUser, WebApiPassword and WebApiPosId all default to an empty string.
    /// </summary>
    public string WebApiUser
    {
      get => GetValueOrDefault(nameof(this.WebApiUser), string.Empty);
      set => AddOrUpdateValue(nameof(this.WebApiUser), value);
    }

    public string WebApiPassword
    {
      get => GetValueOrDefault(nameof(this.WebApiPassword), string.Empty);
      set => AddOrUpdateValue(nameof(this.WebApiPassword), value);
    }

    /// <summary>
    /// Appended as the last path segment of the web API endpoint. When it is empty, the URL ends in
    /// "/mobile/".
    /// </summary>
    public string WebApiPosId
    {
      get => GetValueOrDefault(nameof(this.WebApiPosId), string.Empty);
      set => AddOrUpdateValue(nameof(this.WebApiPosId), value);
    }

    /// <summary>
    /// Defaults to false.
    /// </summary>
    public bool ShowDrawingMapFirst
    {
      get => GetValueOrDefault(nameof(this.ShowDrawingMapFirst), false);
      set => AddOrUpdateValue(nameof(this.ShowDrawingMapFirst), value);
    }

    /// <summary>
    /// Re-reads WebApiBaseAddress1 from Preferences on each call, so it returns either the stored
    /// address or the built-in default.
    /// </summary>
    public string GetWebApiBaseAddress()
    {
      return this.WebApiBaseAddress1;
    }

    /// <summary>
    /// Recomputed on every read from the current CarrePOSIp and web API settings, so a changed
    /// setting takes effect on the next access.
    /// </summary>
    public string CarrePOSEndpoint => GetCarrePOSEndPoint(this.CarrePOSIp);

    /// <summary>
    /// Builds the endpoint in priority order. Web API mode wins and ignores ip entirely; otherwise
    /// ip is taken as a host, with or without a port. Example: UseWebApi true and WebApiPosId "P1"
    /// give the base address followed by "/api/v1/mobile/P1".
    /// </summary>
    public string GetCarrePOSEndPoint(string ip)
    {
      if (this.UseWebApi)
        return this.GetWebApiBaseAddress() + "/api/v1/mobile/" + this.WebApiPosId;
      if (ip != null && ip.Contains(":"))
        return "http://" + ip + "/MobApi";
      return "http://" + ip + ":3081/MobApi";
    }


  }
}
