/*
 * Starts payment, login, logout and transaction exchanges with external apps, and closes the app.
 * Each request is packed as intent extras. The caller's callback is stored on
 * MainActivity.Instance before the activity is started for result with a fixed request code, which
 * OnActivityResult uses to choose both the parser and the callback. Three request kinds use an
 * action string that Android resolves to a handler app, while the payment request names its
 * component explicitly. There is one callback slot per kind, so a second request of the same kind
 * replaces the first callback.
 */
using Android.Content;
using Android.Widget;
using JalvoVan.Services.Dependency;
using System;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(JalvoVan.Droid.PaymentService))]
namespace JalvoVan.Droid
{
    public class PaymentService : IPaymentService
    {

        /// <summary>
        /// In this class only StartYavinPayment calls this. It stores the callback before starting
        /// the activity so the slot is filled when the result comes back.
        /// </summary>
        private void StartActivityForResult(Intent intent, int requestCode, Action<PaymentResponse> callback)
        {
            MainActivity.Instance.PaymentCallback = callback;
            MainActivity.Instance.StartActivityForResult(intent, requestCode);
        }

        public void StartNeptingLogin(NeptingLoginRequest loginRequest, Action<NeptingLoginResponse> callback)
        {
            // This intent carries only an action, so Android picks whichever installed activity
            // filters for it. If none exists, StartActivityForResult throws, and that exception
            // goes to the caller.
            var intent = new Intent("com.nepting.android.REQUEST");

            // Request params
            intent.PutExtra("MESSAGE_NAME", "PosRequest");
            // Login fixes MESSAGE_NAME and MESSAGE_TYPE here, whereas logout and transaction take
            // both from the request object.
            intent.PutExtra("MESSAGE_TYPE", "Login");
            intent.PutExtra("MESSAGE_ID", loginRequest.MessageId);
            intent.PutExtra("WEB_SERVICE_URL", loginRequest.WebServiceUrl);
            intent.PutExtra("MERCHANT_CODE", loginRequest.MerchantCode);
            intent.PutExtra("STORE_ID", loginRequest.StoreId);
            intent.PutExtra("POS_NUMBER", loginRequest.PosNumber);
            intent.PutExtra("CASHIER_ID", loginRequest.CashierId);

            // Launch/open Nepting App
            MainActivity.Instance.NeptingLoginCallback = callback;
            // 8888 must match the login branch in MainActivity.OnActivityResult.
            MainActivity.Instance.StartActivityForResult(intent, 8888);
        }

        public void StartNeptingLogout(NeptingLogoutRequest logoutRequest, Action<NeptingLogoutResponse> callback)
        {
            try
            {
                var intent = new Intent("com.nepting.android.REQUEST");
                
                intent.PutExtra("MESSAGE_NAME", logoutRequest.MessageName);
                intent.PutExtra("MESSAGE_TYPE", logoutRequest.MessageType);
                intent.PutExtra("MESSAGE_ID", logoutRequest.MessageId);

                // Launch/open Nepting App
                MainActivity.Instance.NeptingLogoutCallback = callback;
                MainActivity.Instance.StartActivityForResult(intent, 8889);
            }
            catch (Exception ex)
            {
                // The catch reports the exception through whatever logout callback is stored, with
                // GlobalStatus "4" and the exception message, then clears it so the caller is
                // answered exactly once.
                if (MainActivity.Instance.NeptingLogoutCallback != null)
                {
                    var neptingLogoutResponse = new NeptingLogoutResponse();
                    neptingLogoutResponse.GlobalStatus = "4";
                    neptingLogoutResponse.ExtendedResultText = ex.Message;
                    MainActivity.Instance.NeptingLogoutCallback(neptingLogoutResponse);
                    MainActivity.Instance.NeptingLogoutCallback = null;
                }
            }
        }

        public void StartYavinPayment(PaymentRequest paymentRequest, Action<PaymentResponse> callback)
        {
            try
            {
                var intent = new Intent();
                // The explicit component means only that package's PaymentActivity can receive the
                // request.
                intent.SetComponent(new ComponentName("com.yavin.macewindu", "com.yavin.macewindu.PaymentActivity"));
                intent.PutExtra("vendorToken", paymentRequest.VendorToken);
                // The amount is sent as text, and the response parses its amounts back with
                // int.Parse.
                intent.PutExtra("amount", paymentRequest.Amount.ToString());
                intent.PutExtra("currency", paymentRequest.Currency);    
                intent.PutExtra("transactionType", paymentRequest.TransactionType);
                intent.PutExtra("reference", paymentRequest.Reference);
                intent.PutExtra("client", paymentRequest.Client);
                intent.PutExtra("medium", paymentRequest.Medium);
                intent.PutExtra("forcePayment", paymentRequest.ForcePayment);
                intent.PutExtra("cartId", paymentRequest.CartId);
                intent.PutExtra("showPostpay", paymentRequest.ShowPostpay);
                intent.PutExtra("showPrepay", paymentRequest.ShowPrepay);

                StartActivityForResult(intent, 2222, callback);
            }
            catch (Exception)
            {
                // On failure the caller gets Status "ko" and StatusCode 0, which differs from the
                // -1 set on the success path.
                if (MainActivity.Instance.PaymentCallback != null)
                {
                    var paymentResponse = new PaymentResponse();
                    paymentResponse.Status = "ko";
                    paymentResponse.StatusCode = 0;
                    MainActivity.Instance.PaymentCallback(paymentResponse);
                    MainActivity.Instance.PaymentCallback = null;

                }
            }
        }

        public void StartNeptingTransaction(NeptingTransactionRequest transactionRequest, Action<NeptingTransactionResponse> callback)
        {
            var intent = new Intent("com.nepting.android.REQUEST");
            intent.PutExtra("MESSAGE_NAME", transactionRequest.MessageName);
            intent.PutExtra("MESSAGE_TYPE", transactionRequest.MessageType);
            intent.PutExtra("MESSAGE_ID", transactionRequest.MessageId);
            intent.PutExtra("TOKEN", transactionRequest.Token);
            intent.PutExtra("AMOUNT", transactionRequest.Amount);
            intent.PutExtra("LUNCH_VOUCHER_ELIGIBLE_AMOUNT", transactionRequest.LunchVoucherEligibleAmount);
            // When TipsAmount is null or empty the key is left out entirely, so the receiving app
            // sees no TIPS_AMOUNT rather than an empty value.
            if (!string.IsNullOrEmpty(transactionRequest.TipsAmount))
            {
                intent.PutExtra("TIPS_AMOUNT", transactionRequest.TipsAmount);
            }
            intent.PutExtra("CURRENCY_CODE", transactionRequest.CurrencyCode);
            intent.PutExtra("CURRENCY_ALPHA", transactionRequest.CurrencyAlpha);
            intent.PutExtra("CURRENCY_FRACTION", transactionRequest.CurrencyFraction);
            intent.PutExtra("IS_FORCED_CALL", transactionRequest.IsForcedCall);
            intent.PutExtra("IS_OFFLINE_FORCED", transactionRequest.IsOfflineForced);
            intent.PutExtra("MERCHANT_TRS_ID", transactionRequest.MerchantTrsId);
            intent.PutExtra("MERCHANT_PRIVATE_DATA", transactionRequest.MerchantPrivateData);
            intent.PutExtra("POS_CAPABILITIES", transactionRequest.PosCapabilities);
            intent.PutExtra("POS_NUMBER", transactionRequest.PosNumber);

            // Launch/open Nepting App
            MainActivity.Instance.NeptingTransactionCallback = callback;
            // 8890 must match the transaction branch in MainActivity.OnActivityResult.
            MainActivity.Instance.StartActivityForResult(intent, 8890);
        }

        public void CloseApplication()
        {
            var activity = MainActivity.Instance;
            // Finish ends only MainActivity; Android decides when the process itself stops.
            activity.Finish();
        }
    }
}
