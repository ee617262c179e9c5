/*
 * Drives card payment through external payment apps, the closed-sales dialog and the pending-cart
 * dialog, as a user would from the home page. Activity.ResultFor is a static hook that scripts the
 * answer to each activity started for a result, keyed by request code, and
 * _host.Activity.StartedForResult records every intent started; tests take its count first and
 * check only what was added after it. ChoosePaymentService turns a payment service on through the
 * settings dialogs, and PaymentServiceOff resets each related setting and app flag in finally so
 * that later tests pay without a service. PayByCard opens the cash-in dialog directly and taps the
 * card tile. The closed-sales and cart tests check the dialog view models, the server store under
 * its Sync lock, and the print jobs collected in PosServerApp.Prints.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Services.Navigation;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using PosServer;
using Xamarin.Forms;
using Xunit;
using MainLooper = Android.App.MainLooper;

namespace JalvoVan.Tests
{
    /// <summary>
    /// Card payment through the terminal app (Nepting, Yavin), closed sales (VENTES TERMINÉES) and
    /// carts (VOIR LES DEMANDES), run from the home page as a user does.
    /// </summary>
    [Collection("app")]
    public class PaymentClosedCartTests
    {
        /// <summary>
        /// The shared running app for the "app" collection, which also exposes the recording
        /// activity and the server.
        /// </summary>
        readonly AppHost _host;
        public PaymentClosedCartTests(AppHost host) { _host = host; }

        static INavigationService Navigation => ViewModelLocator.Resolve<INavigationService>();
        static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>
        /// Builds the result intent returned to the app, with each pair added as a string extra;
        /// called with no pairs it gives an intent with no extras.
        /// </summary>
        static Intent Answer(params (string key, string value)[] extras)
        {
            var intent = new Intent();
            foreach (var (key, value) in extras) intent.PutExtra(key, value);
            return intent;
        }

        /// <summary>
        /// Looked up in the reference cache by name on each access.
        /// </summary>
        static SalesType Direct => Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance("DIR");

        /// <summary>An order made on the server by the app's own call.</summary>
        static SalesOrder NewServerOrder(string name)
        {
            // Creates the order through the server call and runs it to completion, so the order
            // exists in the server store.
            return AppHost.Run(() => ASSalesOrderManager.NewSalesOrderAsync(Direct, null, null, null, name)).SalesOrder;
        }

        /// <summary>An order of the terminal, for the cash-in dialog.</summary>
        static SalesOrder NewOrder(string name)
        {
            // Creates the order on the terminal only, without contacting the server.
            return ASSalesOrderManager.NewSalesOrderOffline(Direct, null, null, null, name);
        }

        /// <summary>The payment service chosen in the settings (Paramètres, Service de paiement).</summary>
        static void ChoosePaymentService(UserActionViewModel home, EPaymentService service)
        {
            // The PAY edition is a setting the app reads at start.
            Settings.IsCarrePAY = true;
            // The in-memory flag is set as well, since the saved setting alone would only take
            // effect at the next start.
            Appx.Instance.IsCarrePAY = true;
            // Opens the settings from the home page and then the payment-service page, as the user
            // does.
            AppHost.Tap(home.CustomizeCommand);
            var settings = AppHost.WaitForTop<SettingsDialogViewModel>();
            AppHost.Tap(settings.ConfigPaymentServiceCommand);
            var pay = AppHost.WaitForTop<ConfigPaymentServiceDialogViewModel>();
            MainLooper.Invoke(() =>
            {
                // Services are tuples whose Item1 is the enum value as an int, so the service is
                // matched by that cast.
                pay.SelectedPaymentService = pay.PaymentServices.Single(it => it.Item1 == (int)service);
                pay.PayUsePaymentService = true;
            });
            // Backs out of both dialogs and waits until the home page is on top again.
            AppHost.Tap(pay.GoBackwardCommand);
            AppHost.WaitForTop<SettingsDialogViewModel>();
            AppHost.Tap(settings.GoBackwardCommand);
            AppHost.WaitFor(() => AppHost.Top.BindingContext == home);
        }

        static void PaymentServiceOff()
        {
            // Cleared so that activities started by later tests get no scripted answer.
            Activity.ResultFor = null;
            Settings.PayUsePaymentService = false;
            Settings.SelectedPaymentService = (int)EPaymentService.None;
            Settings.IsCarrePAY = false;
            // The chained assignment sets all three edition flags to false.
            Appx.Instance.IsCarrePAY = Appx.Instance.IsCarrePAYWithNepting = Appx.Instance.IsCarrePAYWithYavin = false;
            Appx.Instance.IsNeptingLogged = false;
            // Dropping the login state and token makes the next test log in again.
            Appx.Instance.NeptingToken = null;
        }

        /// <summary>Opens the cash-in dialog for the order (as the split dialog does) and taps the card tile.</summary>
        static SalesOrderCashInPartialViewModel PayByCard(SalesOrder order, decimal amount, Action<bool?, SalesOrderCashInPartialViewModel> answered)
        {
            // The dialog is shown on the main looper; its callback closes the dialog first and
            // only then reports the answer, so a non-null result means the dialog is gone.
            MainLooper.Invoke(() => Navigation.ShowDialogAsync<SalesOrderCashInPartialViewModel>(
                new SalesOrderCashInPartialDialogConfig { SalesOrder = order, TargetTotalPayment = amount },
                async (ok, vm) => { await Navigation.CloseDialogAsync(true); answered(ok, vm); }));
            var cashIn = AppHost.WaitForTop<SalesOrderCashInPartialViewModel>();
            // The card tile is the payment type "CB"; Single fails if there is none or more than
            // one.
            var card = cashIn.PaymentTypes.Single(it => it.PaymentType.Type == "CB");
            // The tap passes the same event args a list view would, with the tile and its index.
            AppHost.Tap(cashIn.PaymentTypeSelectedCommand, new SelectedItemChangedEventArgs(card, cashIn.PaymentTypes.IndexOf(card)));
            return cashIn;
        }

        [Fact]
        public void CardPaymentThroughNeptingLogsInThenPaysTheOrder()
        {
            var home = _host.Home();
            try
            {
                ChoosePaymentService(home, EPaymentService.Nepting);
                // Request 8888 answers a successful login with a token and a merchant label equal
                // to the app's business name; request 8890 answers a payment whose authorization
                // is "A" plus the AMOUNT extra and echoes the transaction id; any other code is
                // cancelled.
                Activity.ResultFor = (intent, code) =>
                    code == 8888 ? (Result.Ok, Answer(("GLOBAL_STATUS", "1"), ("TOKEN", "TK-1"), ("MERCHANT_LABEL", Appx.Instance.ConfigBusinessName)))
                    : code == 8890 ? (Result.Ok, Answer(("GLOBAL_STATUS", "1"), ("AUTHORIZATION_NUMBER", "A" + intent.GetStringExtra("AMOUNT")), ("MERCHANT_TRS_ID", intent.GetStringExtra("MERCHANT_TRS_ID"))))
                    : (Result.Canceled, null);
                var order = NewOrder("CB-N");
                bool? result = null;
                SalesOrderCashInPartialViewModel answered = null;
                // The number of intents already started, so that only this payment's intents are
                // checked.
                var started = _host.Activity.StartedForResult.Count;

                PayByCard(order, 18.50m, (ok, vm) => { result = ok; answered = vm; });
                AppHost.WaitFor(() => result != null);

                Assert.True(result);
                var payment = Assert.Single(answered.SalesOrderPayments);
                // An amount of 18.50 is sent as AMOUNT "1850", so the scripted authorization
                // becomes "A1850", which is stored as the operation code.
                Assert.Equal(("CB", 18.50m, "A1850"), (payment.Type, payment.TotalValue, payment.OperationCode));
                var sent = _host.Activity.StartedForResult.Skip(started).ToList();
                // Login comes first, then the payment, each started once.
                Assert.Equal(new[] { 8888, 8890 }, sent.Select(it => it.requestCode));
                Assert.Equal("com.nepting.android.REQUEST", sent[1].intent.Action);
                // The payment request carries the order id as private data and reuses the token
                // from the login answer.
                Assert.Equal(order.SalesOrderId.ToString(), sent[1].intent.GetStringExtra("MERCHANT_PRIVATE_DATA"));
                Assert.Equal("TK-1", sent[1].intent.GetStringExtra("TOKEN"));
                Assert.True(Appx.Instance.IsNeptingLogged);
            }
            finally
            {
                PaymentServiceOff();
            }
        }

        [Fact]
        public void CardPaymentThroughYavinPaysTheOrder()
        {
            var home = _host.Home();
            try
            {
                ChoosePaymentService(home, EPaymentService.Yavin);
                // One request, code 2222, answered ok with a transaction id, and echoing back the
                // amount and cartId extras it was sent.
                Activity.ResultFor = (intent, code) => code == 2222
                    ? (Result.Ok, Answer(("status", "ok"), ("transactionId", "YV-77"), ("amount", intent.GetStringExtra("amount")), ("cartId", intent.GetStringExtra("cartId"))))
                    : (Result.Canceled, null);
                var order = NewOrder("CB-Y");
                bool? result = null;
                SalesOrderCashInPartialViewModel answered = null;
                var started = _host.Activity.StartedForResult.Count;

                PayByCard(order, 12.30m, (ok, vm) => { result = ok; answered = vm; });
                AppHost.WaitFor(() => result != null);

                Assert.True(result);
                var payment = Assert.Single(answered.SalesOrderPayments);
                Assert.Equal(("CB", 12.30m, "YV-77"), (payment.Type, payment.TotalValue, payment.OperationCode));
                // Only one intent was started, with no separate login step.
                var (intent, code) = Assert.Single(_host.Activity.StartedForResult.Skip(started));
                Assert.Equal(2222, code);
                Assert.Equal("com.yavin.macewindu", intent.Component.PackageName);
                // 12.30 is sent as the amount "1230", and the cart id is the order id.
                Assert.Equal(("1230", order.SalesOrderId.ToString()), (intent.GetStringExtra("amount"), intent.GetStringExtra("cartId")));
            }
            finally
            {
                PaymentServiceOff();
            }
        }

        [Fact]
        public void RefusedOrCancelledCardPaymentLeavesTheOrderUnpaid()
        {
            var home = _host.Home();
            try
            {
                // Nepting: logged in, the terminal refuses the card.
                ChoosePaymentService(home, EPaymentService.Nepting);
                // The login succeeds, and every other request is answered with status "0" and a
                // refusal text.
                Activity.ResultFor = (intent, code) =>
                    code == 8888 ? (Result.Ok, Answer(("GLOBAL_STATUS", "1"), ("TOKEN", "TK-2"), ("MERCHANT_LABEL", Appx.Instance.ConfigBusinessName)))
                    : (Result.Ok, Answer(("GLOBAL_STATUS", "0"), ("EXTENDED_RESULT_TEXT", "CARTE REFUSEE")));
                UserDialogs.ClearShown();
                bool? result = null;
                // The callback only records the answer; the cash-in dialog stays open after the
                // refusal until it is cancelled.
                var cashIn = PayByCard(NewOrder("CB-R"), 9m, (ok, vm) => result = ok);
                AppHost.WaitFor(() => UserDialogs.LastAlert != null);
                Assert.Contains("CARTE REFUSEE", UserDialogs.LastAlert.Message);
                // No payment is kept, the full 9 is still due, and the dialog is no longer busy,
                // so it can be cancelled.
                Assert.Empty(cashIn.SalesOrderPayments);
                Assert.Equal(9m, cashIn.TotalRemaining);
                Assert.False(cashIn.IsBusy);
                // Cancelling closes the dialog with a false answer.
                AppHost.Tap(cashIn.CancelCommand);
                AppHost.WaitFor(() => result != null);
                Assert.False(result);

                // Yavin: the payment app is left without paying (it answers Canceled).
                ChoosePaymentService(home, EPaymentService.Yavin);
                Activity.ResultFor = null;
                UserDialogs.ClearShown();
                result = null;
                // A new order and a new dialog are used, so nothing is left over from the refused
                // payment.
                cashIn = PayByCard(NewOrder("CB-C"), 9m, (ok, vm) => result = ok);
                AppHost.WaitFor(() => UserDialogs.LastAlert != null);
                // Only the start of the message is checked.
                Assert.StartsWith("Paiement non abouti", UserDialogs.LastAlert.Message);
                Assert.Empty(cashIn.SalesOrderPayments);
                AppHost.Tap(cashIn.CancelCommand);
                AppHost.WaitFor(() => result != null);
                Assert.False(result);
            }
            finally
            {
                PaymentServiceOff();
            }
        }

        [Fact]
        public void NeptingLoginWithAnotherMerchantIsRefused()
        {
            var home = _host.Home();
            try
            {
                ChoosePaymentService(home, EPaymentService.Nepting);
                // The login answer names a different merchant than the app's business name, so the
                // login is refused.
                Activity.ResultFor = (intent, code) => code == 8888
                    ? (Result.Ok, Answer(("GLOBAL_STATUS", "1"), ("TOKEN", "TK-3"), ("MERCHANT_LABEL", "AUTRE COMMERCE")))
                    : (Result.Ok, Answer(("GLOBAL_STATUS", "1"), ("AUTHORIZATION_NUMBER", "X")));
                UserDialogs.ClearShown();
                var started = _host.Activity.StartedForResult.Count;
                bool? result = null;
                var cashIn = PayByCard(NewOrder("CB-M"), 5m, (ok, vm) => result = ok);
                AppHost.WaitFor(() => UserDialogs.LastAlert != null);

                Assert.Contains("AUTRE COMMERCE", UserDialogs.LastAlert.Message);
                Assert.False(Appx.Instance.IsNeptingLogged);
                // Only the login was started; the payment request was never sent.
                Assert.Equal(new[] { 8888 }, _host.Activity.StartedForResult.Skip(started).Select(it => it.requestCode));
                Assert.Empty(cashIn.SalesOrderPayments);
                // Cancelled so that the dialog is closed before the next test.
                AppHost.Tap(cashIn.CancelCommand);
                AppHost.WaitFor(() => result != null);
            }
            finally
            {
                PaymentServiceOff();
            }
        }

        [Fact]
        public void ClosedSalesAreRefusedWithoutAValidLicence()
        {
            var home = _host.Home();
            UserDialogs.ClearShown();
            // The closed-sales command is refused with "Licence invalide", and no closed-sales
            // dialog is shown.
            AppHost.Tap(home.ClosedSalesCommand);
            AppHost.WaitFor(() => UserDialogs.LastAlert != null);
            Assert.Equal("Licence invalide", UserDialogs.LastAlert.Message);
            Assert.Null(AppHost.Shown<ClosedSalesOrdersDialogViewModel>());
            Assert.Same(home, AppHost.Top.BindingContext);
        }

        [Fact]
        public void ClosedSalesShowTheDayOrdersAndPrintReceiptAndReport()
        {
            var home = _host.Home();
            // An order closed on the server: made, then paid in full.
            var order = NewServerOrder("VT-1");
            // Paying the full 15 in ESP on the server closes the order, as checked below.
            AppHost.Run(() => ASSalesOrderPaymentManager.AddPaymentToSalesOrderAsync(order, 15m, "ESP", null, null));
            // Receipts go to the master machine and the embedded printer is off, so the jobs land
            // in the server's Prints.
            Settings.ReceiptPrinterSelectionMode = (int)EReceiptPrinterSelectionMode.MasterMachine;
            Settings.UseEmbeddedPrinter = false;

            // The step after the licence check: the closed sales dialog.
            MainLooper.Invoke(() => Navigation.ShowDialogAsync<ClosedSalesOrdersDialogViewModel>(new ClosedSalesOrdersDialogConfig(),
                async (ok, vm) => await Navigation.CloseDialogAsync()));
            var closed = AppHost.WaitForTop<ClosedSalesOrdersDialogViewModel>();
            // Waits until loading has finished and the new order is listed, since the dialog fills
            // its list after it opens.
            AppHost.WaitFor(() => !closed.IsBusy && closed.SalesOrders.Any(it => it.SalesOrderId == order.SalesOrderId));
            var shown = closed.SalesOrders.Single(it => it.SalesOrderId == order.SalesOrderId);
            Assert.Equal(ESalesStatus.Closed, shown.Status);
            // Switches the dialog to its payments section, where the ESP payment of 15 must
            // appear.
            AppHost.Tap(closed.ShowCashInCommand);
            Assert.True(closed.IsCashInSection);
            Assert.Contains(closed.SalesOrderPayments, it => it.SalesOrderId == order.SalesOrderId && it.Type == "ESP" && it.TotalValue == 15m);

            int printed;
            // The job count is read under the lock before printing, so each wait below looks for
            // one more job than before.
            lock (PosServerApp.Prints) printed = PosServerApp.Prints.Count;
            AppHost.Tap(closed.RePrintReceiptCommand, shown);
            AppHost.WaitFor(() => { lock (PosServerApp.Prints) return PosServerApp.Prints.Count > printed; });
            AppHost.Tap(closed.PrintReportCommand);
            AppHost.WaitFor(() => { lock (PosServerApp.Prints) return PosServerApp.Prints.Count > printed + 1; });
            PrintJob[] jobs;
            lock (PosServerApp.Prints) jobs = PosServerApp.Prints.Skip(printed).ToArray();
            Assert.Equal(("Receipt", order.SalesOrderId), (jobs[0].Kind, jobs[0].SalesOrderId));
            // The reprinted receipt carries the order's receipt number.
            Assert.Contains(shown.ReceiptNumber, jobs[0].Text);
            Assert.Equal("Report", jobs[1].Kind);
            Assert.Contains("RAPPORT DES VENTES", jobs[1].Text);

            // With the embedded printer on, the server sends both back and they print on the terminal.
            Settings.UseEmbeddedPrinter = true;
            // The terminal printer's received output is cleared, so Printed holds only this
            // section's text.
            CashInTests.Printer.ClearReceived();
            try
            {
                AppHost.Tap(closed.RePrintReceiptCommand, shown);
                // A reprint on the terminal prints "DUPLICATA TICKET " followed by the receipt
                // number; the wait also needs the dialog idle before the next tap.
                AppHost.WaitFor(() => CashInTests.Printed().Contains("DUPLICATA TICKET " + shown.ReceiptNumber) && !closed.IsBusy);
                AppHost.Tap(closed.PrintReportCommand);
                AppHost.WaitFor(() => CashInTests.Printed().Contains("RAPPORT DES VENTES") && !closed.IsBusy);
            }
            finally
            {
                Settings.UseEmbeddedPrinter = false;
            }
            // The server holds exactly the two jobs from before, so the terminal prints added no
            // server job.
            lock (PosServerApp.Prints) Assert.Equal(printed + 2, PosServerApp.Prints.Count);

            // Cancel closes the dialog and the home page is on top again.
            AppHost.Tap(closed.CancelCommand);
            AppHost.WaitFor(() => AppHost.Top.BindingContext == home);
        }

        [Fact]
        public void CartIsRejectedRestoredThenOpenedAsAnOrder()
        {
            var home = _host.Home();
            // The id of the cart WEB-1001 in the server store, used to read that cart back after
            // each action.
            var cartId = Guid.Parse("d0000000-0000-0000-0000-000000000001");
            // Reads the cart again from the store under its lock on each call.
            Func<SalesOrder> onServer = () => { lock (_host.Server.Store.Sync) return _host.Server.Store.GetSalesOrder(cartId); };

            AppHost.Tap(home.CartManagementCommand);
            var carts = AppHost.WaitForTop<PendingCartSalesOrdersDialogViewModel>();
            var cart = carts.Items.Single(it => it.Name == "WEB-1001");

            // Rejecting removes the cart from the list and marks it cancelled on the server.
            AppHost.Tap(carts.RejectCommand, cart);
            AppHost.WaitFor(() => !carts.IsBusy && carts.Items.All(it => it.Name != "WEB-1001"));
            Assert.True(onServer().IsCancelled);

            // WithCanceled is set on the main looper and the list's command is then run, so the
            // cancelled cart shows again and can be restored.
            MainLooper.Invoke(() => carts.WithCanceled = true);
            AppHost.Tap(carts.OrderByNameCheckedChangedCommand);
            cart = carts.Items.Single(it => it.Name == "WEB-1001");
            AppHost.Tap(carts.RestoreCommand, cart);
            // Restoring clears the cancelled flag on the server.
            AppHost.WaitFor(() => !carts.IsBusy && !onServer().IsCancelled);

            cart = carts.Items.Single(it => it.Name == "WEB-1001");
            // Selecting the cart opens it as an editable order on the order page.
            AppHost.Tap(carts.ItemSelectedCommand, new SelectedItemChangedEventArgs(cart, carts.Items.IndexOf(cart)));
            AppHost.WaitFor(() => AppHost.Top.BindingContext is SalesOrderMainViewModel main && main.SalesOrder?.Name == "WEB-1001");
            var page = (SalesOrderMainViewModel)AppHost.Top.BindingContext;
            Assert.False(page.OpSalesOrder.IsReadMode);
            Assert.Equal(2, page.OpSalesOrder.SalesOrderDetails.Count);
            // The cart itself is closed, and the order taken from it keeps the cart id as its
            // origin and this terminal as its editing machine.
            Assert.Equal(ESalesStatus.Closed, onServer().Status);
            SalesOrder taken;
            lock (_host.Server.Store.Sync) taken = _host.Server.Store.GetSalesOrder(page.SalesOrder.SalesOrderId);
            Assert.Equal((cartId, ASPosMachineManager.GetCurrentPosMachineName()), (taken.SalesOrderIdOrigin.Value, taken.EditPosMachineName));

            // Quit returns to the home page.
            AppHost.Tap(page.Quit);
            AppHost.WaitForTop<UserActionViewModel>();
        }

        [Fact]
        public void ViewOnlyCartOpensReadOnly()
        {
            var home = _host.Home();
            AppHost.Tap(home.CartManagementCommand);
            var carts = AppHost.WaitForTop<PendingCartSalesOrdersDialogViewModel>();
            // The letter keys are those of the default sales type (DIR gives none: "TABCE").
            Assert.Equal("TABCE", string.Concat(AppHost.All(AppHost.Top).OfType<Button>()
                .Where(b => b.CommandParameter is string key && key == b.Text && char.IsLetter(key[0])).Select(b => b.Text)));
            // WEB-1002 is a cart that opens for viewing only.
            var cart = carts.Items.Single(it => it.Name == "WEB-1002");
            AppHost.Tap(carts.ItemSelectedCommand, new SelectedItemChangedEventArgs(cart, carts.Items.IndexOf(cart)));
            AppHost.WaitFor(() => AppHost.Top.BindingContext is SalesOrderMainViewModel main && main.SalesOrder?.Name == "WEB-1002");
            var page = (SalesOrderMainViewModel)AppHost.Top.BindingContext;

            // The order opens read-only with the cart's own id, and the server still lists it
            // among the started pending carts.
            Assert.True(page.OpSalesOrder.IsReadMode);
            Assert.Equal(cart.SalesOrderId, page.SalesOrder.SalesOrderId);
            lock (_host.Server.Store.Sync)
                Assert.Contains(_host.Server.Store.GetPendingCarts(new CartFilter { WithStarted = true }), it => it.SalesOrderId == cart.SalesOrderId);
            UserDialogs.ClearShown();
            // The first product in index order is tapped, to show that adding a line is refused.
            var product = page.ProductPageHolder.GetProductItemHoldersOrderByIndex(true).First();
            AppHost.Tap(page.ProductItemHolderSelectedCommand, product);
            Assert.Equal("Commande en lecture seule", UserDialogs.LastAlert?.Message);
            // The order still has its single line after the refused tap.
            Assert.Single(page.OpSalesOrder.SalesOrderDetails);

            // Quit returns to the home page for the next test.
            AppHost.Tap(page.Quit);
            AppHost.WaitForTop<UserActionViewModel>();
        }
    }
}
