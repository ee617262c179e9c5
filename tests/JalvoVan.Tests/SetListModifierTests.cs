/*
 * xUnit tests that drive the app's view models through the shared AppHost, adding products that
 * need more than one tap. Each test opens a direct sale, taps page and tile commands, and answers
 * whichever dialog view model comes on top, found by Top. It then checks the order lines through
 * Line or Lines. Property changes go through MainLooper.Invoke and are followed by RunUntilIdle or
 * a Top wait, so their effects have run before anything is asserted. Every test ends with Leave in
 * a finally block, and the set-list tests also put back the terminal's set mode.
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
    /// Adding products beyond the plain tile: a set filled in the set list with a product's options,
    /// a tile opening a sub page, a weighed product, a comment with a [param]. Orders begin behind
    /// the licence check, as in NewOrderTests.
    /// </summary>
    [Collection("app")]
    public class SetListModifierTests
    {
        /// <summary>
        /// The fixture of the "app" collection, given by xUnit to each test; tests in one
        /// collection don't run in parallel, so they share the app in turn.
        /// </summary>
        readonly AppHost _host;
        public SetListModifierTests(AppHost host) { _host = host; }

        /// <summary>
        /// Resolved at each use through ViewModelLocator, so tests read and write the settings
        /// service the view models themselves use.
        /// </summary>
        static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>Waits for the page of T on top; on a time-out says what is shown instead.</summary>
        static T Top<T>() where T : class
        {
            // Top may still be null before any page is shown; the null check makes the wait
            // condition false then rather than throwing.
            Func<bool> shown = () => AppHost.Top?.BindingContext is T;
            // RunUntil stops after ten seconds even if the page never came; the assert below then
            // fails.
            MainLooper.RunUntil(shown, TimeSpan.FromSeconds(10));
            // The message gives the page on top and the last toast and alert, which usually tell
            // why the expected page didn't open.
            Assert.True(shown(), $"on top: {AppHost.Top.BindingContext}, last toast: {UserDialogs.LastToast?.Message}, last alert: {UserDialogs.LastAlert?.Message}");
            return (T)AppHost.Top.BindingContext;
        }

        /// <summary>
        /// Exact name match; First throws if the list has no tile of that name.
        /// </summary>
        static ProductItemHolder Tile(IEnumerable<ProductItemHolder> holders, string name) => holders.First(h => h.Name == name);

        /// <summary>
        /// The holder is the command parameter, as a tap on the tile in the view passes it.
        /// </summary>
        static void TapTile(SalesOrderMainViewModel page, string name) => AppHost.Tap(page.ProductItemHolderSelectedCommand, Tile(page.ProductPageHolder.ProductItemHolders, name));

        // Selecting an item in a list (SelectedItem two-way) is the tap: the list's
        // SelectionChangedCommand runs the add.

        /// <summary>
        /// In all-sets-at-once mode, a direct sale where MENU DU JOUR is tapped (the set list opens
        /// on it), then the steps; the mode is restored and the order left.
        /// </summary>
        void WithAMenuInTheSetList(Action<SalesOrderMainViewModel> steps)
        {
            // The terminal's setting first (the server's data file says one set at a time).
            int setMode = Settings.SetMode;
            // Set before the sale opens, so tapping the set tile opens the list view; the finally
            // block restores it even when the steps fail.
            Settings.SetMode = (int)ESetMode.AllSameTime;
            try
            {
                var page = _host.NewDirectSale();
                // CUISINE must be the current page, as the tiles are looked up in the current
                // page's holders.
                AppHost.Tap(page.ProductPageTouchedCommand, page.ProductPages.Single(p => p.Name == "CUISINE"));
                TapTile(page, "MENU DU JOUR");
                steps(page);
            }
            finally { Settings.SetMode = setMode; Leave(); }
        }

        [Fact]
        public void InAllSetsAtOnceModeASetIsFilledInTheSetListWithTheBurgerOptions()
        {
            WithAMenuInTheSetList(page =>
            {
                // The set list opens on the set line just added.
                var set = Top<SalesOrderSPSetWithListViewModel>();
                Assert.Equal("MENU DU JOUR", set.SelectedSetSalesOrderDetail.Name);

                // Setting the page and the selected tile is what the bindings do, so it runs on
                // the main looper.
                MainLooper.Invoke(() => set.CurrentProductPage = set.ProductPages.Single(p => p.Name == "MENU - PLAT"));
                MainLooper.Invoke(() => set.SelectedProductItemHolder = Tile(set.ProductItemHolders, "BURGER MAISON"));
                MainLooper.RunUntilIdle();
                // The burger has options, so choosing it opens the options view on its SUPPLEMENTS
                // page.
                var options = Top<SalesOrderDetailModifierViewModel>();
                Assert.Equal("SUPPLEMENTS", options.SelectedProductModifierModel.ProductModifier.PageName);
                AppHost.Tap(options.PlusSalesOrderDetailQtyCommand, options.SelectedProductModifierModel.ModifierSalesOrderDetailModels.Single(m => m.Name == "BACON"));
                // Next step closes the options and goes back to the set list.
                AppHost.Tap(options.NextStepCommand);
                Top<SalesOrderSPSetWithListViewModel>();

                // The dessert page is optional: once the starter is in, the set can be validated.
                MainLooper.Invoke(() => set.CurrentProductPage = set.ProductPages.Single(p => p.Name == "MENU - ENTREE"));
                MainLooper.Invoke(() => set.SelectedProductItemHolder = Tile(set.ProductItemHolders, "SOUPE DU JOUR"));
                MainLooper.RunUntilIdle();
                // Dish and starter are in; the dessert page is optional, so validation is already
                // allowed.
                Assert.Equal("VALIDATION POSSIBLE", set.ValidationMessage);
                AppHost.Tap(set.OkCommand);

                Top<SalesOrderMainViewModel>();
                var menu = Line("MENU DU JOUR");
                // Names are sorted so the order of the set's lines doesn't matter.
                Assert.Equal(new[] { "BURGER MAISON", "SOUPE DU JOUR" }, menu.SalesOrderDetails.Select(d => d.Name).OrderBy(n => n));
                // The option sits under the burger, not under the set.
                Assert.Equal(new[] { "BACON" }, menu.SalesOrderDetails.Single(d => d.Name == "BURGER MAISON").SalesOrderDetails.Select(d => d.Name));
            });
        }

        [Fact]
        public void InTheSetListACancelledSideDishStillShowsTheDishAndTheQuantityGoesToTheSelectedSet()
        {
            WithAMenuInTheSetList(page =>
            {
                // Quitting keeps the first set line in the order; tapping the tile again adds a
                // second one.
                AppHost.Tap(Top<SalesOrderSPSetWithListViewModel>().QuitCommand);
                Top<SalesOrderMainViewModel>();
                TapTile(page, "MENU DU JOUR");
                var set = Top<SalesOrderSPSetWithListViewModel>();
                // Sorted by order date: menus[0] is the first set, menus[1] the one just added,
                // which the list opened on.
                var menus = Lines.Where(d => d.Name == "MENU DU JOUR").OrderBy(d => d.OrderDate).ToArray();
                Assert.Equal(menus[1].SalesOrderDetailId, set.SelectedSetSalesOrderDetail.SalesOrderDetailId);

                // The steak asks its cooking, then its side dish, which is cancelled: the steak stays.
                MainLooper.Invoke(() => set.CurrentProductPage = set.ProductPages.Single(p => p.Name == "MENU - PLAT"));
                MainLooper.Invoke(() => set.SelectedProductItemHolder = Tile(set.ProductItemHolders, "ENTRECOTE"));
                MainLooper.RunUntilIdle();
                // The steak first asks its cooking in the comments dialog.
                var comments = Top<SalesOrderAdjectiveDialogViewModel>();
                MainLooper.Invoke(() => comments.SelectedAdjective = comments.CurrentAdjectiveCategory.Adjectives.Single(a => a.Name == "A POINT"));
                AppHost.Tap(comments.AdjectiveSelectedCommand);
                // Cancelling the side-dish dialog must not remove the steak from the set.
                AppHost.Tap(Top<SalesOrderSideDishDialogViewModel>().CancelCommand);
                Top<SalesOrderSPSetWithListViewModel>();
                Assert.Contains(set.SalesOrderItems, i => i.IsSalesOrderLine && i.SalesOrderLine.OriginalSalesOrderDetail.Name == "ENTRECOTE");

                // The other set is picked: its quantity is changed, not the one the dialog opened on.
                AppHost.Tap(set.NextCommand);
                Assert.Equal(menus[0].SalesOrderDetailId, set.SelectedSetSalesOrderDetail.SalesOrderDetailId);
                AppHost.Tap(set.SetQtyCommand);
                Type(Top<InputDialogViewModel>(), "2");
                MainLooper.RunUntilIdle();
                // The first set now has quantity 2 and the later one keeps 1, so the change went
                // to the set selected with Next.
                Assert.Equal(new[] { 2d, 1d }, Lines.Where(d => d.Name == "MENU DU JOUR").OrderBy(d => d.OrderDate).Select(d => d.Qty));
            });
        }

        [Fact]
        public void ATileLinkedToAPageShowsThatPage()
        {
            var page = _host.NewDirectSale();
            try
            {
                AppHost.Tap(page.ProductPageTouchedCommand, page.ProductPages.Single(p => p.Name == "CUISINE"));
                TapTile(page, "ENTREES");
                // A tile linked to a page adds no line; it makes that page current.
                Assert.Equal("ENTREES", page.CurrentProductPage.Name);
                TapTile(page, "SOUPE DU JOUR");
                // Tapping a tile on the shown page adds its line at 6.50.
                Assert.Equal(6.5m, Line("SOUPE DU JOUR").UnitPrice);
            }
            finally { Leave(); }
        }

        [Fact]
        public void AWeighedProductTakesTheTypedWeightAsQuantity()
        {
            var page = _host.NewDirectSale();
            try
            {
                AppHost.Tap(page.ProductPageTouchedCommand, page.ProductPages.Single(p => p.Name == "CUISINE"));
                TapTile(page, "PLATS");
                TapTile(page, "COTE DE BOEUF AU KG");
                // The weight is typed with a comma as decimal mark; the line is expected to take
                // it as 1.25.
                Type(Top<InputDialogViewModel>(), "1,25");
                var line = Line("COTE DE BOEUF AU KG");
                Assert.Equal(1.25, line.Qty);
                // The unit price stays the price per kilo: 1.25 kg at 65 gives the line its amount
                // through the quantity.
                Assert.Equal(65m, line.UnitPrice);
            }
            finally { Leave(); }
        }

        [Fact]
        public void ACommentWithAParamAsksItsValue()
        {
            var page = _host.NewDirectSale();
            try
            {
                AppHost.Tap(page.ProductPageTouchedCommand, page.ProductPages.Single(p => p.Name == "BOISSONS"));
                TapTile(page, "CAFE");
                // The coffee line must be in the order before its comments are edited.
                Line("CAFE");
                // In this new sale the coffee is the only order line, so the first line is it.
                AppHost.Tap(page.EditAdjectivesCommand, page.SalesOrderDetails.First(i => i.IsSalesOrderLine));
                var comments = Top<SalesOrderAdjectiveDialogViewModel>();
                Assert.Equal("AUTRES", comments.CurrentAdjectiveCategory.Category);
                // The bracketed part marks a value to ask: choosing this comment opens an input
                // dialog.
                MainLooper.Invoke(() => comments.SelectedAdjective = comments.CurrentAdjectiveCategory.Adjectives.Single(a => a.Name == "SERVIR A [HEURE]"));
                MainLooper.RunUntilIdle();
                var input = Top<InputDialogViewModel>();
                Type(input, "20H");
                // Once the value is typed, the comments dialog is back on top, and OK applies the
                // comment.
                Top<SalesOrderAdjectiveDialogViewModel>();
                AppHost.Tap(comments.OkCommand);

                Top<SalesOrderMainViewModel>();
                // The typed value takes the place of [HEURE] in the comment's name.
                Assert.Equal(new[] { "SERVIR A 20H" }, Line("CAFE").SalesOrderDetailAdjectives.Select(a => a.Name));
            }
            finally { Leave(); }
        }
    }
}
