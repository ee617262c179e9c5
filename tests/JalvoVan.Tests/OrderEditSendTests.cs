/*
 * Exercises an order open on the order page: editing its lines and header, sending it to the
 * in-process server, holding it, claiming a course, securing the cancellation of a sent line, and
 * recovering from failed or deferred syncs. OpenOrder starts a DIR order and adds products one at
 * a time, waiting after each for the stored lines to grow by one. SendBehindCheck builds the send
 * view model itself and then calls the page's private SentStep by reflection, so sends run without
 * the machine check that the real command performs. OnServer and the other server checks read the
 * server store under its Sync lock, because the server runs on other threads. The constructor and
 * Leave both return the app to the home page for the next test.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Dialogs;
using JalvoVan.Views.Orders;
using Brimera.Services;
using Xunit;
using MainLooper = Android.App.MainLooper;

namespace JalvoVan.Tests
{
    /// <summary>
    /// An order open on the order page: its lines edited (quantity, removal, courses, header), then
    /// sent, held or a course claimed. The licence stand-in refuses: the new order and the sends begin
    /// behind the checks, at the step after them.
    /// </summary>
    [Collection("app")]
    public class OrderEditSendTests
    {
        /// <summary>
        /// The shared running app, injected by xUnit for the "app" collection.
        /// </summary>
        readonly AppHost _host;
        public OrderEditSendTests(AppHost host)
        {
            _host = host;
            // An order a failed test left open is left, so that the next test starts from the home page.
            var main = (Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage;
            if (main.RootPage.BindingContext is SalesOrderMainViewModel page && page.SalesOrder != null)
            {
                // Every modal is popped first, one at a time and without animation, because Quit
                // acts on the order page underneath them.
                while (main.Navigation.ModalStack.Count > 0)
                    AppHost.Run(async () => await main.Navigation.PopModalAsync(false));
                Leave(page);
            }
        }

        /// <summary>
        /// A DIR order opened from the home page as after a licence pass (the new-order workflow's next
        /// step, answering the home page's own step), with the products tapped on the keyboard.
        /// </summary>
        static SalesOrderMainViewModel OpenOrder(UserActionViewModel home, params string[] products)
        {
            // Qualified with AppHost because this file has no static using for it.
            AppHost.StartBehindLicence(home, AppHost.SalesTypeNamed("DIR"));
            var page = AppHost.OrderPage();
            foreach (var name in products)
            {
                // The count is taken before the tap, and the wait requires both one more stored
                // line and a page row with that name, so the next tap starts from an up-to-date
                // page.
                int count = Lines(page).Length;
                AppHost.Tap(page.ProductItemHolderSelectedCommand, page.ProductPageHolder.ProductItemHolders.First(h => h.Name == name));
                AppHost.WaitFor(() => Lines(page).Length == count + 1 && page.SalesOrderDetails.Any(it => it.IsSalesOrderLine && it.SalesOrderLine.OriginalSalesOrderDetail.Name == name));
            }
            return page;
        }

        /// <summary>
        /// Reads the stored details of the order, blocking on Result, rather than the page's rows.
        /// </summary>
        static SalesOrderDetail[] Lines(SalesOrderMainViewModel page) =>
            ASSalesOrderDetailManager.GetSalesOrderDetailsAsync(page.SalesOrder).Result.ToArray();

        /// <summary>
        /// Last is used so that, when a name appears on several rows, the most recent row is taken.
        /// </summary>
        static SalesOrderItem Row(SalesOrderMainViewModel page, string name) =>
            page.SalesOrderDetails.Last(it => it.IsSalesOrderLine && it.SalesOrderLine.OriginalSalesOrderDetail.Name == name);

        static void Type(string value)
        {
            // Waits for the input dialog, sets its value on the main looper as the entry would,
            // and confirms.
            var input = AppHost.WaitForTop<InputDialogViewModel>();
            MainLooper.Invoke(() => input.Value = value);
            AppHost.Tap(input.OkCommand);
        }

        /// <summary>Leaves the order without keeping it (confirmed), back to the home page.</summary>
        static void Leave(SalesOrderMainViewModel page)
        {
            // Every dialog shown during Quit is answered yes, including the confirm to leave
            // without keeping; the answer is reset in finally even if the tap throws.
            UserDialogs.Answer = d => true;
            try { AppHost.Tap(page.Quit); } finally { UserDialogs.Answer = null; }
            AppHost.WaitForTop<UserActionViewModel>();
        }

        /// <summary>
        /// What the order page's send does once the machine check passes: the send workflow's next step,
        /// then the page's own step (the order left, or kept open as the server's).
        /// </summary>
        static void SendBehindCheck(SalesOrderMainViewModel page, bool sendToPreparation, int? levelToRequest, bool close)
        {
            // The merge mode comes from the order itself; levelToRequest null sends the whole
            // order, and the remaining arguments are passed as they stand.
            var vm = new _SendSyncSalesOrderToServerViewModel(page.OpSalesOrder, page.OpSalesOrder.MergeMode, sendToPreparation, levelToRequest, false, null, page);
            // The send step must complete with true before the page's own step may run.
            Assert.True(AppHost.Run(() => vm.SendStepAsync()));
            // Binds the page's non-public instance method SentStep by name; it must take one bool
            // and return void, or CreateDelegate throws.
            var sent = (Action<bool>)Delegate.CreateDelegate(typeof(Action<bool>), page, "SentStep");
            // close true leaves the order and brings back the home page; false keeps the order
            // open on the page.
            MainLooper.Invoke(() => sent(close));
            MainLooper.RunUntilIdle();
        }

        SalesOrderDetail[] OnServer(Guid salesOrderId)
        {
            // Returns null unless the order is among the server's active orders, so null means
            // either not stored or no longer active.
            lock (_host.Server.Store.Sync)
                return _host.Server.Store.GetActiveSalesOrders().Any(it => it.SalesOrderId == salesOrderId)
                    ? _host.Server.Store.GetSalesOrderObject(salesOrderId).SalesOrderDetails : null;
        }

        /// <summary>Waits for what a worker thread does (the background tasks), the main loop running meanwhile.</summary>
        static void WaitInBackground(Func<bool> condition)
        {
            // Allows 20 seconds in total; RunUntil runs the main loop for slices of up to 100 ms
            // and returns true once the condition holds, and the assert fails the test after the
            // deadline.
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (!MainLooper.RunUntil(condition, TimeSpan.FromMilliseconds(100)))
                Assert.True(DateTime.UtcNow < deadline, "timed out");
        }

        /// <summary>A server address where nothing answers.</summary>
        static string ClosedPort()
        {
            // Port 0 makes the system pick a free port; stopping the listener right away leaves
            // nothing listening there, so connections to it are refused.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "127.0.0.1:" + port;
        }

        /// <summary>
        /// Asks the app's own call for the active orders, rather than the store, to check what the
        /// terminal would list.
        /// </summary>
        static bool Listed(Guid salesOrderId) =>
            AppHost.Run(() => ASSalesOrderManager.GetActiveSalesOrdersAsync()).Any(it => it.SalesOrderId == salesOrderId);

        [Fact]
        public void LinesAreEditedOnTheOrderPage()
        {
            // Three lines are added so that quantity, removal and course moves each have a line to
            // act on.
            var page = OpenOrder(_host.Home(), "CAFE", "EAU MINERALE 50CL", "BIERE PRESSION 25CL");

            // The quantity dialog sets CAFE to 3, and Remove then takes one off, leaving 2.
            AppHost.Tap(page.ChangeQtySalesOrderDetailCommand, Row(page, "CAFE"));
            Type("3");
            AppHost.WaitFor(() => Lines(page).Single(d => d.Name == "CAFE").Qty == 3);
            AppHost.Tap(page.RemoveSalesOrderDetailCommand, Row(page, "CAFE"));
            AppHost.WaitFor(() => Lines(page).Single(d => d.Name == "CAFE").Qty == 2);
            // Delete drops the whole line, so the water no longer has any row.
            AppHost.Tap(page.DeleteSalesOrderDetailCommand, Row(page, "EAU MINERALE 50CL"));
            AppHost.WaitFor(() => !page.SalesOrderDetails.Any(it => it.IsSalesOrderLine && it.SalesOrderLine.OriginalSalesOrderDetail.Name == "EAU MINERALE 50CL"));

            // AddLevel on the beer row adds course 1; moving the beer forward gives it level 1,
            // and moving it back returns it to level 0.
            AppHost.Tap(page.AddLevelCommand, Row(page, "BIERE PRESSION 25CL"));
            AppHost.WaitFor(() => page.SalesOrderDetails.Any(it => it.IsSalesOrderDetailLevel && it.SalesOrderDetailLevel.Level == 1));
            AppHost.Tap(page.MoveToNextLevelCommand, Row(page, "BIERE PRESSION 25CL"));
            AppHost.WaitFor(() => Lines(page).Single(d => d.Name == "BIERE PRESSION 25CL").Level == 1);
            AppHost.Tap(page.MoveToPreviousLevelCommand, Row(page, "BIERE PRESSION 25CL"));
            AppHost.WaitFor(() => Lines(page).Single(d => d.Name == "BIERE PRESSION 25CL").Level == 0);

            // The guest count, the information text and the order name are each typed into their
            // own input dialog.
            AppHost.Tap(page.SelectGuestCountCommand);
            Type("4");
            AppHost.Tap(page.SelectInformationCommand);
            Type("ALLERGIE ARACHIDE");
            AppHost.Tap(page.SelectSalesOrderNameCommand);
            Type("DUPONT");
            // The price-type command is run with the current price type, and the order then
            // reports 1.
            AppHost.Tap(page.ChangePriceTypeCommand, page.CurrentPriceType);

            Assert.Equal(4, page.SalesOrder.GuestCount);
            Assert.Equal("ALLERGIE ARACHIDE", page.SalesOrder.Information);
            Assert.Equal("DUPONT", page.SalesOrder.Name);
            Assert.Equal(1, page.CurrentPriceType);
            // Two coffees at 1.8 plus one beer at 4.5: 3.6 + 4.5 = 8.1; the deleted water is not
            // counted.
            Assert.Equal(2 * 1.8m + 4.5m, page.SalesOrder.TotalDue);
            Leave(page);
        }
        [Fact]
        public void SendTapShowsTheMachineRefusal()
        {
            var page = OpenOrder(_host.Home(), "CAFE");
            UserDialogs.ClearShown();

            // The real send command runs the machine check, which refuses on this terminal.
            AppHost.Tap(page.SalesOrderSendCommand);

            AppHost.WaitFor(() => UserDialogs.LastAlert != null);
            Assert.Contains("activer cette machine", UserDialogs.LastAlert.Message);
            // The page stays on top, is not left busy, and nothing reached the server.
            Assert.Same(page, AppHost.Top.BindingContext);
            Assert.False(page.IsBusy);
            Assert.Null(OnServer(page.SalesOrder.SalesOrderId));
            Leave(page);
        }

        [Fact]
        public void SentOrderIsStoredOnTheServerPreparedAndListed()
        {
            var home = _host.Home();
            var page = OpenOrder(home, "CAFE", "BIERE PRESSION 25CL");
            var id = page.SalesOrder.SalesOrderId;
            // Prints is cleared under its own lock so that the check below can only match this
            // send's job.
            lock (PosServer.PosServerApp.Prints) PosServer.PosServerApp.Prints.Clear();

            // Sends to preparation and closes the order, which brings back the home page.
            SendBehindCheck(page, true, null, true);

            AppHost.WaitForTop<UserActionViewModel>();
            Assert.Null(Appx.Instance.CurrentOpSalesOrder);
            var lines = OnServer(id);
            Assert.Equal(new[] { "CAFE", "BIERE PRESSION 25CL" }, lines.Select(d => d.Name));
            // Every line of a sent order with no later course is marked InPreparation on the
            // server.
            Assert.All(lines, d => Assert.Equal((int)ESendStatus.InPreparation, d.SendStatus));
            Assert.True(Listed(id));
            // The server recorded a preparation print job for this order.
            lock (PosServer.PosServerApp.Prints)
                Assert.Contains(PosServer.PosServerApp.Prints, j => j.Kind == "Preparation" && j.SalesOrderId == id);
        }

        [Fact]
        public void NextCourseIsClaimedThenTheOrderIsHeld()
        {
            var page = OpenOrder(_host.Home(), "CAFE", "BIERE PRESSION 25CL");
            var id = page.SalesOrder.SalesOrderId;
            // With no row selected, the course is added after the order's last line.
            AppHost.Tap(page.AddLevelCommand);
            AppHost.Tap(page.MoveToNextLevelCommand, Row(page, "BIERE PRESSION 25CL"));
            AppHost.WaitFor(() => Lines(page).Single(d => d.Name == "BIERE PRESSION 25CL").Level == 1);

            // A send to preparation keeps the order open and marks the beer in course 1 as
            // Requested, not in preparation.
            SendBehindCheck(page, true, null, false);
            Assert.Same(page, AppHost.Top.BindingContext);
            Assert.Equal((int)ESendStatus.Requested, OnServer(id).Single(d => d.Name == "BIERE PRESSION 25CL").SendStatus);

            // "Reclamer" on the second course's line asks for its level.
            SendBehindCheck(page, true, Row(page, "BIERE PRESSION 25CL").SalesOrderLine.OriginalSalesOrderDetail.Level, false);
            Assert.Equal((int)ESendStatus.InPreparation, OnServer(id).Single(d => d.Name == "BIERE PRESSION 25CL").SendStatus);

            // The guest count is changed before a send without preparation that closes the order,
            // so the server gets the change.
            AppHost.Tap(page.SelectGuestCountCommand);
            Type("2");
            SendBehindCheck(page, false, null, true);
            AppHost.WaitForTop<UserActionViewModel>();
            lock (_host.Server.Store.Sync)
            {
                var order = _host.Server.Store.GetSalesOrder(id);
                Assert.Equal(2, order.GuestCount);
                // After the hold, the server order is edited by no machine, yet it is still listed
                // as active.
                Assert.Null(order.EditPosMachineName);
            }
            Assert.True(Listed(id));
        }

        [Fact]
        public void CancellingASentLineAsksForTheCodeAndRefusesAWrongOne()
        {
            // The options object is shared by the app, so both settings are saved here and
            // restored in finally.
            var options = ASPrimarySystemConfigurationStateManager.GetFunctionSecurityManager().Options;
            bool secured = options.IsChangeQtySecured;
            var check = options.ChangeQtyCheckEnum;
            try
            {
                options.IsChangeQtySecured = true;
                options.ChangeQtyCheckEnum = ESecurityCodeCheck.ManagerPassword;
                var page = OpenOrder(_host.Home(), "CAFE", "BIERE PRESSION 25CL");
                // The order is sent first, so that deleting a line cancels a line that is already
                // sent.
                SendBehindCheck(page, true, null, false);
                // Cleared so that LastToast can only come from the refused code.
                UserDialogs.ClearShown();

                AppHost.Tap(page.DeleteSalesOrderDetailCommand, Row(page, "CAFE"));
                // The manager code with "0" appended is a wrong code, so the cancellation is
                // refused with a toast.
                Type(options.ManagerCode + "0");
                AppHost.WaitFor(() => UserDialogs.LastToast != null);
                Assert.Equal("Code invalide", UserDialogs.LastToast.Message);
                // Summing covers every stored CAFE line; after the refusal the quantity is still
                // 1.
                Assert.Equal(1, Lines(page).Where(d => d.Name == "CAFE").Sum(d => d.Qty));

                AppHost.Tap(page.DeleteSalesOrderDetailCommand, Row(page, "CAFE"));
                Type(options.ManagerCode);
                // With the right code the CAFE quantity drops to 0.
                AppHost.WaitFor(() => Lines(page).Where(d => d.Name == "CAFE").Sum(d => d.Qty) == 0);

                // The sales code mode takes the sales code.
                options.ChangeQtyCheckEnum = ESecurityCodeCheck.CodeOfSales;
                AppHost.Tap(page.DeleteSalesOrderDetailCommand, Row(page, "BIERE PRESSION 25CL"));
                Type(options.SalesCode);
                AppHost.WaitFor(() => Lines(page).Where(d => d.Name == "BIERE PRESSION 25CL").Sum(d => d.Qty) == 0);
                Leave(page);
            }
            finally
            {
                options.IsChangeQtySecured = secured;
                options.ChangeQtyCheckEnum = check;
            }
        }

        [Fact]
        public void FailedSyncAsksToRetryAndARetryOnceTheServerAnswersStoresTheOrderStillHeld()
        {
            // The settings service is resolved here because the server address is changed during
            // the test.
            var settings = ViewModels.Base.ViewModelLocator.Resolve<Services.Settings.ISettingsService>();
            var page = OpenOrder(_host.Home(), "CAFE");
            var id = page.SalesOrder.SalesOrderId;
            System.Threading.Tasks.Task<bool?> sync = null;
            try
            {
                // Pointing the server address at a closed port makes the first sync attempt fail.
                settings.CarrePOSIp = ClosedPort();
                // The arguments are passed as they stand; the order stays open on this page
                // through the sync.
                var vm = new _SyncSalesOrderToServerViewModel(page.OpSalesOrder, false, page, true, null);
                // Started on the main looper and kept as a task, because the sync waits on the
                // retry dialog before it ends.
                MainLooper.Invoke(() => sync = vm.SyncStepAsync());
                var retry = AppHost.WaitForTop<DecountDialogViewModel>();
                Assert.Contains("Echec synchronisation", retry.Message);
                // The real address is restored before Retry is tapped, so the retry reaches the
                // server; finally restores it again if an assert fails first.
                settings.CarrePOSIp = _host.Server.ServerAddress;
                AppHost.Tap(retry.OkCommand);
            }
            finally
            {
                settings.CarrePOSIp = _host.Server.ServerAddress;
            }
            AppHost.WaitFor(() => sync.IsCompleted);
            // The retry succeeds: the order is stored, this terminal stays its editing machine,
            // and the page is still on top.
            Assert.True(sync.Result);
            Assert.Equal("CAFE", OnServer(id).Single().Name);
            lock (_host.Server.Store.Sync)
                Assert.Equal(ASPosMachineManager.GetCurrentPosMachineName(), _host.Server.Store.GetSalesOrder(id).EditPosMachineName);
            Assert.Same(page, AppHost.Top.BindingContext);
            Leave(page);
        }

        [Fact]
        public void SendWhileTheServerIsDownIsKeptAndSentOnceItAnswers()
        {
            var settings = ViewModels.Base.ViewModelLocator.Resolve<Services.Settings.ISettingsService>();
            var page = OpenOrder(_host.Home(), "CAFE");
            var id = page.SalesOrder.SalesOrderId;
            try
            {
                // With direct sync off, a send that cannot reach the server is queued as a
                // background task instead of failing.
                settings.UseDirectSyncMode = false;
                settings.CarrePOSIp = ClosedPort();

                SendBehindCheck(page, true, null, true);
                AppHost.WaitForTop<UserActionViewModel>();
                // Exactly one task is pending, and the server has not received the order yet.
                Assert.Equal(1, BGTaskManager.Instance.PendingCount);
                Assert.Null(OnServer(id));
            }
            finally
            {
                // Restoring the address and direct mode lets the queued task deliver the order
                // once the server answers.
                settings.CarrePOSIp = _host.Server.ServerAddress;
                settings.UseDirectSyncMode = true;
            }
            WaitInBackground(() => OnServer(id) != null);
            Assert.Equal("CAFE", OnServer(id).Single().Name);
            // The background queue empties once the task has delivered the order.
            WaitInBackground(() => BGTaskManager.Instance.PendingCount == 0);
        }
    }
}
