/*
 * Drives the new-order workflow through the app's view models as a user would: each test taps a
 * command through AppHost, waits for the expected dialog view model to reach the top, and then
 * checks the order page and its lines. A test starts either from the home page, through
 * StartBehindLicence with a sales type, or from a direct sale that NewDirectSale has already
 * opened. Every test that reaches an order page ends with Leave in a finally block, so the next
 * test in the shared "app" collection starts from home. A setting changed for one test, such as
 * the order mode or LIM, is saved first and put back afterwards. Unqualified calls such as
 * OrderPage, Line, Type, Leave and SalesTypeNamed resolve to AppHost through the static using.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Brimera.Objects;
using JalvoVan.Models;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using JalvoVan.ViewModels.Dialogs;
using Xunit;
using static JalvoVan.Tests.AppHost;
using MainLooper = Android.App.MainLooper;

namespace JalvoVan.Tests
{
    /// <summary>
    /// A new order from the home page (type, table, guests), then products added on the order page.
    /// The licence stand-in refuses: the tap shows the refusal, the rest begins behind the check.
    /// </summary>
    [Collection("app")]
    public class NewOrderTests
    {
        /// <summary>
        /// The running app fixture that xUnit injects for the "app" collection, so every test class
        /// in that collection drives the same app instance and must leave it on the home page.
        /// </summary>
        readonly AppHost _host;
        public NewOrderTests(AppHost host) { _host = host; }

        /// <summary>
        /// Resolved from ViewModelLocator on each access, so a change made here reaches the same
        /// service the view models read.
        /// </summary>
        static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>
        /// First throws when no tile on the current product page has the name, so a product missing
        /// from the page fails the test at once.
        /// </summary>
        static ProductItemHolder Tile(ProductPageHolder holder, string name) => holder.ProductItemHolders.First(h => h.Name == name);

        static ProductItemHolder Tile(IEnumerable<ProductItemHolder> holders, string name) => holders.First(h => h.Name == name);

        /// <summary>
        /// Switches to the named product page before picking the tile, because ProductPageHolder
        /// only holds the tiles of the current page; Single throws when no page, or more than one
        /// page, has that name.
        /// </summary>
        static void TapProduct(SalesOrderMainViewModel page, string pageName, string name)
        {
            AppHost.Tap(page.ProductPageTouchedCommand, page.ProductPages.Single(p => p.Name == pageName));
            AppHost.Tap(page.ProductItemHolderSelectedCommand, Tile(page.ProductPageHolder, name));
        }

        [Fact]
        public void NewOrderTapShowsTheLicenceRefusal()
        {
            var home = _host.Home();
            // Clears any earlier dialogs so that LastAlert can only come from this tap.
            UserDialogs.ClearShown();

            AppHost.Tap(home.OrderCommand);

            AppHost.WaitFor(() => UserDialogs.LastAlert != null);
            Assert.Contains("licence", UserDialogs.LastAlert.Message);
            // The home page is still on top and no order exists, which shows the refusal stopped
            // the workflow before anything was created.
            Assert.Same(home, AppHost.Top.BindingContext);
            Assert.Null(Appx.Instance.CurrentOpSalesOrder);
        }

        [Fact]
        public void TableOrderFromTheFloorPlanOpensTheOrderPageAndTakesAProduct()
        {
            var home = _host.Home();
            // The order mode is set to 0 only for the start call and is restored in finally even
            // when the start throws; the floor-plan dialog waited for next is what this test
            // expects the start to open in that mode.
            int orderMode = Settings.OrderMode;
            Settings.OrderMode = 0;
            try { StartBehindLicence(home, SalesTypeNamed("SP")); }
            finally { Settings.OrderMode = orderMode; }
            try
            {
                var map = AppHost.WaitForTop<SalesOrderMapDrawingDialogViewModel>();
                // Picks table T3 from the floor plan objects; Single fails if the plan has no
                // object with that name or has two of them.
                AppHost.Tap(map.SaleLocationObjectTouchedCommand, map.SalesLocationObjects.Single(o => o.Name == "T3"));
                var guests = AppHost.WaitForTop<GuestCountInputDialogViewModel>();
                // The guest count is passed as the string "3", and the order page later reports it
                // as the integer 3.
                AppHost.Tap(guests.GuestCountCommand, "3");

                var page = OrderPage();
                Assert.Equal("T3", page.SalesOrder.Name);
                Assert.Equal(3, page.SalesOrder.GuestCount);
                Assert.Equal("SP", page.SalesOrder.SalesTypeName);
                // The order page lists BOISSONS and CUISINE at first; the right command moves on
                // to a set holding only "PLATS (AUTO)", and the left command returns to BOISSONS
                // as the current page.
                Assert.Equal(new[] { "BOISSONS", "CUISINE" }, page.ProductPages.Select(p => p.Name));
                AppHost.Tap(page.RightProductPageCommand);
                Assert.Equal(new[] { "PLATS (AUTO)" }, page.ProductPages.Select(p => p.Name));
                AppHost.Tap(page.LeftProductPageCommand);
                Assert.Equal("BOISSONS", page.CurrentProductPage.Name);

                // The tile is read from ProductPageHolder after returning to BOISSONS, so the
                // drink is taken from that page.
                AppHost.Tap(page.ProductItemHolderSelectedCommand, Tile(page.ProductPageHolder, "COCA-COLA 33CL"));

                // Line, from AppHost, looks up the order's detail by name; the price 3.5 comes
                // from the product data.
                Assert.Equal(3.5m, Line("COCA-COLA 33CL").UnitPrice);
                // Checks the page's own rows as well as the stored line, so the view and the order
                // agree.
                Assert.Contains(page.SalesOrderDetails, i => i.IsSalesOrderLine && i.SalesOrderLine.OriginalSalesOrderDetail.Name == "COCA-COLA 33CL");
            }
            finally { Leave(); }
        }

        [Fact]
        public void TableNumberAndGuestCountCanSwitchTheOrderToLim()
        {
            var home = _host.Home();
            // LIM is forced on for this test and put back in finally after Leave.
            bool isLimEnabled = Settings.IsLimEnabled;
            Settings.IsLimEnabled = true;
            try
            {
                StartBehindLicence(home, SalesTypeNamed("TER"));
                // The table number "12" is typed into the plain input dialog that opens after the
                // TER start.
                Type(AppHost.WaitForTop<InputDialogViewModel>(), "12");
                var guests = AppHost.WaitForTop<GuestCountInputDialogViewModel>();
                // The LIM button on the guest dialog only shows while LIM is enabled, which is why
                // the setting is forced above.
                Assert.True(guests.IsLIMVisible);
                // LimOKCommand with "2" both sets the guest count and switches the sales type from
                // TER to LIM, as the assertions below show.
                AppHost.Tap(guests.LimOKCommand, "2");

                var page = OrderPage();
                Assert.Equal("12", page.SalesOrder.Name);
                Assert.Equal(2, page.SalesOrder.GuestCount);
                Assert.Equal("LIM", page.SalesOrder.SalesTypeName);
                Assert.True(page.IsLIM);
            }
            finally { Leave(); Settings.IsLimEnabled = isLimEnabled; }
        }

        [Fact]
        public void AnOrderKeptOnTheTerminalIsResumedWithItsLines()
        {
            // NewDirectSale opens an order page on a DIR sale, skipping the home-page start.
            var page = _host.NewDirectSale();
            try
            {
                TapProduct(page, "BOISSONS", "CAFE");
                // Called only for its lookup, so that the CAFE line is known to exist before the
                // order is captured.
                Line("CAFE");
                // Captured so that the resume choice below can be matched to this very object.
                var kept = Appx.Instance.CurrentOpSalesOrder;
                // The order page's last step after a send (CloseSalesOrder): the home page comes back
                // while the order is still kept on the terminal.
                MainLooper.Invoke(() => typeof(SalesOrderMainViewModel).GetMethod("CloseSalesOrder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(page, null));
                // Drains the work that the close queued on the main loop, so the home page is back
                // before the next start.
                MainLooper.RunUntilIdle();

                // resume: true makes the start offer the orders kept on the terminal as a choice
                // instead of creating a new one.
                StartBehindLicence(_host.Home(), SalesTypeNamed("DIR"), resume: true);
                var choice = AppHost.WaitForTop<ChoiceDialogViewModel>();
                // Tag holds the order object, so the choice is found by reference to the kept
                // order.
                AppHost.Tap(choice.ChoiceSelectedCommand, choice.Choices.Single(c => c.Tag == kept));

                page = OrderPage();
                // Assert.Same checks that the page resumed the same instance, not a new order
                // carrying the same lines.
                Assert.Same(kept, Appx.Instance.CurrentOpSalesOrder);
                Assert.Contains(page.SalesOrderDetails, i => i.IsSalesOrderLine && i.SalesOrderLine.OriginalSalesOrderDetail.Name == "CAFE");
            }
            finally { Leave(); }
        }

        [Fact]
        public void ProductsAskingTheirConfigurationOrPriceGetTheChosenOne()
        {
            var page = _host.NewDirectSale();
            try
            {
                Assert.Equal("DIR", page.SalesOrder.SalesTypeName);
                TapProduct(page, "BOISSONS", "VIN DU MOMENT");
                // A product with configurations opens the configuration list before any line is
                // added.
                var configurations = AppHost.WaitForTop<ProductConfigurationListDialogViewModel>();
                // The selection is set on the main looper, as a list view would set it, and OK
                // then reads it.
                MainLooper.Invoke(() => configurations.SelectedProductConfigurationLine = configurations.ProductConfigurationLines.Single(l => l.ProductConfigurationSizeName == "50CL"));
                AppHost.Tap(configurations.OkCommand);
                // The line name joins the product name with the chosen size and one more
                // configuration part.
                var wine = Line("VIN DU MOMENT-50CL-ROUGE");
                Assert.Equal(12.0m, wine.UnitPrice);
                // The chosen configuration's id is recorded on the line.
                Assert.Equal(Guid.Parse("90000000-0000-0000-0000-000000000003"), wine.ProductConfigurationId);

                TapProduct(page, "CUISINE", "PLAT DU JOUR");
                // The price is typed with a comma decimal separator, and "14,50" becomes 14.5 on
                // the line.
                Type(AppHost.WaitForTop<InputDialogViewModel>(), "14,50");
                Assert.Equal(14.5m, Line("PLAT DU JOUR").UnitPrice);
            }
            finally { Leave(); }
        }

        [Fact]
        public void ASetIsFilledPageByPage()
        {
            var page = _host.NewDirectSale();
            try
            {
                TapProduct(page, "CUISINE", "MENU DU JOUR");
                var set = AppHost.WaitForTop<SalesOrderSPSetViewModel>();
                // A set opens its own view model holding one product page per course, in this
                // order.
                Assert.Equal(new[] { "MENU - ENTREE", "MENU - PLAT", "MENU - DESSERT" }, set.ProductPages.Select(p => p.Name));
                // Every page of this set is required (an optional one is named "(...)"); the last
                // choice asks "Formule complète - Valider?", answered yes.
                UserDialogs.Answer = d => d.Kind == "Confirm" && d.Title == "Formule complète";
                // For each course the page and then the tile are selected on the main looper, and
                // the command is tapped with no parameter because it reads
                // SelectedProductItemHolder.
                foreach (var (pageName, product) in new[] { ("MENU - ENTREE", "SOUPE DU JOUR"), ("MENU - PLAT", "BURGER MAISON"), ("MENU - DESSERT", "TARTE TATIN") })
                {
                    MainLooper.Invoke(() => set.CurrentProductPage = set.ProductPages.Single(p => p.Name == pageName));
                    MainLooper.Invoke(() => set.SelectedProductItemHolder = Tile(set.ProductItemHolders, product));
                    AppHost.Tap(set.ProductItemHolderSelectedCommand);
                }

                // Waits for the order page to return once the confirm after the last course has
                // been answered.
                OrderPage();
                var menu = Line("MENU DU JOUR");
                // The set's sub-details keep the order in which the courses were picked.
                Assert.Equal(new[] { "SOUPE DU JOUR", "BURGER MAISON", "TARTE TATIN" }, menu.SalesOrderDetails.Select(d => d.Name));
            }
            finally { UserDialogs.Answer = null; Leave(); }
        }

        /// <summary>
        /// Matches either a top-level line or a detail item inside a set; since &amp;&amp; binds
        /// tighter than ||, each side of the || is a complete pair of type test and name test.
        /// </summary>
        static SalesOrderItem Row(IEnumerable<SalesOrderItem> items, string name) => items.First(i =>
            i.IsSalesOrderLine && i.SalesOrderLine.OriginalSalesOrderDetail.Name == name
            || i.IsSalesOrderDetailItem && i.SalesOrderDetailItem.OriginalSalesOrderDetail.Name == name);

        [Fact]
        public void ASetDishAsksItsRequiredCommentAndTakesASideDish()
        {
            var page = _host.NewDirectSale();
            try
            {
                TapProduct(page, "CUISINE", "MENU DU JOUR");
                var set = AppHost.WaitForTop<SalesOrderSPSetViewModel>();
                MainLooper.Invoke(() => set.CurrentProductPage = set.ProductPages.Single(p => p.Name == "MENU - PLAT"));
                MainLooper.Invoke(() => set.SelectedProductItemHolder = Tile(set.ProductItemHolders, "ENTRECOTE"));
                AppHost.Tap(set.ProductItemHolderSelectedCommand);

                // The cooking is required: the comment dialog closes itself once it has one.
                var comments = AppHost.WaitForTop<SalesOrderAdjectiveDialogViewModel>();
                // The dialog is not in free mode because the dish requires its cooking.
                Assert.False(comments.IsFreeMode);
                MainLooper.Invoke(() => comments.SelectedAdjective = comments.CurrentAdjectiveCategory.Adjectives.Single(a => a.Name == "A POINT"));
                // After the one required adjective is chosen, the dialog closes itself, and the
                // next wait shows the set back on top.
                AppHost.Tap(comments.AdjectiveSelectedCommand);
                AppHost.WaitForTop<SalesOrderSPSetViewModel>();

                // Row finds ENTRECOTE among the set's detail items, since it is not a top-level
                // line.
                AppHost.Tap(set.EditSideDishSalesOrderDetailCommand, Row(set.SalesOrderItems, "ENTRECOTE"));
                var sides = AppHost.WaitForTop<SalesOrderSideDishDialogViewModel>();
                MainLooper.Invoke(() => sides.SelectedProductItemHolder = Tile(sides.ProductItemHolders, "FRITES"));
                AppHost.Tap(sides.ProductItemHolderSelectedCommand);
                // OK is needed after picking FRITES; the pick alone leaves the side-dish dialog
                // open until the wait below.
                AppHost.Tap(sides.OkCommand);
                AppHost.WaitForTop<SalesOrderSPSetViewModel>();

                // The dish is reached through the set's line, and it carries both the adjective
                // and the side dish as children.
                var steak = Line("MENU DU JOUR").SalesOrderDetails.Single(d => d.Name == "ENTRECOTE");
                Assert.Equal(new[] { "A POINT" }, steak.SalesOrderDetailAdjectives.Select(a => a.Name));
                Assert.Equal(new[] { "FRITES" }, steak.SalesOrderDetails.Select(d => d.Name));
            }
            finally { Leave(); }
        }

        [Fact]
        public void ACompositionTakesItsElements()
        {
            var page = _host.NewDirectSale();
            try
            {
                TapProduct(page, "CUISINE", "SALADE COMPOSEE");
                var compo = AppHost.WaitForTop<SalesOrderCompoViewModel>();
                // Each element is selected and then added with one tap, so the composition keeps
                // the tapping order.
                foreach (var product in new[] { "TOMATES", "THON", "AVOCAT" })
                {
                    MainLooper.Invoke(() => compo.SelectedProductItemHolder = Tile(compo.ProductItemHolders, product));
                    AppHost.Tap(compo.ProductItemHolderSelectedCommand);
                }

                // Waits for the order page to return once the composition is complete.
                OrderPage();
                var salad = Line("SALADE COMPOSEE");
                Assert.Equal(new[] { "TOMATES", "THON", "AVOCAT" }, salad.SalesOrderDetails.Select(d => d.Name));
            }
            finally { Leave(); }
        }

        [Fact]
        public void CommentsAreAddedToALineWithPrefixAndFreeText()
        {
            var page = _host.NewDirectSale();
            try
            {
                TapProduct(page, "BOISSONS", "COCA-COLA 33CL");
                Line("COCA-COLA 33CL");
                // The order holds one line, so the first line row is the drink.
                AppHost.Tap(page.EditAdjectivesCommand, page.SalesOrderDetails.First(i => i.IsSalesOrderLine));
                var comments = AppHost.WaitForTop<SalesOrderAdjectiveDialogViewModel>();
                // A drink opens the adjective dialog on the BOISSON category.
                Assert.Equal("BOISSON", comments.CurrentAdjectiveCategory.Category);
                // The prefix and the adjective are set in one main-looper call before the command
                // is run, and they are combined into one adjective, "SANS GLACONS".
                MainLooper.Invoke(() =>
                {
                    comments.SelectedAdjectivePrefix = comments.AdjectivePrefixes.Single(p => p.Name == "SANS");
                    comments.SelectedAdjective = comments.CurrentAdjectiveCategory.Adjectives.Single(a => a.Name == "GLACONS");
                });
                AppHost.Tap(comments.AdjectiveSelectedCommand);
                // Free text goes through the input dialog, after which the adjective dialog is
                // back on top and is closed with OK.
                AppHost.Tap(comments.AddFreeAdjectiveCommand);
                Type(AppHost.WaitForTop<InputDialogViewModel>(), "BIEN FRAIS");
                AppHost.WaitForTop<SalesOrderAdjectiveDialogViewModel>();
                AppHost.Tap(comments.OkCommand);

                OrderPage();
                // The adjectives keep their order: the chosen one first, then the free text.
                Assert.Equal(new[] { "SANS GLACONS", "BIEN FRAIS" }, Line("COCA-COLA 33CL").SalesOrderDetailAdjectives.Select(a => a.Name));
            }
            finally { Leave(); }
        }
    }
}
