/*
 * Bridges the app to the platform IPaymentService for payment login, transactions, logout and
 * application close. The service comes from IDependencyService, which is itself resolved from
 * ViewModelLocator in the static constructor, so both must be registered before first use. Each
 * Nepting method builds a request, starts it with a callback and updates shared session state on
 * Appx.Instance from the response. Only then does it invoke the caller's callback, which therefore
 * sees the updated state. NeptingTransaction sends the token stored by NeptingLogIn, so login has
 * to have stored one first.
 */
using System;
using Brimera.Objects;
using JalvoVan.Services.Dependency;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;
using JalvoVan.Services;
using JalvoVan.Services.Settings;
using Brimera.ApplicationObjects;

namespace JalvoVan.Models
{
    public class ASPaymentServiceManager
    {
        private static IPaymentService _PaymentService;
        private static ISettingsService _SettingsService;
        private static IDependencyService _DependencyService;

        static ASPaymentServiceManager()
        {
            _DependencyService = ViewModelLocator.Resolve<IDependencyService>();
            _PaymentService = _DependencyService.Get<IPaymentService>();
            _SettingsService = ViewModelLocator.Resolve<ISettingsService>();
        }

        public static IPaymentService GetPaymentService()
        {
            return _PaymentService;
        }

        #region INepting

        internal static void NeptingLogIn(string userLogin, Action<NeptingLoginResponse> callback)
        {
            NeptingLoginRequest req = new NeptingLoginRequest();
            req.CashierId = userLogin;
            req.MerchantCode = ASPrimarySystemConfigurationStateManager.GetNeptingManager().Config.MerchantCode;
            req.WebServiceUrl = ASPrimarySystemConfigurationStateManager.GetNeptingManager().Config.WebServiceUrl;
            req.StoreId = ASPrimarySystemConfigurationStateManager.GetNeptingManager().Config.StoreId;

            _PaymentService.StartNeptingLogin(req, (response) =>
            {
                if (response != null)
                {
                    // On GlobalStatus "1", the token, currency details, offline count, login time
                    // and merchant label are copied to Appx.Instance. The label is stored before
                    // IsNeptingMerchantLabelAccepted is read and before the error text quotes it.
                    if (response.GlobalStatus == "1")
                    {
                        Appx.Instance.NeptingToken = response.Token;
                        Appx.Instance.NeptingCurrencyCode = response.CurrencyCode;
                        Appx.Instance.NeptingCurrencyFraction = response.CurrencyFraction;
                        Appx.Instance.NeptingCurrencyAlpha = response.CurrencyAlpha;
                        Appx.Instance.NeptingOfflineTrsCount = response.OfflineTrsCount;
                        Appx.Instance.IsNeptingLogged = true;
                        Appx.Instance.NeptingLoggedDate = DateTime.Now;
                        Appx.Instance.NeptingMerchantLabel = response.MerchantLabel;
                        //Verifier que label = ConfigBusinessName
                        if (!Appx.Instance.IsNeptingMerchantLabelAccepted)
                        {
                            // A rejected label turns the response into a failure with GlobalStatus
                            // "2" and explanatory text, and clears the logged flag and date. The
                            // token and currency values just stored stay in place.
                            response.GlobalStatus = "2";
                            response.ExtendedResultText = "Echec identification Nepting : Info = la raison sociale ou le nom commercial n'est pas compatible avec le merchant code (" + Appx.Instance.NeptingMerchantLabel + " vs " + Appx.Instance.ConfigBusinessName + " ou " + Appx.Instance.ConfigBusinessNameAlias1 + ")";
                            Appx.Instance.IsNeptingLogged = false;
                            Appx.Instance.NeptingLoggedDate = null;
                        }

                    }
                    else
                    {
                        // Any other status marks the session logged out. A null response changes
                        // nothing but is still passed to the callback.
                        Appx.Instance.IsNeptingLogged = false;
                        Appx.Instance.NeptingLoggedDate = null;
                    }
                }
                callback?.Invoke(response);
            });
        }

        internal static void NeptingTransaction(decimal amount, string messageType, string subMessageType, 
                                                decimal lunchVoucherEligibleAmount, decimal? tipsAmount,
                                                bool isForcedCall, bool isOfflineForced, 
                                                SalesOrder salesOrder, Action<NeptingTransactionResponse> callback)
        {
            // Amounts become integer minor units by multiplying by 100 and casting, which
            // truncates: 12.50 gives "1250" and 9.999 gives "999". Tips use this local factor,
            // while the other amounts use the literal 100.
            Int32 _multiplyAmountToMinimalValue = 100;
            NeptingTransactionRequest req = new NeptingTransactionRequest();
            req.Amount = ((int)(amount * 100)).ToString();
            req.MessageType = messageType;
            req.SubMessageType = subMessageType;
            req.LunchVoucherEligibleAmount = ((int)(lunchVoucherEligibleAmount * 100)).ToString();
            req.Token = Appx.Instance.NeptingToken;
            req.CurrencyCode = "978"; //978 = EUR
            req.CurrencyAlpha = "EUR";
            req.CurrencyFraction = "2";
            req.IsForcedCall = isForcedCall ? "1" : "0";
            req.IsOfflineForced = isOfflineForced ? "1" : "0";
            // The merchant transaction id comes from local time to the second, so two transactions
            // started in the same second share an id. The sales order id travels in
            // MerchantPrivateData, so salesOrder must not be null.
            req.MerchantTrsId = DateTime.Now.ToString("yyyyMMddHHmmss");
            req.MerchantPrivateData = salesOrder.SalesOrderId.ToString();
            if (tipsAmount != null)
            {
                req.TipsAmount = ((int)(tipsAmount * _multiplyAmountToMinimalValue)).ToString();
            }

            // The POS capability flags sent depend on whether the client ticket is printed on the
            // POS.
            if (_SettingsService.PayPrintClientTicketOnPOS)
            {
                req.PosCapabilities = "2000000"; // DISPLAY_GRAPHICAL_RECEIPT  
            }
            else
            {
                req.PosCapabilities = "0101100"; // PRINT_GRAPHICAL_RECEIPT , DISPLAY_TEXT_RECEIPT, SIGNATURE_COLLECTION 
            }
            req.PosNumber = ASPosMachineManager.GetCurrent().PosMachineIndex.ToString();
            _PaymentService.StartNeptingTransaction(req, (response) => {
                if (response != null)
                {
                    // Only a non-blank offline count replaces the stored one.
                    if (!string.IsNullOrWhiteSpace(response.OffLineTrsCount)) Appx.Instance.NeptingOfflineTrsCount = response.OffLineTrsCount;
                }
                callback?.Invoke(response);
            });
        }

        internal static void NeptingLogout(Action<NeptingLogoutResponse> callback)
        {
            NeptingLogoutRequest req = new NeptingLogoutRequest();
            _PaymentService.StartNeptingLogout(req, (response) => 
            {
                if (response != null)
                {
                    // A successful logout clears the logged flag and the token, so later
                    // transactions send a null token until NeptingLogIn runs again.
                    if (response.GlobalStatus == "1")
                    {
                        Appx.Instance.IsNeptingLogged = false;
                        Appx.Instance.NeptingToken = null;
                        if (!string.IsNullOrWhiteSpace(response.OfflineTrsCount)) Appx.Instance.NeptingOfflineTrsCount = response.OfflineTrsCount;
                    }
                }
                callback?.Invoke(response);
            });
        }

        internal static void CloseApplication()
        {
            _PaymentService.CloseApplication();
        }
        #endregion

    }
}
