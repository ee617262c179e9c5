/*
 * Drives the cash-in path end to end against the shared app host and its server. An order is built
 * offline and sent, picked from the pending list by its name typed on the keypad, paid on a
 * cash-in page, then closed. The machine check refuses each close, so CloseBehindCheck waits for
 * that refusal and then runs the close step itself. Results are read back from the server store
 * under its Sync lock and from the bytes the paired printer received. Settings are process-wide
 * through the locator, so tests that change one set it back in a finally block.
 */
using System;
using System.Linq;
using System.Text;
using Acr.UserDialogs;
using Android.Bluetooth;
using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using JalvoVan.ViewModels.Dialogs;
using JalvoVan.Views.Orders;
using Xunit;
using MainLooper = Android.App.MainLooper;
using OpSalesOrder = JalvoVan.Models.Appx.OpData.OpSalesOrder;

namespace JalvoVan.Tests
{
    /// <summary>
    /// ENCAISSER: an order sent to the server is picked, locked, paid (whole, by items or split by
    /// guest share) and closed on the server, its receipt printed on the embedded printer. The licence
    /// stand-in refuses: the cash-in, split and close workflows begin behind their checks.
    /// </summary>
    [Collection("app")]
    public class CashInTests
    {
        /// <summary>
        /// The host comes from the "app" collection, so every test here shares one running app and
        /// server, and xUnit runs them one after another; settings and server orders left by one
        /// test are seen by the next.
        /// </summary>
        readonly AppHost _host;
        public CashInTests(AppHost host) { _host = host; }

        static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>
        /// Single throws unless exactly one bonded device carries that name, so an unpaired printer
        /// fails the test at once.
        /// </summary>
        internal static BluetoothDevice Printer => BluetoothAdapter.DefaultAdapter.BondedDevices.Single(d => d.Name == "InnerPrinter");

        /// <summary>
        /// An SP order with the products given, sent to the server by the send workflow's step after
        /// its machine check (the order page's send).
        /// </summary>
        static Guid OrderOnServer(UserActionViewModel home, string name, int guests, params string[] products)
        {
            // The build runs through AppHost.Run so the awaited adds and the send finish before
            // the id goes back to the synchronous test.
            return AppHost.Run(async () =>
            {
                var sp = Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance("SP");
                // The order is registered in the local op store under its id before any line is
                // added; the send step works from that op entry.
                var op = new OpSalesOrder { SalesOrder = ASSalesOrderManager.NewSalesOrderOffline(sp, null, guests, null, name), MergeMode = EMergeMode.New };
                Appx.Instance.Op.SalesOrders.Add(op.SalesOrder.SalesOrderId, op);
                foreach (var productName in products)
                {
                    // Products are matched by exact name and Single throws on none or on
                    // duplicates, so each name passed must be unique in the cache.
                    var product = Appx.Instance.Ref.Products.ProductCache.GetInstances().Single(p => p.Name == productName);
                    var added = await ASSalesOrderDetailManager.AddProductToSalesOrderOfflineAsync(op.SalesOrder, product.ProductId, product.StandardUnitSellPrice,
                        null, 0, 1, 1, null, null, null, null, null);
                    // The add hands back an updated order, and op.SalesOrder is replaced with it
                    // so the next add and the send see every line added so far.
                    op.SalesOrder = added.SalesOrder;
                }
                // Asserting true stops the test here when the send fails, instead of later at the
                // pick.
                Assert.True(await new _SendSyncSalesOrderToServerViewModel(op, EMergeMode.New, true, null, false, null, home).SendStepAsync());
                return op.SalesOrder.SalesOrderId;
            });
        }

        /// <summary>
        /// ENCAISSER as after a licence pass: the cash-in workflow's step after its checks, answering
        /// the home page's own step; the order picked by its name typed on the keypad.
        /// </summary>
        static void PickOrder(UserActionViewModel home, string name, string way)
        {
            UserDialogs.ClearShown();
            // CashInSalesOrderStep is bound by name, so renaming it or changing its parameters
            // makes CreateDelegate throw at run time rather than break the build.
            var answer = (Action<bool, OpSalesOrder>)Delegate.CreateDelegate(typeof(Action<bool, OpSalesOrder>), home, "CashInSalesOrderStep");
            MainLooper.Invoke(() => new _CashInViewModel().UserRightsStep(answer));
            var pending = AppHost.WaitForTop<PendingSalesOrdersDialogViewModel>();
            // Typing waits until the list is loaded and no longer busy, so the name filters the
            // orders that were fetched.
            AppHost.WaitFor(() => pending.Items != null && !pending.IsBusy);
            foreach (var c in name)
                AppHost.Tap(pending.CharCommand, c.ToString());
            AppHost.Tap(pending.OkFromValueCommand);
            var choice = AppHost.WaitForTop<ChoiceDialogViewModel>();
            // Single throws unless the dialog offers exactly one choice with that value; the
            // choice decides which page opens next, the whole cash-in page or one of the two split
            // pages in the tests below.
            AppHost.Tap(choice.ChoiceSelectedCommand, choice.Choices.Single(c => c.Value == way));
        }

        /// <summary>An amount typed on the keypad, then a payment type tile tapped.</summary>
        static void Pay<T>(SalesOrderCashInViewModelBase<T> cashIn, string amount, string type) where T : SalesOrderCashInViewModelBase<T>
        {
            // An empty amount types nothing; the tests that pass "" then see the remaining amount
            // recorded, as the CB 4.50 of the by-items test shows.
            foreach (var c in amount)
                AppHost.Tap(cashIn.CharCommand, c.ToString());
            // The tile is set as bound state on the main looper before its command is tapped;
            // Single needs exactly one payment type with that Type code.
            MainLooper.Invoke(() => cashIn.SelectedPaymentType = cashIn.PaymentTypes.Single(p => p.PaymentType.Type == type));
            AppHost.Tap(cashIn.PaymentTypeSelectedCommand);
        }

        static void ChoosePrint(string value)
        {
            var print = AppHost.WaitForTop<ChoiceDialogViewModel>();
            AppHost.Tap(print.ChoiceSelectedCommand, print.Choices.Single(c => c.Value == value));
        }

        /// <summary>
        /// The close refused by the machine check as the user sees it, then the close workflow's step
        /// after the check on the order kept on the terminal, as the page on top (home page or split
        /// dialog) ran it.
        /// </summary>
        static void CloseBehindCheck(ViewModelBase page, Guid id, EMergeMode? mergeMode, bool printReceipt, bool useDirectSync)
        {
            // The alert shows the close stopped at the machine check; the page that started it
            // must be back on top before the close step runs.
            AppHost.WaitFor(() => UserDialogs.LastAlert?.Message == "Veuillez activer cette machine sur le serveur");
            AppHost.WaitFor(() => AppHost.Top?.BindingContext == page);
            var op = Appx.Instance.Op.SalesOrders.GetInstance(id);
            // A null mergeMode takes the merge mode kept on the local op order.
            var close = new _CashInSyncSalesOrderToServerViewModel(op, mergeMode ?? op.MergeMode, printReceipt, false, null, page, useDirectSync, false);
            // With direct sync off the step does not close on the server itself but leaves a
            // pending background task, as the server-down test shows.
            Assert.True(AppHost.Run(() => close.SyncStepAsync()));
            // Clearing the alerts keeps a later wait on LastAlert from matching this refusal
            // again.
            UserDialogs.ClearShown();
        }

        MergeImportSalesOrderObject OnServer(Guid id)
        {
            // Every read of the server store in this class takes its Sync lock.
            lock (_host.Server.Store.Sync)
                return _host.Server.Store.GetSalesOrderObject(id);
        }

        /// <summary>
        /// Latin1 maps each received byte to one char, so text sent in iso-8859-1, accents
        /// included, reads back as written.
        /// </summary>
        internal static string Printed() => Encoding.GetEncoding("latin1").GetString(Printer.Received);

        [Fact]
        public void TheEmbeddedPrinterWritesInTheCharsetGivenAndAReversedTextKeepsItsLinesTogether()
        {
            Printer.ClearReceived();
            new JalvoVan.Droid.PrinterService().GetPrinter().PrintStr("Réglé", "iso-8859-1");
            Assert.Equal("Réglé", Printed());

            // Lines A and B are written and the whole content reversed; the expected text has B
            // before A, each with its line feed, between the start and stop reverse markers.
            var reversed = new JalvoVan.Droid.EscPos().WriteRawText("A").CrLf().WriteRawText("B").CrLf().ReverseAllContent().ToString();
            Assert.Contains(JalvoVan.Droid.EscPos.START_REVERSE_BLOCK + "B\nA\n" + JalvoVan.Droid.EscPos.STOP_REVERSE_BLOCK, reversed);
        }

        [Fact]
        public void CashInTapShowsTheLicenceRefusal()
        {
            var home = _host.Home();
            UserDialogs.ClearShown();
            // Without a licence the tap only alerts: home comes back on top and the pending orders
            // dialog is never shown.
            AppHost.Tap(home.CashInCommand);
            AppHost.WaitFor(() => UserDialogs.LastAlert != null && UserDialogs.LastAlert.Message.Contains("licence"));
            AppHost.WaitFor(() => AppHost.Top.BindingContext == home);
            Assert.Null(AppHost.Shown<PendingSalesOrdersDialogViewModel>());
        }

        [Fact]
        public void OrderIsPaidWithSeveralTypesAndClosedOnTheServerWithItsReceiptPrinted()
        {
            var home = _host.Home();
            var id = OrderOnServer(home, "T21", 2, "ENTRECOTE", "CAFE");
            // Both settings hold for this test only and are set back to false in finally.
            Settings.UseEmbeddedPrinter = true;
            Settings.IsTipVisible = true;
            Printer.ClearReceived();
            UserDialogs.ClearShown();
            try
            {
                PickOrder(home, "T21", "C");
                // Picking locks the order: the server records this terminal's machine name as its
                // editor.
                lock (_host.Server.Store.Sync)
                    Assert.Equal(ASPosMachineManager.GetCurrentPosMachineName(), _host.Server.Store.GetSalesOrder(id).EditPosMachineName);

                var cashIn = AppHost.WaitForTop<SalesOrderCashInViewModel>();
                Assert.Equal(23.80m, cashIn.TotalRemaining);
                Pay(cashIn, "5", "CHQ");
                // Deleting the cheque puts the remaining amount back to the full 23.80.
                AppHost.Tap(cashIn.DeleteSalesOrderPaymentCommand, cashIn.SalesOrderPayments.Single());
                Assert.Equal(23.80m, cashIn.TotalRemaining);
                Pay(cashIn, "10", "ESP");
                // After 10 in cash, 13.80 remains; 15 by card with tips shown records 13.80 as the
                // payment and the 1.20 over it as tip, as the server lines below hold.
                Pay(cashIn, "15", "CB");
                Assert.Equal(1.20m, cashIn.TotalTips);
                ChoosePrint("R");
                CloseBehindCheck(home, id, null, cashIn.IsPrintReceiptRequested, Settings.UseDirectSyncMode);
            }
            finally
            {
                Settings.UseEmbeddedPrinter = false;
                Settings.IsTipVisible = false;
            }

            var order = OnServer(id);
            Assert.Equal(ESalesStatus.Closed, order.SalesOrder.Status);
            // The deleted cheque is absent; only the two payments left are on the server, in the
            // order they were made.
            Assert.Equal(new[] { "ESP 10.00 0.00", "CB 13.80 1.20" }, order.SalesOrderPayments.Select(p => $"{p.Type} {p.Value:0.00} {p.TipValue:0.00}"));
            Assert.Contains("ENTRECOTE", Printed());
            Assert.Contains("TICKET", Printed());
            // Once closed, the order is gone from the local op store.
            Assert.False(Appx.Instance.Op.SalesOrders.Contains(id));
        }

        [Fact]
        public void OrderPaidByItemsGivesChangeAndIsClosed()
        {
            var home = _host.Home();
            var id = OrderOnServer(home, "T22", 2, "SALADE CESAR", "BIERE PRESSION 25CL");
            PickOrder(home, "T22", "I");
            var split = AppHost.WaitForTop<SalesOrderCashInSplitViewModel>();
            var salad = split.Items.Single(it => it.Name.Contains("SALADE CESAR"));
            // The selection is set on the view model and refreshed on the main looper.
            MainLooper.Invoke(() => { split.SelectedItems = new object[] { salad }; split.RefreshSelectedItems(split.SelectedItems); });
            AppHost.Tap(split.CashInCommand);
            var part = AppHost.WaitForTop<SalesOrderCashInPartialViewModel>();
            // Only the salad is being paid here: 9.
            Assert.Equal(9m, part.TotalRemaining);
            Pay(part, "10", "ESP");
            // 10 paid on 9 gives 1 of change, yet the server keeps the cash payment at 10.00.
            Assert.Equal(1m, part.FinalMoneyBackValue);
            // After the part is paid the split page comes back with the beer as its only line.
            AppHost.WaitFor(() => AppHost.Top?.BindingContext == split && split.Items.Count == 1);
            MainLooper.Invoke(() => { split.SelectedItems = split.Items.ToArray(); split.RefreshSelectedItems(split.SelectedItems); });
            AppHost.Tap(split.CashInCommand);
            Pay(AppHost.WaitForTop<SalesOrderCashInPartialViewModel>(), "", "CB");
            CloseBehindCheck(home, id, null, false, Settings.UseDirectSyncMode);

            var order = OnServer(id);
            Assert.Equal(ESalesStatus.Closed, order.SalesOrder.Status);
            Assert.Equal(new[] { "ESP 10.00", "CB 4.50" }, order.SalesOrderPayments.Select(p => $"{p.Type} {p.Value:0.00}"));
        }

        [Fact]
        public void OrderSplitByGuestShareHasEachPartPaidAndClosed()
        {
            var home = _host.Home();
            var id = OrderOnServer(home, "T23", 4, "ENTRECOTE", "SOUPE DU JOUR");
            Settings.UseEmbeddedPrinter = true;
            Printer.ClearReceived();
            try
            {
                PickOrder(home, "T23", "S");
                var split = AppHost.WaitForTop<SalesOrderSplitViewModel>();
                var soup = split.Items.Where(it => it.Name.Contains("SOUPE")).ToArray();
                // One tap on the guest-part plus; the order split off below ends with 2 guests.
                AppHost.Tap(split.GuestCountPartPlusCommand);
                MainLooper.Invoke(() => { split.SelectedItems = soup; split.RefreshSelectedItems(soup); });

                // Behind the split's machine check: the split posted, then its part cashed in.
                var splitSync = new _SplitSyncSalesOrderInServerViewModel(Appx.Instance.CurrentOpSalesOrder, soup.ToList(), split.GuestCountPart, split);
                Assert.True(AppHost.Run(() => splitSync.SplitStepAsync()));
                // The target is the order split off on the server: the soup, 6.50, for 2 guests.
                var target = splitSync.ServerSalesOrderMobileSplitObject.TargetSalesOrderMobileObject.SalesOrder;
                Assert.Equal(2, target.GuestCount);
                Assert.Equal(6.5m, target.TotalDue);
                // CashInSplit is private and found by reflection; if it is renamed GetMethod
                // returns null and the Invoke call throws a NullReferenceException.
                MainLooper.Invoke(() => typeof(SalesOrderSplitViewModel).GetMethod("CashInSplit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(split, new object[] { splitSync.ServerSalesOrderMobileSplitObject }));
                var part = AppHost.WaitForTop<SalesOrderCashInPartialViewModel>();
                Pay(part, "", "ESP");
                ChoosePrint("R");
                // The part closes from the split page with merge mode New, a receipt and direct
                // sync forced on.
                CloseBehindCheck(split, target.SalesOrderId, EMergeMode.New, true, true);
                Assert.Contains("SOUPE DU JOUR", Printed());
                Assert.Equal(ESalesStatus.Closed, OnServer(target.SalesOrderId).SalesOrder.Status);

                // What is left of the order is paid whole.
                AppHost.WaitFor(() => AppHost.Top?.BindingContext == split);
                MainLooper.Invoke(() => { split.SelectedItems = split.Items.ToArray(); split.RefreshSelectedItems(split.SelectedItems); });
                AppHost.Tap(split.CashInCommand);
                var rest = AppHost.WaitForTop<SalesOrderCashInViewModel>();
                // With the soup split off, the entrecote's 22 is left and opens the whole cash-in
                // page.
                Assert.Equal(22m, rest.TotalRemaining);
                Pay(rest, "", "CB");
                ChoosePrint("N");
                CloseBehindCheck(home, id, null, false, Settings.UseDirectSyncMode);
            }
            finally
            {
                Settings.UseEmbeddedPrinter = false;
            }
            var order = OnServer(id);
            Assert.Equal(ESalesStatus.Closed, order.SalesOrder.Status);
            // After both closes the original order on the server holds the entrecote line only.
            Assert.Equal("ENTRECOTE", order.SalesOrderDetails.Single().Name);
        }

        [Fact]
        public void PendingOrderIsFoundAfterARefreshAndOnTheMapThenLeftUnlocked()
        {
            var home = _host.Home();
            // OrderMode 0 holds for this test and is set back to 1 in finally; under it the
            // pending dialog has its map enabled.
            Settings.OrderMode = 0;
            try
            {
                var answer = (Action<bool, OpSalesOrder>)Delegate.CreateDelegate(typeof(Action<bool, OpSalesOrder>), home, "CashInSalesOrderStep");
                MainLooper.Invoke(() => new _CashInViewModel().UserRightsStep(answer));
                var pending = AppHost.WaitForTop<PendingSalesOrdersDialogViewModel>();
                Assert.True(pending.IsMapEnabled);
                // The order is sent after the dialog has loaded, so it stays absent until
                // RefreshCommand fetches the list again.
                var id = OrderOnServer(home, "T12", 3, "VIN DU MOMENT");
                AppHost.WaitFor(() => !pending.IsBusy);
                Assert.DoesNotContain(pending.Items, it => it.SalesOrderId == id);
                AppHost.Tap(pending.RefreshCommand);
                AppHost.WaitFor(() => !pending.IsBusy && pending.Items.Any(it => it.SalesOrderId == id));
                // With the Me and order-by-name filters on, the order still shows in
                // FilteredItems.
                MainLooper.Invoke(() => { pending.Me = true; pending.IsOrderedByName = true; });
                Assert.Contains(pending.FilteredItems, it => it.SalesOrderId == id);

                AppHost.Tap(pending.MapCommand);
                var map = AppHost.WaitForTop<SalesOrderMapDrawingDialogViewModel>();
                AppHost.Tap(map.SalesLocationHolderTouchedCommand, map.SalesLocationHolders.Single(h => h.SalesLocation.Name == "TERRASSE"));
                var table = map.SalesLocationObjects.Single(o => o.Name == "T12");
                Assert.Contains(table.SalesOrders, it => it.SalesOrderId == id);
                AppHost.Tap(map.SaleLocationObjectTouchedCommand, table);
                AppHost.WaitFor(() => !(AppHost.Top?.BindingContext is SalesOrderMapDrawingDialogViewModel));
                // Tapping the table either goes straight to the cash-in choice or, when the table
                // holds several orders, back to the pending list.
                if (AppHost.Top.BindingContext == pending)
                {
                    // Several orders on the table: the list shows them and one is tapped.
                    MainLooper.Invoke(() => pending.SelectedSalesOrder = pending.FilteredItems.Single(it => it.SalesOrderId == id));
                    AppHost.Tap(pending.OkCommand);
                }
                var choice = AppHost.WaitForTop<ChoiceDialogViewModel>();
                lock (_host.Server.Store.Sync)
                    Assert.Equal(ASPosMachineManager.GetCurrentPosMachineName(), _host.Server.Store.GetSalesOrder(id).EditPosMachineName);
                // Cancelling the choice returns to home and releases the lock: the editor's
                // machine name goes back to null on the server.
                AppHost.Tap(choice.CancelCommand);
                AppHost.WaitFor(() => AppHost.Top?.BindingContext == home);
                AppHost.WaitFor(() => { lock (_host.Server.Store.Sync) return _host.Server.Store.GetSalesOrder(id).EditPosMachineName == null; });
            }
            finally
            {
                Settings.OrderMode = 1;
            }
        }

        [Fact]
        public void CloseWhileTheServerIsDownIsKeptByTheBackgroundTaskAndDoneOnceItAnswers()
        {
            var home = _host.Home();
            var id = OrderOnServer(home, "T25", 1, "EAU MINERALE 50CL");
            // Port 0 takes a free port from the OS; stopping the listener at once leaves an
            // address where nothing listens.
            var closedPort = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closedPort.Start();
            string down = "127.0.0.1:" + ((System.Net.IPEndPoint)closedPort.LocalEndpoint).Port;
            closedPort.Stop();
            Settings.UseDirectSyncMode = false;
            try
            {
                PickOrder(home, "T25", "C");
                Pay(AppHost.WaitForTop<SalesOrderCashInViewModel>(), "", "ESP");
                ChoosePrint("N");
                // The address is switched only after paying, so the pick and the payment still
                // reach the live server.
                Settings.CarrePOSIp = down;
                CloseBehindCheck(home, id, null, false, Settings.UseDirectSyncMode);
                // The close is kept as one pending background task and the server order is not
                // closed yet.
                Assert.Equal(1, BGTaskManager.Instance.PendingCount);
                Assert.NotEqual(ESalesStatus.Closed, OnServer(id).SalesOrder.Status);
            }
            finally
            {
                // Restoring the address and direct sync lets the queued task reach the server; the
                // test waits for the close with its 2.50 cash payment and for the queue to empty.
                Settings.CarrePOSIp = _host.Server.ServerAddress;
                Settings.UseDirectSyncMode = true;
            }
            AppHost.WaitFor(() => OnServer(id).SalesOrder.Status == ESalesStatus.Closed);
            Assert.Equal(2.5m, OnServer(id).SalesOrderPayments.Single().Value);
            AppHost.WaitFor(() => BGTaskManager.Instance.PendingCount == 0);
        }
    }
}
