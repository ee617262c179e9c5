/*
 * Checks the rules that the app's order, configuration, licence, naming, payment, sales-type,
 * payment-terminal and routing code keeps, calling the same static managers and services the
 * screens call. Each test first brings up the home page through the shared fixture. It then
 * changes shared state, such as the in-memory order list, settings, config dates or the terminal
 * session, and puts that state back in a finally block, because every test in the "app" collection
 * sees the same singleton instance and settings. Small helpers run async manager calls to
 * completion with AppHost.Run, reach non-public static methods by reflection and record the
 * addresses requests go to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Services;
using JalvoVan.Services.Dependency;
using JalvoVan.Services.RequestProvider;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels.Base;
using Xunit;
using OpSalesOrder = JalvoVan.Models.Appx.OpData.OpSalesOrder;

namespace JalvoVan.Tests
{
    /// <summary>
    /// The rules the app's models and services hold for the jobs, called as the screens call them:
    /// an order edited offline, its totals and the orders kept in memory, the config expiry, the
    /// licence refusal, order names, the payment and sales types offered, the Nepting session and
    /// the routes of the active orders.
    /// </summary>
    [Collection("app")]
    public class ModelRulesTests
    {
        /// <summary>
        /// The fixture shared by the "app" collection; Home() on it shows the home page that every
        /// test starts from.
        /// </summary>
        readonly AppHost _host;
        public ModelRulesTests(AppHost host) { _host = host; }

        /// <summary>
        /// Resolved again on each access, so the tests read and write the same settings object the
        /// app itself uses.
        /// </summary>
        static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>
        /// The name must exist in the loaded configuration's sales-type cache; "DIR", "SP", "LIM",
        /// "TER" and "BAR" are used below.
        /// </summary>
        static SalesType SalesTypeNamed(string name) => Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(name);

        /// <summary>
        /// Single throws when no product, or more than one, has the name, so the product names used
        /// here must be unique in the catalogue.
        /// </summary>
        static Guid ProductId(string name) => Appx.Instance.Ref.Products.ProductCache.GetInstances().Single(p => p.Name == name).ProductId;

        /// <summary>A new DIR order kept on the terminal, as the new-order workflow's last step makes it.</summary>
        static OpSalesOrder NewOfflineOrder()
        {
            // The first six of the 32 hex digits of a new Guid make the name unique, so the lookup
            // by name in the first test finds only this order.
            var order = ASSalesOrderManager.NewSalesOrderOffline(SalesTypeNamed("DIR"), null, null, null, "REGLES-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // Registered under its id in the in-memory order list so the offline managers find it;
            // each test removes it by the same id in its finally block.
            var op = new OpSalesOrder { SalesOrder = order, MergeMode = EMergeMode.New };
            // Add throws if the id is already present; each call gets a fresh order id, so this
            // does not happen.
            Appx.Instance.Op.SalesOrders.Add(order.SalesOrderId, op);
            return op;
        }

        /// <summary>
        /// Waits for the offline add and returns the root line; qty defaults to 1, and an
        /// adjective, when given, is attached to the line.
        /// </summary>
        static SalesOrderDetail Add(SalesOrder order, string product, decimal price, double qty = 1, string adjective = null) =>
            AppHost.Run(() => ASSalesOrderDetailManager.AddProductToSalesOrderOfflineAsync(order, ProductId(product), price, null, 0, qty, 0, null, adjective, null, null, null)).RootSalesOrderDetail;

        /// <summary>A choice on a page of a set, as the set pages add it.</summary>
        static SalesOrderDetail Choice(SalesOrder order, SalesOrderDetail set, string product, int page, decimal price, bool replace) =>
            AppHost.Run(() => ASSalesOrderDetailManager.AddDetailToSalesOrderDetail(order, set, set, ProductId(product), SalesOrderDetail.ITEMS_COUNT_IS_ELEMENT_DETAIL_SET,
                price, null, 0, set.Qty, 0, page, replace, null, null, null, null)).SalesOrderDetail;

        /// <summary>
        /// ToArray takes a snapshot, so each call shows the lines as they stand at that moment.
        /// </summary>
        static SalesOrderDetail[] Lines(SalesOrder order) => AppHost.Run(() => ASSalesOrderDetailManager.GetSalesOrderDetailsAsync(order)).ToArray();

        /// <summary>
        /// Looks up a non-public static method by name; if none matches, GetMethod returns null and
        /// the Invoke call then throws, failing the test here.
        /// </summary>
        static object Internal(Type type, string method, params object[] args) =>
            type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        [Fact]
        public void LinesAddedOfflineMergeUntilCustomizedAndTheOrderKeptInMemoryCountsThem()
        {
            _host.Home();
            var op = NewOfflineOrder();
            var order = op.SalesOrder;
            try
            {
                // The base quantity is read first, because other orders already in memory may hold
                // coffee; later checks are made relative to it.
                double inMemory = ASSalesOrderDetailManager.GetNewQtyInMemory(ProductId("CAFE"));
                var cafe = Add(order, "CAFE", 1.8m);
                // The same product at the same price merges into the existing line: 1 + 2 gives
                // the 3 checked next.
                Assert.Same(cafe, Add(order, "CAFE", 1.8m, 2));
                Assert.Equal(3, cafe.Qty);
                // A comment makes the line customized: the same product then takes a line of its own.
                var beer = Add(order, "BIERE PRESSION 25CL", 4.5m, adjective: "SANS MOUSSE");
                // The adjective alone is enough to mark the line customized.
                Assert.True(beer.IsCustomized);
                Assert.Equal(new[] { "SANS MOUSSE" }, beer.SalesOrderDetailAdjectives.Select(a => a.Name));
                // A plain beer does not merge into the customized one and gets a new line.
                Assert.NotSame(beer, Add(order, "BIERE PRESSION 25CL", 4.5m));

                // Three lines: the coffee line with 3 units, the customized beer and the plain
                // beer.
                Assert.Equal(3, Lines(order).Length);
                // 3 × 1.8 + 2 × 4.5 = 5.4 + 9 = 14.4.
                Assert.Equal(3 * 1.8m + 2 * 4.5m, order.TotalDue);
                // Each line's tax is included at its own rate (coffee 10 %, beer 20 %).
                Assert.Equal(Math.Round(5.4m * 0.1m / 1.1m + 9m * 0.2m / 1.2m, 6), Math.Round(order.TaxAmount, 6));
                // Five units wait to be sent: 3 coffees and the 2 beers.
                Assert.Equal(5, order.SalesOrderDetailCountToSend);
                Assert.Equal(ESalesStatus.BEING_PREPARED, order.Status);
                // The in-memory count for the product grows by this order's 3 coffees.
                Assert.Equal(inMemory + 3, ASSalesOrderDetailManager.GetNewQtyInMemory(ProductId("CAFE")));

                // Kept on the terminal and found by its name, until its cache is cleared with its lines.
                Assert.Same(op, ((OpSalesOrder[])Internal(typeof(ASSalesOrderManager), "GetOpSalesOrdersByNameOffline", order.Name)).Single());
                // Clearing the cache drops both the order and its lines, so the lookup returns
                // null and no lines remain.
                Internal(typeof(ASSalesOrderManager), "ClearCacheOffline", order.SalesOrderId);
                Assert.Null(Internal(typeof(ASSalesOrderManager), "GetOpSalesOrderOffline", order.SalesOrderId));
                Assert.Empty(Lines(order));
                // With the order gone, the in-memory quantity falls back to its base.
                Assert.Equal(inMemory, ASSalesOrderDetailManager.GetNewQtyInMemory(ProductId("CAFE")));
            }
            finally { Appx.Instance.Op.SalesOrders.Remove(order.SalesOrderId); }
        }

        [Fact]
        public void ASentLineLoweredIsCancelledByANegativeLineAndACopyAtTheNewQuantity()
        {
            _host.Home();
            var op = NewOfflineOrder();
            var order = op.SalesOrder;
            try
            {
                var beer = Add(order, "BIERE PRESSION 25CL", 4.5m, 3);
                // As the server sends a line back once it went to preparation.
                beer.SendStatus = (int)ESendStatus.InPreparation;
                beer.Status = ESalesStatus.Processing;

                // Lowering a line that has already been sent leaves it as it is and adds the lines
                // that make up the change.
                var result = AppHost.Run(() => ASSalesOrderDetailManager.ChangeQtySalesOrderDetailAsync(order, beer, 1, true));

                Assert.Equal(3, beer.Qty);
                var negative = result.NegativeRootSalesOrderDetail;
                // The cancelling line carries −3, points back at the original line, has reason
                // "QTE" and is not yet sent (status 0).
                Assert.Equal((-3d, (Guid?)beer.SalesOrderDetailId, "QTE", 0), (negative.Qty, negative.CancelledSalesOrderDetailId, negative.NegativeReason, negative.SendStatus));
                // The copy carries the new quantity of 1 and is also unsent.
                Assert.Equal((1d, 0), (result.RootSalesOrderDetail.Qty, result.RootSalesOrderDetail.SendStatus));
                Assert.Equal(3, Lines(order).Length);
                // 3 × 4.5 − 3 × 4.5 + 1 × 4.5 = 4.5.
                Assert.Equal(4.5m, order.TotalDue);
                // 4 to send: 3 units from the cancelling line and 1 from the copy.
                Assert.Equal(4, order.SalesOrderDetailCountToSend);
                // The change is logged as a single machine event carrying its operation code and
                // the current user's login.
                var evt = Assert.Single(op.PosMachineEvents);
                Assert.Equal(("325", "PAUL"), (evt.OperationCode, evt.UserLogin));
            }
            finally { Appx.Instance.Op.SalesOrders.Remove(order.SalesOrderId); }
        }

        [Fact]
        public void ASetTakesOneChoicePerPageASwappedChoiceReplacesItsPageAndARemovedOneLeavesTheSet()
        {
            _host.Home();
            var op = NewOfflineOrder();
            var order = op.SalesOrder;
            try
            {
                var menu = Add(order, "MENU DU JOUR", 19.9m);
                // The menu's items count carries the set flag, and the menu offers three pages of
                // choices.
                Assert.True(SalesOrderDetail.ItemsCountHasSetFlag(menu.ItemsCount));
                Assert.Equal(3, menu.NbOfChoiceInSet);

                Choice(order, menu, "SOUPE DU JOUR", 1, 0m, false);
                // With replace set to true, a second choice on page 1 takes the soup's place; its
                // 1.5 surcharge is added to the total.
                Choice(order, menu, "SALADE CESAR", 1, 1.5m, true);
                var burger = Choice(order, menu, "BURGER MAISON", 2, 0m, false);

                // Choices hang under the menu as element details rather than as order lines, which
                // is why the next check finds the menu as the only line.
                Assert.Equal(new[] { "SALADE CESAR", "BURGER MAISON" }, menu.SalesOrderDetails.Select(d => d.Name));
                Assert.All(menu.SalesOrderDetails, d => Assert.True(d.ParentSalesOrderDetailId == menu.SalesOrderDetailId && SalesOrderDetail.ItemsCountHasSetElementDetailFlag(d.ItemsCount)));
                Assert.Same(menu, Assert.Single(Lines(order)));
                Assert.Equal(19.9m + 1.5m, order.TotalDue);
                // One set; the two choices are the 2 units to send, and the menu adds none.
                Assert.Equal((1, 2d), (order.SetCount, order.SalesOrderDetailCountToSend));

                // Deleting a choice removes it from the set and keeps the set itself.
                AppHost.Run(() => ASSalesOrderDetailManager.DeleteSalesOrderDetailOfflineAsync(order, burger));
                Assert.Equal(new[] { "SALADE CESAR" }, menu.SalesOrderDetails.Select(d => d.Name));
                Assert.Equal(1d, order.SalesOrderDetailCountToSend);
            }
            finally { Appx.Instance.Op.SalesOrders.Remove(order.SalesOrderId); }
        }

        [Fact]
        public void TheConfigExpiresAfterItsHoursAndTheVersionDateStillFindsNoValidLicence()
        {
            _host.Home();
            try
            {
                // The argument shifts the config's age in hours: at −25 it counts as expired for a
                // 24-hour validity but not for a 26-hour one.
                Appx.Instance.IgnoreConfigObjectExpiration(-25);
                Assert.True(Appx.Instance.IsConfigObjectExpired(24));
                Assert.False(Appx.Instance.IsConfigObjectExpired(26));
                // Shifted 2 hours ahead, the config is not expired even with a validity of 0.
                Appx.Instance.IgnoreConfigObjectExpiration(2);
                Assert.False(Appx.Instance.IsConfigObjectExpired(0));
            }
            finally { Appx.Instance.IgnoreConfigObjectExpiration(0); }

            Assert.Equal(new DateTime(2024, 7, 1), Appx.Instance.MobileVersionDate);
            // A registered terminal, refused by its licence (new orders and cash-in, then every send).
            Assert.NotNull(ASPosMachineManager.GetCurrent());
            // The extended check at the version date fails, and so does the plain licence check,
            // even though the terminal is registered.
            Assert.False((bool)Internal(typeof(ASPosMachineManager), "IsExtendedLicenceValid", Appx.Instance.MobileVersionDate));
            Assert.False((bool)Internal(typeof(ASPosMachineManager), "IsValid"));
        }

        [Fact]
        public void OrderNamesCountFromOneEachDayAndALimOrderTakesTheLogin()
        {
            _host.Home();
            var s = Settings;
            var saved = (s.SalesOrderIndex, s.ResetSalesOrderIndexDay);
            try
            {
                // Last reset the day before (a day begins at 5 am).
                s.ResetSalesOrderIndexDay = DateTime.Now.AddHours(-5).AddDays(-1).Day;
                // Set to 7 to show the daily reset: the first name takes 1, not 8.
                s.SalesOrderIndex = 7;
                var pos = ASPosMachineManager.GetCurrent().PosMachineIndex;

                // DIR and SP names are the terminal index, a dash and the day's counter.
                Assert.Equal($"{pos}-1", ASPosMachineManager.ComputeDefaultSalesOrderName(SalesTypeNamed("DIR")));
                Assert.Equal($"{pos}-2", ASPosMachineManager.ComputeDefaultSalesOrderName(SalesTypeNamed("SP")));
                // A LIM order uses the current login followed by the counter.
                Assert.Equal("PAUL3", ASPosMachineManager.ComputeDefaultSalesOrderName(SalesTypeNamed("LIM")));
                // After three names the stored index is 4, the next number to hand out.
                Assert.Equal(4, s.SalesOrderIndex);
            }
            finally { (s.SalesOrderIndex, s.ResetSalesOrderIndexDay) = saved; }
        }

        [Fact]
        public void CustomPaymentTypesKeepTheirOrderAmongTheUsableOnesElseAllAreOfferedCashFirst()
        {
            _host.Home();
            var s = Settings;
            var saved = s.CustomPaymentTypes;
            try
            {
                // Reads, through reflection, the list of usable types the payment screen is
                // offered.
                string[] Offered() => ((List<PaymentType>)Internal(typeof(ASPaymentTypeManager), "GetCustomPaymentTypes")).Select(t => t.Type).ToArray();
                // An empty setting offers every usable type, cash first: ESP, CB, CHQ, TR.
                s.CustomPaymentTypes = "";
                Assert.Equal(new[] { "ESP", "CB", "CHQ", "TR" }, Offered());
                s.CustomPaymentTypes = "TR,CB";
                // Types that are listed and usable keep the order they are listed in.
                Assert.Equal(new[] { "TR", "CB" }, Offered());
                s.CustomPaymentTypes = "XX";
                // A list with no usable type falls back to offering all of them.
                Assert.Equal(new[] { "ESP", "CB", "CHQ", "TR" }, Offered());
            }
            finally { s.CustomPaymentTypes = saved; }
        }

        [Fact]
        public void DefaultSalesTypesKeepThePadTypesChosenElseDir()
        {
            _host.Home();
            var s = Settings;
            var saved = s.DefaultSalesTypeName;
            try
            {
                string[] Defaults() => ASSalesTypeManager.GetDefaultSalesTypes().Select(t => t.Name).ToArray();
                s.DefaultSalesTypeName = "";
                // The single default stays DIR whatever the setting holds.
                Assert.Equal("DIR", ASSalesTypeManager.GetDefaultSalesType().Name);
                Assert.Equal(new[] { "DIR" }, Defaults());
                // The unknown name XX is dropped and TER is kept.
                s.DefaultSalesTypeName = "XX,TER";
                Assert.Equal("DIR", ASSalesTypeManager.GetDefaultSalesType().Name);
                Assert.Equal(new[] { "TER" }, Defaults());
                // LIM is no type of the pad's screens.
                s.DefaultSalesTypeName = "LIM,SP,BAR";
                // LIM is dropped, and SP and BAR keep the order they were listed in.
                Assert.Equal(new[] { "SP", "BAR" }, Defaults());
                // The codes are sorted by their position in PadSalesTypeCodes, so the check does
                // not depend on the order the manager returns them in.
                Assert.Equal(new[] { "DIR", "BAR", "SP", "TER" }, ASSalesTypeManager.GetSalesTypesForPad().Select(t => t.Code).OrderBy(c => Array.IndexOf(SalesType.PadSalesTypeCodes, c)).ToArray());
            }
            finally { s.DefaultSalesTypeName = saved; }
        }

        /// <summary>
        /// Builds the fake activity result that carries the given string extras.
        /// </summary>
        static Intent Answer(params (string key, string value)[] extras)
        {
            var intent = new Intent();
            foreach (var (key, value) in extras) intent.PutExtra(key, value);
            return intent;
        }

        /// <summary>Calls the Nepting step of the payment manager and waits for the terminal app's answer.</summary>
        static void Nepting<TResponse>(string method, params object[] args)
        {
            bool answered = false;
            // The callback is appended as the last argument, and it flips the flag the wait below
            // polls.
            var all = args.Append((Action<TResponse>)(_ => answered = true)).ToArray();
            // Run on the main looper, like the screens' own calls.
            Android.App.MainLooper.Invoke(() => Internal(typeof(ASPaymentServiceManager), method, all));
            AppHost.WaitFor(() => answered);
        }

        [Fact]
        public void NeptingAsksForALogoutAfterADayOrWithOfflineTransactionsAndOnlyASuccessfulLogoutEndsTheSession()
        {
            _host.Home();
            // Read by the lambda at each call, so changing it later changes the next logout
            // answer.
            string logoutStatus = "0";
            // One request code gets a successful answer with a token, another gets the logout
            // status held above, and any other code is cancelled.
            Activity.ResultFor = (intent, code) =>
                code == 8888 ? (Result.Ok, Answer(("GLOBAL_STATUS", "1"), ("TOKEN", "TK-9"), ("OFFLINE_TRS_COUNT", "0"), ("MERCHANT_LABEL", Appx.Instance.ConfigBusinessName)))
                : code == 8889 ? (Result.Ok, Answer(("GLOBAL_STATUS", logoutStatus), ("OFFLINE_TRS_COUNT", "0")))
                : (Result.Canceled, null);
            try
            {
                // A login returns the token and a zero offline count.
                Nepting<NeptingLoginResponse>("NeptingLogIn", "PAUL");
                Assert.True(Appx.Instance.IsNeptingLogged);
                Assert.False(Appx.Instance.IsNeptingShouldLogout);
                // A session a day and a minute old asks for a logout.
                Appx.Instance.NeptingLoggedDate = DateTime.Now.AddDays(-1).AddMinutes(-1);
                Assert.True(Appx.Instance.IsNeptingShouldLogout);
                Appx.Instance.NeptingLoggedDate = DateTime.Now;
                // Offline transactions still pending also ask for a logout, even for a fresh
                // session.
                Appx.Instance.NeptingOfflineTrsCount = "2";
                Assert.True(Appx.Instance.IsNeptingShouldLogout);

                // With status "0" the logout leaves the session, token and count as they were.
                Nepting<NeptingLogoutResponse>("NeptingLogout");
                Assert.Equal((true, "TK-9", "2"), (Appx.Instance.IsNeptingLogged, Appx.Instance.NeptingToken, Appx.Instance.NeptingOfflineTrsCount));
                logoutStatus = "1";
                // With status "1" the session ends; the token is cleared and the count is taken
                // from the answer.
                Nepting<NeptingLogoutResponse>("NeptingLogout");
                Assert.Equal((false, (string)null, "0"), (Appx.Instance.IsNeptingLogged, Appx.Instance.NeptingToken, Appx.Instance.NeptingOfflineTrsCount));
                Assert.False(Appx.Instance.IsNeptingShouldLogout);
            }
            finally
            {
                // Clears the fake answers and the session state so that later tests start logged
                // out.
                Activity.ResultFor = null;
                Appx.Instance.IsNeptingLogged = false;
                Appx.Instance.NeptingToken = Appx.Instance.NeptingOfflineTrsCount = null;
                Appx.Instance.NeptingLoggedDate = null;
            }
        }

        /// <summary>The app's request provider, noting each address it is asked for.</summary>
        class Recorder : IRequestProvider
        {
            readonly IRequestProvider _inner;
            public readonly List<string> Uris = new List<string>();
            public Recorder(IRequestProvider inner) { _inner = inner; }
            /// <summary>
            /// Locked because requests may come from several threads; the address is noted before
            /// the call, so it is recorded even when the call throws.
            /// </summary>
            T Note<T>(string uri, Func<T> call) { lock (Uris) Uris.Add(uri); return call(); }
            public Task<TResult> GetTestAsync<TResult>(string uri) => Note(uri, () => _inner.GetTestAsync<TResult>(uri));
            public Task<TResult> GetFastTimeOutAsync<TResult>(string uri) => Note(uri, () => _inner.GetFastTimeOutAsync<TResult>(uri));
            public Task<TResult> GetLongTimeOutAsync<TResult>(string uri) => Note(uri, () => _inner.GetLongTimeOutAsync<TResult>(uri));
            public Task<TResult> GetAsync<TResult>(string uri) => Note(uri, () => _inner.GetAsync<TResult>(uri));
            public Task<TResult> PostAsync<TResult>(string uri, object data) => Note(uri, () => _inner.PostAsync<TResult>(uri, data));
            public Task<TResult> PostFastTimeOutAsync<TResult>(string uri, object data) => Note(uri, () => _inner.PostFastTimeOutAsync<TResult>(uri, data));
            public Task<TResult> PutAsync<TResult>(string uri, object data) => Note(uri, () => _inner.PutAsync<TResult>(uri, data));
            public Task DeleteAsync(string uri) => Note(uri, () => _inner.DeleteAsync(uri));
            /// <summary>
            /// Passed through without recording, as it carries no address.
            /// </summary>
            public void RefreshHttpClients() => _inner.RefreshHttpClients();
        }

        /// <summary>
        /// Fetches the configuration from the store; a null version reloads it unchanged, which the
        /// finally block below uses to restore it.
        /// </summary>
        static void LoadConfig(string version)
        {
            var config = AppHost.Run(() => ViewModelLocator.Resolve<IConfigDataStore>().GetConfigObjectAsync());
            if (version != null) config.Version = version;
            Appx.Instance.LoadConfigObject(config);
        }

        [Fact]
        public void ActiveOrdersComeByTheRouteOfTheServerVersionAndOnlyThoseOfThePadTypes()
        {
            _host.Home();
            // A separate service built on the recorder, so that the address of each of its
            // requests is captured.
            var recorder = new Recorder(ViewModelLocator.Resolve<IRequestProvider>());
            var service = new OrderService(recorder, Settings);
            // Two orders whose type name and code disagree: the filter's field decides which one comes back.
            var made = new List<SalesOrder>();
            // Creates the order on the server with its type name and code swapped, so the result
            // shows which field the filter reads.
            Guid ServerOrder(string typeName, string typeCode)
            {
                var order = ASSalesOrderManager.NewSalesOrderOffline(SalesTypeNamed("DIR"), null, null, null, "ROUTE-" + typeName);
                (order.SalesTypeName, order.SalesTypeCode) = (typeName, typeCode);
                made.Add(order);
                return AppHost.Run(() => service.NewSalesOrderAsync(order)).SalesOrder.SalesOrderId;
            }
            var padName = ServerOrder("DIR", "LIM");
            var padCode = ServerOrder("LIM", "DIR");
            (string route, bool byName, bool byCode) Active()
            {
                var ids = AppHost.Run(() => service.GetActiveSalesOrdersAsync()).Select(o => o.SalesOrderId).ToList();
                // The route is the last path segment of the most recently recorded address.
                return (recorder.Uris.Last().Split('/').Last(), ids.Contains(padName), ids.Contains(padCode));
            }
            try
            {
                Assert.Equal("4.4.2407.106", Appx.Instance.Version);
                // At the starting version, orders are filtered by type code, so only the order
                // with code DIR comes back.
                Assert.Equal(("ActiveSalesOrdersForMobile", false, true), Active());
                // Versions compare part by part as numbers: 4.10 is above 4.4.
                LoadConfig("4.10.0.1");
                Assert.Equal(("ActiveSalesOrdersForMobile", false, true), Active());
                LoadConfig("4.4.2201.1");
                // 4.4.2201.1 is below the starting version and filters by type name.
                Assert.Equal(("ActiveSalesOrdersForMobile", true, false), Active());
                LoadConfig("3.3.16.1");
                Assert.Equal(("ActiveSalesOrders", true, false), Active());
                // The older route is built directly on the configured endpoint.
                Assert.Equal(Settings.CarrePOSEndpoint + "/ActiveSalesOrders", recorder.Uris.Last());
            }
            finally
            {
                LoadConfig(null);
                ASPosMachineManager.GetCurrent();
                // The two orders are cancelled, so that they leave the lists of the other tests.
                foreach (var order in made)
                {
                    order.IsCancelled = true;
                    // Each order is posted back as cancelled so that it drops out of the active
                    // lists other tests read.
                    AppHost.Run(() => service.PostSalesOrderMobileObjectAsync(new SalesOrderMobileObject { SalesOrder = order }));
                }
            }
        }
    }
}
