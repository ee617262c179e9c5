/*
 * Tests drive the app's order-taking and cash-in view models on the main looper of the shared
 * AppHost and check what they show or refuse. Helpers build the preconditions. OrderOnServer sends
 * an order to the host's server, PickOrder starts the cash-in workflow for a named order, and
 * OpenCashIn opens the cash-in dialog for a fresh order. Every test returns the app to its home
 * screen or a closed dialog, and restores the settings it changes. Because the host and settings
 * are shared across the "app" collection, that cleanup is what lets the next test start from a
 * known state.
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
using JalvoVan.ViewModels.Dialogs;
using JalvoVan.Views.Orders;
using Xamarin.Forms;
using Xunit;
using MainLooper = Android.App.MainLooper;
using OpSalesOrder = JalvoVan.Models.Appx.OpData.OpSalesOrder;

namespace JalvoVan.Tests
{
    /// <summary>
    /// The rules the order-taking and cash-in screens rest on: the product grid's paging, a
    /// composition's count, split amounts, the cash-in keypad and its refusals, the card
    /// transaction request and a payment app that does not answer, an order held by another terminal.
    /// </summary>
    [Collection("app")]
    public class ScreenRulesTests
    {
        /// <summary>
        /// The fixture is shared by every test in the "app" collection, so each test starts by
        /// calling Home on it and leaves the screens and settings as it found them.
        /// </summary>
        readonly AppHost _host;
        public ScreenRulesTests(AppHost host) { _host = host; }

        /// <summary>
        /// Resolved from the locator on every read, so tests always reach the instance the app
        /// itself uses.
        /// </summary>
        static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();
        static INavigationService Navigation => ViewModelLocator.Resolve<INavigationService>();

        /// <summary>
        /// Single throws when no cached product or more than one has the name, so a typo in a
        /// product name fails the test here.
        /// </summary>
        static Product ProductNamed(string name) => Appx.Instance.Ref.Products.ProductCache.GetInstances().Single(p => p.Name == name);

        /// <summary>An SP order sent to the server (the send workflow's step after its machine check).</summary>
        static Guid OrderOnServer(UserActionViewModel home, string name, int guests, params (string product, double qty)[] lines)
        {
            // AppHost.Run carries the async work to completion and hands back its result, the new
            // order's id.
            return AppHost.Run(async () =>
            {
                var sp = Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance("SP");
                // Builds an SP order offline with the given guest count and name, and marks it as
                // new for merging when sent.
                var op = new OpSalesOrder { SalesOrder = ASSalesOrderManager.NewSalesOrderOffline(sp, null, guests, null, name), MergeMode = EMergeMode.New };
                // Registered in the app's operation list before any line is added, under the id
                // the send step will use.
                Appx.Instance.Op.SalesOrders.Add(op.SalesOrder.SalesOrderId, op);
                foreach (var (productName, qty) in lines)
                {
                    var product = ProductNamed(productName);
                    var added = await ASSalesOrderDetailManager.AddProductToSalesOrderOfflineAsync(op.SalesOrder, product.ProductId, product.StandardUnitSellPrice,
                        null, 0, qty, 1, null, null, null, null, null);
                    // The add call returns an updated order, so it replaces the held one; the next
                    // line and the send then see all previous lines.
                    op.SalesOrder = added.SalesOrder;
                }
                // Runs only the send step of the send workflow; a false result fails the test
                // before any cash-in is tried.
                Assert.True(await new _SendSyncSalesOrderToServerViewModel(op, EMergeMode.New, true, null, false, null, home).SendStepAsync());
                return op.SalesOrder.SalesOrderId;
            });
        }

        /// <summary>The cash-in workflow's step after its licence checks, the order typed on the keypad.</summary>
        static void PickOrder(UserActionViewModel home, string name)
        {
            // Clearing shown dialogs first means LastToast and LastAlert checked afterwards come
            // from this pick only.
            UserDialogs.ClearShown();
            // Binds the home view model's CashInSalesOrderStep method by name as the workflow's
            // answer callback; CreateDelegate throws if no method of that name matches the
            // signature.
            var answer = (Action<bool, OpSalesOrder>)Delegate.CreateDelegate(typeof(Action<bool, OpSalesOrder>), home, "CashInSalesOrderStep");
            // Enters the workflow at its user-rights step, on the main looper.
            MainLooper.Invoke(() => new _CashInViewModel().UserRightsStep(answer));
            var pending = AppHost.WaitForTop<PendingSalesOrdersDialogViewModel>();
            // Waits until the pending orders list is loaded and idle, so the name typed next is
            // matched against the loaded list.
            AppHost.WaitFor(() => pending.Items != null && !pending.IsBusy);
            // Each character of the name is one keypad tap, then OK asks for the typed value.
            foreach (var c in name)
                AppHost.Tap(pending.CharCommand, c.ToString());
            AppHost.Tap(pending.OkFromValueCommand);
        }

        /// <summary>Pumps until the condition holds; on a time-out says what is on screen.</summary>
        static void Until(Func<bool> condition)
        {
            // RunUntil may stop at the ten-second limit with the condition still false; the
            // assertion re-checks it and lists the top binding context and every shown dialog
            // message.
            MainLooper.RunUntil(condition, TimeSpan.FromSeconds(10));
            Assert.True(condition(), $"on top: {AppHost.Top?.BindingContext}, shown: {string.Join(" | ", UserDialogs.Shown.Select(d => d.Message))}");
        }

        /// <summary>
        /// In these tests "I" leads to the by-items split dialog and "S" to the guest-share split
        /// dialog; Single throws if the dialog offers no choice with that value or more than one.
        /// </summary>
        static void Choose(string way)
        {
            Until(() => AppHost.Top?.BindingContext is ChoiceDialogViewModel);
            var choice = (ChoiceDialogViewModel)AppHost.Top.BindingContext;
            AppHost.Tap(choice.ChoiceSelectedCommand, choice.Choices.Single(c => c.Value == way));
        }

        /// <summary>The cash-in dialog opened for an amount of a new order, as the split dialogs open it.</summary>
        static SalesOrderCashInPartialViewModel OpenCashIn(decimal amount, Action<bool?> answered)
        {
            var dir = Appx.Instance.Ref.SalesTypes.SalesTypeCacheByName.GetInstance("DIR");
            // Each call makes a new DIR order, so payments from an earlier dialog never carry
            // over.
            var order = ASSalesOrderManager.NewSalesOrderOffline(dir, null, null, null, "REGLE-" + amount);
            MainLooper.Invoke(() => Navigation.ShowDialogAsync<SalesOrderCashInPartialViewModel>(
                new SalesOrderCashInPartialDialogConfig { SalesOrder = order, TargetTotalPayment = amount },
                async (ok, vm) => { await Navigation.CloseDialogAsync(true); answered(ok); }));
            return AppHost.WaitForTop<SalesOrderCashInPartialViewModel>();
        }

        static void Keys(SalesOrderCashInPartialViewModel cashIn, params string[] keys)
        {
            foreach (var k in keys)
                AppHost.Tap(cashIn.CharCommand, k);
        }

        static void TapType(SalesOrderCashInPartialViewModel cashIn, string type)
        {
            var tile = cashIn.PaymentTypes.Single(it => it.PaymentType.Type == type);
            // The tap passes the tile with its index in the list, as a list selection does.
            AppHost.Tap(cashIn.PaymentTypeSelectedCommand, new SelectedItemChangedEventArgs(tile, cashIn.PaymentTypes.IndexOf(tile)));
        }

        [Fact]
        public void TheProductGridShowsItsPageRowsAtTheirPlaceAndPagesThroughThem()
        {
            _host.Home();
            // Rows and columns are read below as ProductItemHolderMatrix[row, column].
            var holder = new ProductPageHolder(10, 5);
            // The page filled from a product category (its alias "Plats"): a new row per sub-category.
            MainLooper.Invoke(() => holder.ProductPage = ASProductPageManager.GetProductPage(Guid.Parse("60000000-0000-0000-0000-000000000003")));
            // Gives the name shown in the cell at row r and column c.
            Func<int, int, string> cell = (r, c) => holder.ProductItemHolderMatrix[r, c].Name;
            // The first column holds one product per row; ENTRECOTE shares row 3 with COTE DE
            // BOEUF AU KG.
            Assert.Equal(new[] { "BURGER MAISON", "PLAT DU JOUR", "SALADE COMPOSEE", "COTE DE BOEUF AU KG" }, Enumerable.Range(0, 4).Select(r => cell(r, 0)));
            Assert.Equal("ENTRECOTE", cell(3, 1));
            // The order by index is row by row, so ENTRECOTE comes after the last first-column
            // item.
            Assert.Equal(new[] { "BURGER MAISON", "PLAT DU JOUR", "SALADE COMPOSEE", "COTE DE BOEUF AU KG", "ENTRECOTE" },
                holder.GetProductItemHoldersOrderByIndex(true).Select(h => h.Name));
            Assert.Equal(22m, holder.ProductItemHolderMatrix[3, 1].UnitPrice);
            // Everything fits on one page: the maximum index is 0, there is no page up or down,
            // and the page count is 1.
            Assert.Equal((0, false, false, 1), (holder.MaxPageIndex, holder.HasUpPage, holder.HasDownPage, holder.PageCount));

            // Inside a set the grid shows the set price.
            MainLooper.Invoke(() => holder.CurrentPriceType = PriceTypeMode.COMPO.Id);
            // The same cell reads 22 at the normal price and 3 under the COMPO price type.
            Assert.Equal(3m, holder.ProductItemHolderMatrix[3, 1].UnitPrice);

            // A page further down holds none of these rows; the same page given again keeps it.
            MainLooper.Invoke(() => holder.CurrentPageIndex = 1);
            // Every holder is empty on page 1, and an up page is now offered.
            Assert.All(holder.ProductItemHolders, h => Assert.Null(h.ProductItem));
            Assert.True(holder.HasUpPage);
            MainLooper.Invoke(() => holder.ProductPage = holder.ProductPage);
            // Setting the page that is already shown leaves the index at 1.
            Assert.Equal(1, holder.CurrentPageIndex);

            // Another page starts again at its first rows.
            MainLooper.Invoke(() => holder.ProductPage = ASProductPageManager.GetProductPage(Guid.Parse("60000000-0000-0000-0000-000000000001")));
            Assert.Equal(0, holder.CurrentPageIndex);
            // The first row of the other page has four products and an empty fifth cell.
            Assert.Equal(new[] { "COCA-COLA 33CL", "EAU MINERALE 50CL", "CAFE", "BIERE PRESSION 25CL", null }, Enumerable.Range(0, 5).Select(c => cell(0, c)));
            Assert.Equal("VIN DU MOMENT", cell(1, 0));
        }

        [Fact]
        public void ACompositionIsNotValidatedUntilItHasItsCountOfElements()
        {
            var home = _host.Home();
            AppHost.StartBehindLicence(home, AppHost.SalesTypeNamed("DIR"));
            var page = AppHost.WaitForTop<SalesOrderMainViewModel>();
            try
            {
                AppHost.Tap(page.ProductPageTouchedCommand, page.ProductPages.Single(p => p.Name == "CUISINE"));
                // Touching a composed product opens its composition dialog on top of the order
                // screen.
                AppHost.Tap(page.ProductItemHolderSelectedCommand, page.ProductPageHolder.ProductItemHolders.First(h => h.Name == "SALADE COMPOSEE"));
                var compo = AppHost.WaitForTop<SalesOrderCompoViewModel>();

                UserDialogs.ClearShown();
                AppHost.Tap(compo.OkCommand);
                // OK with no element chosen is refused with a toast counting the missing elements,
                // 3, and the dialog stays on top.
                Assert.Equal("IL MANQUE 3 ELEMENTS", UserDialogs.LastToast?.Message);
                Assert.Same(compo, AppHost.Top.BindingContext);

                MainLooper.Invoke(() => compo.SelectedProductItemHolder = compo.ProductItemHolders.First(h => h.Name == "TOMATES"));
                AppHost.Tap(compo.ProductItemHolderSelectedCommand);
                // The choice is processed asynchronously; OK is tapped only once commands are
                // enabled again.
                AppHost.WaitFor(() => compo.IsCommandEnabled);
                AppHost.Tap(compo.OkCommand);
                // One element chosen, TOMATES, takes the count from 3 to 2, and OK is still
                // refused.
                Assert.Equal("IL MANQUE 2 ELEMENTS", UserDialogs.LastToast?.Message);
                Assert.Same(compo, AppHost.Top.BindingContext);
            }
            finally
            {
                var main = Xamarin.Forms.Application.Current.MainPage;
                // Pops every modal without animation so that Quit is tapped on the order screen
                // itself.
                while (main.Navigation.ModalStack.Count > 0)
                    AppHost.Run(async () => { await main.Navigation.PopModalAsync(false); return true; });
                // Answers yes to any confirmation Quit asks; the answer is reset even if the tap
                // throws.
                UserDialogs.Answer = d => true;
                try { AppHost.Tap(page.Quit); } finally { UserDialogs.Answer = null; }
                AppHost.WaitForTop<UserActionViewModel>();
            }
        }

        [Fact]
        public void SplitDialogsPriceEachUnitAndSumTheSelectionAndTheGuestShareStaysWithinTheGuests()
        {
            var home = _host.Home();
            // The order total is 3 × 1.8 + 22 = 27.4 for 2 guests.
            OrderOnServer(home, "R41", 2, ("CAFE", 3), ("ENTRECOTE", 1));

            // By items: one item per unit, the selection's amount is their sum; none selected, none paid.
            PickOrder(home, "R41");
            Choose("I");
            var byItems = AppHost.WaitForTop<SalesOrderCashInSplitViewModel>();
            // Three coffees become three unit items, each at 1.8.
            Assert.Equal(new[] { 1.8m, 1.8m, 1.8m, 22m }, byItems.Items.Select(it => it.Price).OrderBy(p => p));
            var coffees = byItems.Items.Where(it => it.Price == 1.8m).Take(2).ToArray();
            // Selection is set and then refreshed explicitly, as the list would do, so the totals
            // are recomputed.
            MainLooper.Invoke(() => { byItems.SelectedItems = coffees; byItems.RefreshSelectedItems(coffees); });
            Assert.Equal(3.6m, byItems.TotalValue);
            // Two coffees give 1.8 + 1.8 = 3.6; the remainder stays at the order's 27.4, since
            // nothing has been paid yet.
            Assert.Equal(27.4m, byItems.TotalRemaining);
            UserDialogs.ClearShown();
            MainLooper.Invoke(() => byItems.SelectedItems = null);
            AppHost.Tap(byItems.CashInCommand);
            // Cash-in with no selection only shows a toast and keeps the split dialog open.
            Assert.Equal("Choisir des articles", UserDialogs.LastToast?.Message);
            Assert.Same(byItems, AppHost.Top.BindingContext);
            AppHost.Tap(byItems.CancelCommand);
            AppHost.WaitForTop<UserActionViewModel>();

            // By guest share: the same unit items; the share starts at one guest, never beyond the guests nor below none.
            PickOrder(home, "R41");
            Choose("S");
            var split = AppHost.WaitForTop<SalesOrderSplitViewModel>();
            Assert.Equal(new[] { 1.8m, 1.8m, 1.8m, 22m }, split.Items.Select(it => it.Price).OrderBy(p => p));
            Assert.Equal(1, split.GuestCountPart);
            AppHost.Tap(split.GuestCountPartPlusCommand);
            AppHost.Tap(split.GuestCountPartPlusCommand);
            // The share starts at 1, and two plus taps stop at the order's 2 guests.
            Assert.Equal(2, split.GuestCountPart);
            for (int i = 0; i < 3; i++)
                AppHost.Tap(split.GuestCountPartMinusCommand);
            // Three minus taps from 2 stop at 0.
            Assert.Equal(0, split.GuestCountPart);
            var selected = split.Items.Where(it => it.Price == 1.8m).Take(2).Concat(split.Items.Where(it => it.Price == 22m)).ToArray();
            MainLooper.Invoke(() => { split.SelectedItems = selected; split.RefreshSelectedItems(selected); });
            // Two coffees and the entrecote give 1.8 + 1.8 + 22 = 25.6.
            Assert.Equal(25.6m, split.TotalValue);
            AppHost.Tap(split.CancelCommand);
            AppHost.WaitForTop<UserActionViewModel>();
        }

        [Fact]
        public void CashInKeypadTakesOneSeparatorAndRefusesANonCashAmountOverTheRemainderWithoutTips()
        {
            _host.Home();
            // The tip setting is saved and switched off, so an amount over what is due cannot be
            // taken as a tip.
            bool tips = Settings.IsTipVisible;
            Settings.IsTipVisible = false;
            bool? result = null;
            try
            {
                var cashIn = OpenCashIn(18.75m, ok => result = ok);
                var sep = cashIn.DecimalSeparator;
                // The second separator is ignored: 2, separator, separator, 5 gives "2" +
                // separator + "5".
                Keys(cashIn, "2", sep, sep, "5");
                Assert.Equal("2" + sep + "5", cashIn.Value);
                AppHost.Tap(cashIn.BackSpaceCharCommand);
                AppHost.Tap(cashIn.BackSpaceCharCommand);
                // Two backspaces leave "2"; toggling the sign gives "-2", and toggling again gives
                // "2", to which "0" adds to make "20".
                AppHost.Tap(cashIn.ToggleSignCommand);
                Assert.Equal("-2", cashIn.Value);
                AppHost.Tap(cashIn.ToggleSignCommand);
                Keys(cashIn, "0");

                // Over what is due: a card is refused (no tips), cash gives the change.
                UserDialogs.ClearShown();
                TapType(cashIn, "CB");
                // With 20 typed against 18.75 due, a card is refused, no payment is recorded and
                // the typed amount is kept.
                Assert.Equal("Montant supérieur au reste à payer", UserDialogs.LastToast?.Message);
                Assert.Empty(cashIn.SalesOrderPayments);
                Assert.Equal("20", cashIn.Value);
                TapType(cashIn, "ESP");
                AppHost.WaitFor(() => result != null);
                Assert.True(result);
                Assert.Equal(("ESP", 20m), (cashIn.SalesOrderPayments.Single().Type, cashIn.SalesOrderPayments.Single().TotalValue));
                // Cash takes the whole 20 and closes the dialog with true; the change is 20 −
                // 18.75 = 1.25.
                Assert.Equal(1.25m, cashIn.FinalMoneyBackValue);

                // A keypad amount that is no number is asked again.
                result = null;
                cashIn = OpenCashIn(5m, ok => result = ok);
                // A lone separator cannot be read as an amount, so the cheque tap asks for one and
                // records nothing.
                Keys(cashIn, sep);
                UserDialogs.ClearShown();
                TapType(cashIn, "CHQ");
                Assert.Equal("Saisir un montant", UserDialogs.LastToast?.Message);
                Assert.Empty(cashIn.SalesOrderPayments);
                AppHost.Tap(cashIn.CancelCommand);
                AppHost.WaitFor(() => result != null);
                Assert.False(result);
            }
            finally
            {
                Settings.IsTipVisible = tips;
            }
        }

        [Fact]
        public void ACardTransactionAsksForCentsInEurosAndStaysPendingWhileThePaymentAppDoesNotAnswer()
        {
            _host.Home();
            bool tips = Settings.IsTipVisible;
            // With tips shown, 20 typed against 18.75 due makes a card request with a tip, 20 −
            // 18.75 = 1.25.
            Settings.IsTipVisible = true;
            Settings.IsCarrePAY = Appx.Instance.IsCarrePAY = true;
            Settings.SelectedPaymentService = (int)EPaymentService.Nepting;
            Settings.PayUsePaymentService = true;
            Appx.Instance.IsCarrePAYWithNepting = true;
            try
            {
                // The hook answers only request code 8888, with Ok and an intent carrying a
                // status, a token and the business name as merchant label; every other request,
                // 8890 among them, gets no answer.
                Activity.ResultFor = (intent, code) =>
                {
                    if (code != 8888)
                        return null; // the payment app never answers
                    var login = new Intent();
                    login.PutExtra("GLOBAL_STATUS", "1");
                    login.PutExtra("TOKEN", "TK-9");
                    login.PutExtra("MERCHANT_LABEL", Appx.Instance.ConfigBusinessName);
                    return (Result.Ok, login);
                };
                // Starts are counted from here, so starts made earlier by the shared host do not
                // count.
                var started = _host.Activity.StartedForResult.Count;
                bool? result = null;
                var cashIn = OpenCashIn(18.75m, ok => result = ok);
                Keys(cashIn, "2", "0");
                TapType(cashIn, "CB");
                AppHost.WaitFor(() => _host.Activity.StartedForResult.Any(it => it.requestCode == 8890));

                var request = _host.Activity.StartedForResult.Single(it => it.requestCode == 8890).intent;
                // Amounts go as whole cents in strings: 18.75 becomes "1875" and the 1.25 tip
                // becomes "125", with fraction digits "2" and an eligible amount of "0".
                Assert.Equal(("1875", "125", "978", "EUR", "2", "0"), (request.GetStringExtra("AMOUNT"), request.GetStringExtra("TIPS_AMOUNT"),
                    request.GetStringExtra("CURRENCY_CODE"), request.GetStringExtra("CURRENCY_ALPHA"), request.GetStringExtra("CURRENCY_FRACTION"),
                    request.GetStringExtra("LUNCH_VOUCHER_ELIGIBLE_AMOUNT")));

                // No answer: nothing is paid, the dialog waits and neither a new tap nor cancel goes through.
                MainLooper.RunUntilIdle();
                Assert.True(cashIn.IsBusy);
                Assert.Empty(cashIn.SalesOrderPayments);
                Assert.Equal(18.75m, cashIn.TotalRemaining);
                TapType(cashIn, "CB");
                AppHost.Tap(cashIn.CancelCommand);
                // The repeat tap and the cancel add no starts: two were made in all since the
                // count was taken, none after the first CB tap.
                Assert.Equal(2, _host.Activity.StartedForResult.Count - started);
                Assert.Null(result);
                // The cancel did not close the dialog: its callback never ran and the dialog is
                // still on top.
                Assert.Same(cashIn, AppHost.Top.BindingContext);

                // The app answers at last without paying: the order stays unpaid and can be left.
                UserDialogs.ClearShown();
                // A Canceled result with no data ends the wait with a "Paiement non abouti" alert
                // and no payment.
                _host.Activity.SendActivityResult(8890, Result.Canceled, null);
                AppHost.WaitFor(() => !cashIn.IsBusy);
                Assert.StartsWith("Paiement non abouti", UserDialogs.LastAlert?.Message);
                Assert.Empty(cashIn.SalesOrderPayments);

                // A cancel whose answer carries no extras ends the same way.
                UserDialogs.ClearShown();
                started = _host.Activity.StartedForResult.Count;
                Keys(cashIn, "5");
                TapType(cashIn, "CB");
                AppHost.WaitFor(() => _host.Activity.StartedForResult.Count > started);
                // A Canceled result with an empty intent gives the same alert and still no
                // payment.
                _host.Activity.SendActivityResult(8890, Result.Canceled, new Intent());
                AppHost.WaitFor(() => !cashIn.IsBusy);
                Assert.StartsWith("Paiement non abouti", UserDialogs.LastAlert?.Message);
                Assert.Empty(cashIn.SalesOrderPayments);
                // After the failed attempts the dialog can still be cancelled, and the callback
                // gets false.
                AppHost.Tap(cashIn.CancelCommand);
                AppHost.WaitFor(() => result != null);
                Assert.False(result);
            }
            finally
            {
                // Removes the result hook and turns the payment switches and login state off, with
                // tips back to their saved value, so later tests do not start a payment app.
                Activity.ResultFor = null;
                Settings.IsTipVisible = tips;
                Settings.PayUsePaymentService = false;
                Settings.SelectedPaymentService = (int)EPaymentService.None;
                Settings.IsCarrePAY = false;
                Appx.Instance.IsCarrePAY = Appx.Instance.IsCarrePAYWithNepting = Appx.Instance.IsCarrePAYWithYavin = false;
                Appx.Instance.IsNeptingLogged = false;
                Appx.Instance.NeptingToken = null;
            }
        }

        [Fact]
        public void AnOrderHeldByAnotherTerminalIsNotCashedIn()
        {
            var home = _host.Home();
            var id = OrderOnServer(home, "R42", 1, ("CAFE", 1));
            // Another terminal opens it first, through the app's own call.
            var other = AppHost.Run(() => ASSalesOrderManager.BeginEditSalesOrderAsync(new SalesOrder { SalesOrderId = id, Name = "R42" }, "MARIE", "TERMINAL-2"));
            Assert.Equal("TERMINAL-2", other.SalesOrder.EditPosMachineName);

            PickOrder(home, "R42");
            Until(() => UserDialogs.LastAlert != null);
            // The alert names the machine holding the order.
            Assert.Contains("est en cours de modification sur TERMINAL-2", UserDialogs.LastAlert.Message);
            // The workflow goes back to home without offering a split choice and without making
            // this order current.
            AppHost.WaitFor(() => AppHost.Top.BindingContext == home);
            Assert.Null(AppHost.Shown<ChoiceDialogViewModel>());
            Assert.False(Appx.Instance.CurrentOpSalesOrder?.SalesOrder.SalesOrderId == id);
            // The server store is read under its Sync lock; the order is still held by TERMINAL-2
            // after the refused cash-in.
            lock (_host.Server.Store.Sync)
                Assert.Equal("TERMINAL-2", _host.Server.Store.GetSalesOrder(id).EditPosMachineName);
        }
    }
}
