/*
 * Hosts the Xamarin.Forms app and bridges it to Android. OnCreate initializes the libraries, loads
 * App, hands any launch notification to the notification service, subscribes to orientation
 * messages from the drawing dialog view, and publishes itself as Instance. PaymentService stores a
 * callback in one of the four public Action fields and starts an external activity with a request
 * code. OnActivityResult matches that code, copies the returned extras into a response object,
 * invokes the matching callback once and clears it. Notification taps on a running activity arrive
 * through OnNewIntent and reach both the notification service and the main sales view.
 */
using System;
using System.Runtime.ExceptionServices;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Plugin.Permissions;
using Acr.UserDialogs;

using WindowManagerFlags = Android.Views.WindowManagerFlags;
using Xamarin.Forms;
using JalvoVan.Services.Dependency;
using JalvoVan.Services;

namespace JalvoVan.Droid
{
    [Activity(Label = "Carré PAD",
              Icon = "@mipmap/Logo",
              Theme = "@style/Theme.Splash",
              MainLauncher = true,
              LaunchMode = LaunchMode.SingleTop,
              ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
              ScreenOrientation = ScreenOrientation.SensorPortrait)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// PaymentService and PrinterService use this static reference to start activities and
        /// fetch system services. It is set at the end of OnCreate, so it is null until the first
        /// activity has been created.
        /// </summary>
        public static MainActivity Instance;
        /// <summary>
        /// Each callback slot holds one pending request. A new request of the same kind overwrites
        /// it, and OnActivityResult clears it after one call, so a result arriving with an empty
        /// slot is dropped.
        /// </summary>
        public Action<PaymentResponse> PaymentCallback;
        public Action<NeptingLoginResponse> NeptingLoginCallback;
        public Action<NeptingLogoutResponse> NeptingLogoutCallback;
        public Action<NeptingTransactionResponse> NeptingTransactionCallback;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            // Switches from the splash theme named in the Activity attribute to the main theme
            // before base.OnCreate builds the window.
            SetTheme(Resource.Style.MainTheme);
            // The tab and toolbar layouts are set before base.OnCreate, which reads them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            base.OnCreate(savedInstanceState);
            // Essentials, Forms and UserDialogs are initialized before LoadApplication builds App,
            // so its pages can use them from the start.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            UserDialogs.Init(this);
            LoadApplication(new App());


            // Handles the intent that started the activity, for example a notification tap that
            // cold-starts the app. Later taps on a running activity come through OnNewIntent
            // because of SingleTop.
            CreateNotificationFromIntent(Intent);

            // Both handlers have empty bodies, so subscribing changes nothing observable here.
            AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;

            // forceLandScape locks the screen to landscape on either side by sensor,
            // allowLandScapePortrait lets the sensor pick any orientation, and preventLandScape
            // restores the sensor portrait set in the attribute. ConfigChanges covers ScreenSize
            // and Orientation, so rotating does not recreate the activity, and these subscriptions
            // and Instance stay in place.
            MessagingCenter.Subscribe<Views.SalesOrderMapDrawingDialogView>(this, "forceLandScape", (sender) =>
            {
                this.RequestedOrientation = ScreenOrientation.SensorLandscape;
            });

            MessagingCenter.Subscribe<Views.SalesOrderMapDrawingDialogView>(this, "allowLandScapePortrait", (sender) =>
            {
                this.RequestedOrientation = ScreenOrientation.FullSensor;
            });

            MessagingCenter.Subscribe<Views.SalesOrderMapDrawingDialogView>(this, "preventLandScape", (sender) =>
            {
                this.RequestedOrientation = ScreenOrientation.SensorPortrait;
            });

            // Assigned last, so Instance is only visible once the app is loaded.
            Instance = this;
        }

        private bool IsPlayServiceAvailable()
        {
            return false;
        }

        void CreateNotificationChannel()
        {
        }

        protected override void OnNewIntent(Intent intent)
        {
            // First raises NotificationReceived through the notification service. When the main
            // page is a NavigationPage whose root is SalesOrderMainView, the message text is also
            // added there; otherwise the null-conditional chain stops silently.
            CreateNotificationFromIntent(intent);

            if (intent.Extras != null)
            {
                // The literal "message" equals AndroidNotificationManager.MessageKey, so this
                // reads the same extra that Show put in.
                string text = intent.GetStringExtra("message");
                ((Xamarin.Forms.Application.Current.MainPage as Xamarin.Forms.NavigationPage)?.RootPage as Views.SalesOrderMainView)?.AddMessage(text);
            }

            base.OnNewIntent(intent);
        }

        void CreateNotificationFromIntent(Intent intent)
        {
            if (intent?.Extras != null)
            {
                string title = intent.GetStringExtra(AndroidNotificationManager.TitleKey);
                string message = intent.GetStringExtra(AndroidNotificationManager.MessageKey);
                // DependencyService resolves the AndroidNotificationManager registered by its
                // assembly attribute, so this goes through the same type whose Show built the
                // intent.
                DependencyService.Get<INotificationManager>().ReceiveNotification(title, message);
            }
        }

        public void EnableImmersiveMode()
        {
            // ORs the new flags into the current ones, so any flags already set are kept.
            // ImmersiveSticky lets a swipe show the bars briefly before they hide again.
            var uiOptions = (int)Window.DecorView.SystemUiVisibility;

            uiOptions |= (int)SystemUiFlags.HideNavigation;
            uiOptions |= (int)SystemUiFlags.ImmersiveSticky;

            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
        }

        private void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {
        }

        protected void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {

        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Forwards results to Plugin.Permissions so its pending permission requests can
            // complete, then lets the base class handle them as well.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // These request codes must match the ones PaymentService passes: 2222 for payment,
            // 8888 for login, 8889 for logout and 8890 for transaction. Any other code is ignored
            // here.
            if (requestCode == 2222)
            {
                if (PaymentCallback != null)
                {
                    var paymentResponse = new PaymentResponse();
                    // On success StatusCode takes the numeric value of Result.Ok, which is -1. On
                    // any other result it keeps whatever PaymentResponse sets by default.
                    if (resultCode == Result.Ok)
                    {
                        paymentResponse.StatusCode = (int)resultCode;
                    }
                    if (data?.Extras != null)
                    {
                        Bundle bundle = data.Extras;
                        // Extras may be null even when data is present, so the check above covers both.
                        foreach (String key in bundle.KeySet())
                        {
                            Java.Lang.Object value = bundle.Get(key);
                            if (key == "amount")
                                paymentResponse.Amount = int.Parse(value.ToString());
                            else if (key == "totalAmount")
                                paymentResponse.TotalAmount = int.Parse(value.ToString());
                            else if (key == "giftAmount")
                                paymentResponse.GiftAmount = int.Parse(value.ToString());
                            else if (key == "reference")
                                paymentResponse.Reference = value?.ToString();
                            else if (key == "cardToken")
                                paymentResponse.CardToken = value?.ToString();
                            else if (key == "clientTicket")
                                paymentResponse.ClientTicket = value?.ToString();
                            else if (key == "transactionId")
                                paymentResponse.TransactionId = value?.ToString();
                            else if (key == "signatureRequired")
                                paymentResponse.SignatureRequired = value?.ToString();
                            else if (key == "status")
                                paymentResponse.Status = value?.ToString();
                            else if (key == "cartId")
                                paymentResponse.CartId = value?.ToString();
                        }
                    }
                    // The callback runs even when data is null, for example when the payment
                    // screen is closed without an answer, and then receives a response with only
                    // the defaults.
                    PaymentCallback(paymentResponse);
                    // Cleared after one call so that a later result without a fresh request is not
                    // delivered to an old caller.
                    PaymentCallback = null;
                }
            }

            else if (requestCode == 8888)
            {
                // Same pattern as the payment branch, except every value is copied as a string and
                // nothing is parsed, so any extra value is accepted.
                if (NeptingLoginCallback != null)
                {
                    var neptingLoginResponse = new NeptingLoginResponse();
                    if (data?.Extras != null)
                    {
                        Bundle bundle = data.Extras;

                        foreach (String key in bundle.KeySet())
                        {

                            Java.Lang.Object value = bundle.Get(key);
                            if (key == "GLOBAL_STATUS")
                                neptingLoginResponse.GlobalStatus = value?.ToString();
                            else if (key == "CURRENCY_ALPHA")
                                neptingLoginResponse.CurrencyAlpha = value?.ToString();
                            else if (key == "CURRENCY_CODE")
                                neptingLoginResponse.CurrencyCode = value?.ToString();
                            else if (key == "CURRENCY_FRACTION")
                                neptingLoginResponse.CurrencyFraction = value?.ToString();
                            else if (key == "EXTENDED_RESULT_TEXT")
                                neptingLoginResponse.ExtendedResultText = value?.ToString();
                            else if (key == "MERCHANT_LABEL")
                                neptingLoginResponse.MerchantLabel = value?.ToString();
                            else if (key == "MESSAGE_ID")
                                neptingLoginResponse.MessageId = value?.ToString();
                            else if (key == "MESSAGE_NAME")
                                neptingLoginResponse.MessageName = value?.ToString();
                            else if (key == "MESSAGE_TYPE")
                                neptingLoginResponse.MessageType = value?.ToString();
                            else if (key == "OFFLINE_TRS_COUNT")
                                neptingLoginResponse.OfflineTrsCount = value?.ToString();
                            else if (key == "TOKEN")
                                neptingLoginResponse.Token = value?.ToString();

                        }
                    }
                    // The caller is always answered. If there were no extras, every field is left
                    // unset.
                    NeptingLoginCallback(neptingLoginResponse);
                    NeptingLoginCallback = null;
                }
            }

            else if (requestCode == 8889)
            {
                if (NeptingLogoutCallback != null)
                {
                    // The logout reply reads a subset of the login keys, so a TOKEN or currency
                    // key returned here is ignored.
                    var neptingLogoutResponse = new NeptingLogoutResponse();
                    if (data?.Extras != null)
                    {
                        Bundle bundle = data.Extras;

                        foreach (String key in bundle.KeySet())
                        {

                            Java.Lang.Object value = bundle.Get(key);
                            if (key == "GLOBAL_STATUS")
                                neptingLogoutResponse.GlobalStatus = value?.ToString();
                            else if (key == "EXTENDED_RESULT_TEXT")
                                neptingLogoutResponse.ExtendedResultText = value?.ToString();
                            else if (key == "MESSAGE_ID")
                                neptingLogoutResponse.MessageId = value?.ToString();
                            else if (key == "MESSAGE_NAME")
                                neptingLogoutResponse.MessageName = value?.ToString();
                            else if (key == "MESSAGE_TYPE")
                                neptingLogoutResponse.MessageType = value?.ToString();
                            else if (key == "OFFLINE_TRS_COUNT")
                                neptingLogoutResponse.OfflineTrsCount = value?.ToString();

                        }
                    }
                    NeptingLogoutCallback(neptingLogoutResponse);
                    NeptingLogoutCallback = null;
                }
            }

            else if (requestCode == 8890)
            {
                // Every field, including amounts such as POS_FINAL_AMOUNT and TIPS_AMOUNT, is kept
                // as the string form of the extra, which leaves parsing to the caller.
                if (NeptingTransactionCallback != null)
                {
                    var neptingTransactionResponse = new NeptingTransactionResponse();
                    if (data?.Extras != null)
                    {
                        Bundle bundle = data.Extras;

                        foreach (String key in bundle.KeySet())
                        {

                            Java.Lang.Object value = bundle.Get(key);
                            if (key == "GLOBAL_STATUS")
                                neptingTransactionResponse.GlobalStatus = value?.ToString();
                            else if (key == "EXTENDED_RESULT_TEXT")
                                neptingTransactionResponse.ExtendedResultText = value?.ToString();
                            else if (key == "MESSAGE_ID")
                                neptingTransactionResponse.MessageId = value?.ToString();
                            else if (key == "MESSAGE_NAME")
                                neptingTransactionResponse.MessageName = value?.ToString();
                            else if (key == "MESSAGE_TYPE")
                                neptingTransactionResponse.MessageType = value?.ToString();
                            //Printable data start
                            else if (key == "HANDWRITTEN_TICKET")
                                neptingTransactionResponse.HandWrittenTicket = value?.ToString();
                            else if (key == "HOLDER_TICKET")
                                neptingTransactionResponse.HolderTicket = value?.ToString();
                            else if (key == "SMS_TICKET")
                                neptingTransactionResponse.SmsTicket = value?.ToString();
                            else if (key == "MERCHANT_TICKET")
                                neptingTransactionResponse.MerchantTicket = value?.ToString();
                            // Printable data end

                            // Payment capabilities
                            else if (key == "LOCAL_TIMESTAMP")
                                neptingTransactionResponse.LocalTimeStamp = value?.ToString();
                            else if (key == "SCHEME")
                                neptingTransactionResponse.Scheme = value?.ToString();
                            else if (key == "APPLICATION_NAME")
                                neptingTransactionResponse.ApplicationName = value?.ToString();
                            else if (key == "AID")
                                neptingTransactionResponse.Aid = value?.ToString();
                            else if (key == "ENTRY_MODE")
                                neptingTransactionResponse.EntryMode = value?.ToString();
                            else if (key == "TEST_INDICATOR")
                                neptingTransactionResponse.TestIndicator = value?.ToString();
                            else if (key == "SIGNATURE_REQUIRED")
                                neptingTransactionResponse.SignatureRequired = value?.ToString();
                            // Other fields
                            else if (key == "AUTHORIZATION_NUMBER")
                                neptingTransactionResponse.AuthorizationNumber = value?.ToString();
                            else if (key == "AUTH_RESPONSE_CODE")
                                neptingTransactionResponse.AuthResponseCode = value?.ToString();
                            else if (key == "POS_FINAL_AMOUNT")
                                neptingTransactionResponse.PosFinalAmount = value?.ToString();
                            else if (key == "TIPS_AMOUNT")
                                neptingTransactionResponse.TipsAmount = value?.ToString();
                            else if (key == "MERCHANT_TRS_ID")
                                neptingTransactionResponse.MerchantTrsId = value?.ToString();
                            else if (key == "MERCHANT_PRIVATE_DATA")
                                neptingTransactionResponse.MerchantPrivateData = value?.ToString();
                            else if (key == "TRS_ADVICE_IDENTIFIER")
                                neptingTransactionResponse.TrsAdviceIdentifier = value?.ToString();
                            else if (key == "REF_MERCHANT_TRS_ID")
                                neptingTransactionResponse.RefMerchantTrsId = value?.ToString();
                            else if (key == "RESERVATION_ID")
                                neptingTransactionResponse.ReservationId = value?.ToString();
                            else if (key == "MERCHANT_LABEL")
                                neptingTransactionResponse.MerchantLabel = value?.ToString();
                            else if (key == "OFFLINE_TRS_COUNT")
                                neptingTransactionResponse.OffLineTrsCount = value?.ToString();
                            // Payment data
                            else if (key == "CARD_TOKEN")
                                neptingTransactionResponse.CardToken = value?.ToString();
                            else if (key == "MASKED_ACCOUNT_IDENTIFIER")
                                neptingTransactionResponse.MaskedAccountIdentifier = value?.ToString();
                            else if (key == "EXPIRATION_DATE")
                                neptingTransactionResponse.ExpirationDate = value?.ToString();
                        }
                    }
                    // Invoked once and cleared, matching the other branches.
                    NeptingTransactionCallback(neptingTransactionResponse);
                    NeptingTransactionCallback = null;
                }
            }
        }
    }
}
