/*
 * Pins down the data-model helpers the app rests on: the bit flags packed into an order line's
 * ItemsCount and xFlags, the order and product flag helpers, the string conversions used for
 * settings text, the configuration managers that keep their options in a SystemConfigurationState,
 * and the order total and tax arithmetic. Flag tests build values with the Set and Remove helpers
 * and read them back with the matching getters, checking that each change touches only its own
 * bit. Manager tests change options, call Synchronize and build a new manager on the same state to
 * see what came back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Numerics;
using Brimera.Common;
using Brimera.Objects;
using Xunit;

namespace JalvoVan.Tests
{
    /// <summary>The rules of the data-model libraries that the order lines and the settings rest on.</summary>
    public class LibraryTests
    {
        [Fact]
        public void ALineKeepsItsTypeItsElementTypeAndItsCommentFlagApart()
        {
            // ItemsCount holds a line type, an element type and contains flags in one int; the Set
            // type and the SideDish element are combined before the adjectives flag is added.
            int itemsCount = SalesOrderDetailTypeFlags.Set | DetailTypeFlags.SideDish;
            itemsCount = SalesOrderDetail.SetContainsAdjectiveFlagToItemsCount(itemsCount);

            Assert.True(SalesOrderDetail.ItemsCountHasSetFlag(itemsCount));
            Assert.False(SalesOrderDetail.ItemsCountHasCompoFlag(itemsCount));
            Assert.True(SalesOrderDetail.ItemsCountHasSideDishDetailFlag(itemsCount));
            Assert.True(SalesOrderDetail.ItemsCountHasContainsAdjectivesFlag(itemsCount));

            itemsCount = SalesOrderDetail.RemoveContainsAdjectiveFlagToItemsCount(itemsCount);
            // Setting the tax-part element replaces the side-dish element: side dish then reads
            // false, tax-part true, and the Set type stays, so a line holds one element type at a
            // time.
            itemsCount = SalesOrderDetail.SetTaxPartElementDetailFlagToItemsCount(itemsCount);
            Assert.False(SalesOrderDetail.ItemsCountHasContainsAdjectivesFlag(itemsCount));
            Assert.False(SalesOrderDetail.ItemsCountHasSideDishDetailFlag(itemsCount));
            Assert.True(SalesOrderDetail.ItemsCountHasTaxPartElementDetailFlag(itemsCount));
            Assert.True(SalesOrderDetail.ItemsCountHasSetFlag(itemsCount));
        }

        [Fact]
        public void AnOrderMarkedPmsOkReadsAsPmsOk()
        {
            Assert.False(SalesOrderFlagsHelper.GetIsPmsOK(ESalesOrderFlags.IsStockProcessed));
            // SetIsPmsOK adds its flag to flags already holding IsStockProcessed, and GetIsPmsOK
            // then reads true.
            Assert.True(SalesOrderFlagsHelper.GetIsPmsOK(SalesOrderFlagsHelper.SetIsPmsOK(ESalesOrderFlags.IsStockProcessed)));
        }

        [Fact]
        public void SettingsTextFallsBackToTheDefaultAndEnumsShowTheirDisplayName()
        {
            // ToInt returns the default, 7, when the text is not a number, and the number when it
            // is.
            Assert.Equal(7, "x".ToInt(7));
            Assert.Equal(12, "12".ToInt(7));
            // The culture decides the separator: under fr-FR the comma in 12,5 is the decimal
            // point; empty text gives the default.
            Assert.Equal(12.5m, "12,5".ToDecimal(CultureInfo.GetCultureInfo("fr-FR"), 0m));
            Assert.Equal(1m, "".ToDecimal(CultureInfo.InvariantCulture, 1m));
            Assert.True("1".ToBool());
            // Only text such as 1 reads true; oui reads false.
            Assert.False("oui".ToBool());
            // GetDisplayName returns the member's display text rather than its identifier.
            Assert.Equal("Mot de passe responsable", ESecurityCodeCheck.ManagerPassword.GetDisplayName());
        }

        [Fact]
        public void ALineTypeOrElementTypeSharingBitsWithAnotherReadsAsItselfOnly()
        {
            // Package (0x600) is Set | Compo, SPSet (0xC00) holds SpecialOfferSet's bit, CompoElement is SetElement + SideDish.
            int package = SalesOrderDetailTypeFlags.Package | DetailTypeFlags.PackageElement | SalesOrderDetailContainsFlags.ContainsDetails;
            // Package reads as Package only, not as Set or Compo, though its bits cover both.
            Assert.True(SalesOrderDetail.ItemsCountHasPackageFlag(package));
            Assert.False(SalesOrderDetail.ItemsCountHasSetFlag(package) || SalesOrderDetail.ItemsCountHasCompoFlag(package));
            Assert.True(SalesOrderDetail.ItemsCountHasPackageElementDetailFlag(package));
            Assert.True(SalesOrderDetail.ItemsCountHasContainsDetailsFlag(package));
            // Even so, a Package line counts as a set-type line.
            Assert.True(new SalesOrderDetail { ItemsCount = package }.IsSetSalesOrderDetailType);

            int spSet = SalesOrderDetailTypeFlags.SPSet | DetailTypeFlags.CompoElement;
            Assert.True(SalesOrderDetail.ItemsCountHasSPSetFlag(spSet));
            Assert.False(SalesOrderDetail.ItemsCountHasSpecialOfferSetFlag(spSet) || SalesOrderDetail.ItemsCountHasCompoFlag(spSet));
            Assert.True(SalesOrderDetail.ItemsCountHasCompoElementDetailFlag(spSet));
            Assert.False(SalesOrderDetail.ItemsCountHasSetElementDetailFlag(spSet) || SalesOrderDetail.ItemsCountHasSideDishDetailFlag(spSet));
            Assert.False(SalesOrderDetail.ItemsCountHasContainsDetailsFlag(spSet));

            // A discount voucher line is not a set-type line, though its own flag reads back.
            Assert.False(new SalesOrderDetail { ItemsCount = SalesOrderDetailTypeFlags.DiscountVoucher }.IsSetSalesOrderDetailType);
            Assert.True(SalesOrderDetail.ItemsCountHasDiscountVoucherFlag(SalesOrderDetailTypeFlags.DiscountVoucher));
        }

        [Fact]
        public void EachLineOptionIsItsOwnBitAndClearingOneKeepsTheOthers()
        {
            // The options in the order the program sets them when it adds a line.
            var setters = new Func<int, int>[]
            {
                SalesOrderDetail.xFlagsSetContainsModifiers,
                x => SalesOrderDetail.xFlagsSetIsSendStatusToReady(x, true),
                SalesOrderDetail.xFlagsSetIsBarDistributorBinding,
                SalesOrderDetail.xFlagsSetLineMode,
                SalesOrderDetail.xFlagsSetOneUnit,
                x => SalesOrderDetail.xFlagsSetContainsProductVouchers(x, true),
                SalesOrderDetail.xFlagsSetOffSales,
                SalesOrderDetail.xFlagsSetManualWeight,
                SalesOrderDetail.xFlagsSetQtyFromScale,
                SalesOrderDetail.xFlagsSetContainsTaxPartRateFlag,
            };
            int all = 0;
            // For each setter: alone on zero it sets exactly one bit, that bit is not among those
            // set before, setting it on the running value adds only that bit, and setting it twice
            // changes nothing; after all ten, all holds ten distinct bits.
            foreach (var set in setters)
            {
                int alone = set(0);
                Assert.Equal(1, BitOperations.PopCount((uint)alone));
                Assert.Equal(0, all & alone);
                Assert.Equal(all | alone, set(all));
                Assert.Equal(set(all), set(set(all)));
                all |= alone;
            }

            // Modifiers plus one-unit reads as containing modifiers but neither off sales nor line
            // mode, and off sales alone does not read as containing modifiers.
            int modifiers = SalesOrderDetail.xFlagsSetContainsModifiers(SalesOrderDetail.xFlagsSetOneUnit(0));
            Assert.True(SalesOrderDetail.xFlagsContainsModifiers(modifiers));
            Assert.False(SalesOrderDetail.xFlagsGetOffSales(modifiers));
            Assert.False(new SalesOrderDetail { xFlags = modifiers }.LineMode);
            Assert.False(SalesOrderDetail.xFlagsContainsModifiers(SalesOrderDetail.xFlagsSetOffSales(0)));
            // With every bit set, LineMode reads true.
            Assert.True(new SalesOrderDetail { xFlags = all }.LineMode);

            // The two bool setters clear their bit when passed false; subtracting their single
            // bits from all gives the same value, since both were set and distinct.
            int cleared = SalesOrderDetail.xFlagsSetContainsProductVouchers(SalesOrderDetail.xFlagsSetIsSendStatusToReady(all, false), false);
            Assert.Equal(all - SalesOrderDetail.xFlagsSetIsSendStatusToReady(0, true) - SalesOrderDetail.xFlagsSetContainsProductVouchers(0, true), cleared);
            // Clearing them again changes nothing, and off sales and modifiers survive.
            Assert.Equal(cleared, SalesOrderDetail.xFlagsSetContainsProductVouchers(SalesOrderDetail.xFlagsSetIsSendStatusToReady(cleared, false), false));
            Assert.True(SalesOrderDetail.xFlagsGetOffSales(cleared) && SalesOrderDetail.xFlagsContainsModifiers(cleared));
        }

        [Fact]
        public void OrderAndProductFlagsChangeOnlyTheirOwnBitAndClearingAnAbsentOneChangesNothing()
        {
            // Removing or clearing a flag that is absent returns the value unchanged, as does
            // setting IsStockProcessed when it is already set.
            var order = ESalesOrderFlags.IsStockProcessed | ESalesOrderFlags.ContainsGiftCard;
            Assert.Equal(order, SalesOrderFlagsHelper.RemoveIsCustomerAccountProcessed(order));
            Assert.Equal(order, SalesOrderFlagsHelper.RemoveIsFidProcessed(order));
            Assert.Equal(order, SalesOrderFlagsHelper.RemoveCheckPurgeFlag(order));
            Assert.Equal(order, SalesOrderFlagsHelper.SetCarreFid(order, false));
            Assert.Equal(order, SalesOrderFlagsHelper.SetContainsPrintLabels(order, false));
            Assert.Equal(order, SalesOrderFlagsHelper.SetIsStockProcessed(order));

            // Clearing the gift card leaves IsStockProcessed, and clearing it a second time
            // changes nothing.
            var noGift = SalesOrderFlagsHelper.SetContainsGiftCard(order, false);
            Assert.False(SalesOrderFlagsHelper.ContainsGiftCard(noGift));
            Assert.True(SalesOrderFlagsHelper.IsStockProcessed(noGift));
            Assert.Equal(noGift, SalesOrderFlagsHelper.SetContainsGiftCard(noGift, false));
            Assert.Equal(ESalesOrderFlags.ContainsGiftCard, SalesOrderFlagsHelper.RemoveIsStockProcessed(order));

            // Three flags set on top each read true while the unrelated ones stay false, and
            // undoing the three gives back the starting value.
            var marked = SalesOrderFlagsHelper.SetCarreCentralizer(SalesOrderFlagsHelper.SetContainsProductVouchers(SalesOrderFlagsHelper.SetIsFidProcessed(order), true), true);
            Assert.True(SalesOrderFlagsHelper.IsFidProcessed(marked) && SalesOrderFlagsHelper.ContainsProductVouchers(marked) && SalesOrderFlagsHelper.CarreCentralizer(marked));
            Assert.False(SalesOrderFlagsHelper.CarreFid(marked) || SalesOrderFlagsHelper.IsCustomerAccountProcessed(marked) || SalesOrderFlagsHelper.Pms(marked));
            Assert.Equal(order, SalesOrderFlagsHelper.SetCarreCentralizer(SalesOrderFlagsHelper.SetContainsProductVouchers(SalesOrderFlagsHelper.RemoveIsFidProcessed(marked), false), false));

            // A product's xFlags as the program reads them: (EProductFlags)product.xFlags.
            var product = (EProductFlags)(int)(EProductFlags.PrintProductVoucher | EProductFlags.IsModifierRequired);
            Assert.True(ProductFlagsHelper.GetPrintProductVoucher(product) && ProductFlagsHelper.GetIsModifierRequired(product));
            Assert.False(ProductFlagsHelper.GetOffSales(product) || ProductFlagsHelper.GetIsAttachedProduct(product));
            // Setting a product flag to the state it already has returns the same value.
            Assert.Equal(product, ProductFlagsHelper.SetOffSales(product, false));
            Assert.Equal(product, ProductFlagsHelper.SetPrintProductVoucher(product, true));
            // Setting off sales and clearing modifier-required leaves print-product-voucher in
            // place.
            var offSales = ProductFlagsHelper.SetIsModifierRequired(ProductFlagsHelper.SetOffSales(product, true), false);
            Assert.True(ProductFlagsHelper.GetOffSales(offSales) && ProductFlagsHelper.GetPrintProductVoucher(offSales));
            Assert.False(ProductFlagsHelper.GetIsModifierRequired(offSales));
            Assert.Equal(offSales, ProductFlagsHelper.SetIsModifierRequired(offSales, false));
        }

        [Fact]
        public void SalesTypeAndSecurityOptionsComeBackFromTheStateTheirManagerSynchronized()
        {
            // The sales type options as the server's configuration holds them: keys left out keep their defaults.
            var state = new SystemConfigurationState { SystemConfigurationItemCode = "SalesTypeOptions", OpeConfig = "{\"SetMode\": 2}", TechConfig = "old" };
            // The manager reads SetMode 2 from OpeConfig, and each key absent from it keeps its
            // default, such as the 180 seconds and the required LIV preparation date.
            var salesTypes = new SalesTypeOptionsConfigurationStateManager(state);
            Assert.Equal(2, salesTypes.SalesTypeOptions.SetMode);
            Assert.False(salesTypes.SalesTypeOptions.IsSetModeGrouped);
            Assert.False(salesTypes.SalesTypeOptions.IsLineMode);
            Assert.Equal(180, salesTypes.SalesTypeOptions.AutoValidAfterMonneyBackInS);
            Assert.True(salesTypes.SalesTypeOptions.LIV_PreparationDateRequired);

            salesTypes.SalesTypeOptions.IsLineMode = true;
            salesTypes.SalesTypeOptions.SalesOrderDetailDistinct = true;
            salesTypes.SalesTypeOptions.IsSetModeGrouped = true;
            salesTypes.SalesTypeOptions.ComputeSpecialOfferSetAlgo = 3;
            // Synchronize writes the options back into the state and clears TechConfig.
            salesTypes.Synchronize();
            Assert.Null(state.TechConfig);
            // A new manager on the same state reads back the three booleans and the algo 3;
            // SetMode reads 1 after these assignments, though 2 was loaded and SetMode itself was
            // not assigned.
            var reread = new SalesTypeOptionsConfigurationStateManager(state).SalesTypeOptions;
            Assert.True(reread.IsLineMode && reread.SalesOrderDetailDistinct && reread.IsSetModeGrouped);
            Assert.Equal(1, reread.SetMode);
            Assert.Equal(3, reread.ComputeSpecialOfferSetAlgo);
            Assert.Equal(180, reread.AutoValidAfterMonneyBackInS);

            // No security state in the configuration: the default codes and checks.
            var securityState = new SystemConfigurationState { SystemConfigurationItemCode = "FunctionSecurity" };
            // An empty state gives change-qty unsecured, its check on the change-qty code, and the
            // default role codes.
            var security = new FunctionSecuritySystemConfigurationStateManager(securityState);
            Assert.False(security.Options.IsChangeQtySecured);
            Assert.Equal(ESecurityCodeCheck.ChangeQtyCode, security.Options.ChangeQtyCheckEnum);
            Assert.Equal(("789", "456", "123"), (security.Options.AdminCode, security.Options.ManagerCode, security.Options.SalesCode));

            security.Options.IsChangeQtySecured = true;
            security.Options.ChangeQtyCheckEnum = ESecurityCodeCheck.CodeOfAllRoles;
            security.Options.ChangePreparingQtyCheckEnum = ESecurityCodeCheck.ManagerPassword;
            security.Options.SalesCode = "321";
            // Read back after Synchronize, the preparing-qty check enum has changed while its
            // secured flag stays false, so flag and check are kept apart; only the sales code
            // differs from the defaults.
            security.Synchronize();
            var options = new FunctionSecuritySystemConfigurationStateManager(securityState).Options;
            Assert.True(options.IsChangeQtySecured);
            Assert.False(options.IsChangePreparingQtySecured);
            Assert.Equal(ESecurityCodeCheck.CodeOfAllRoles, options.ChangeQtyCheckEnum);
            Assert.Equal(ESecurityCodeCheck.ManagerPassword, options.ChangePreparingQtyCheckEnum);
            Assert.Equal(("789", "456", "321"), (options.AdminCode, options.ManagerCode, options.SalesCode));
        }

        [Fact]
        public void PreparationProfilsAreFoundByIdShowTheirNameOrIdAndComeBackFromTheState()
        {
            var state = new SystemConfigurationState { SystemConfigurationItemCode = "PreparationProfils" };
            var manager = new PreparationProfilsSystemConfigurationStateManager(state);
            // As the settings list them: the empty choice first, then the four profils under their id.
            Assert.Equal(new[] { "", "Profil1", "Profil2", "Profil3", "Profil4" }, manager.Profils.AllProfils.Select(p => p.DisplayName));
            // A null id or an id with no profil gives the shared NullProfil, so callers get an
            // object rather than null.
            Assert.Same(PreparationProfils.NullProfil, manager.Profils.GetProfilById(null));
            Assert.Same(PreparationProfils.NullProfil, manager.Profils.GetProfilById("Profil9"));

            manager.Profils.GetProfilById("Profil2").Name = "Bar";
            // Index 3 is the profil read back below under the id Profil3.
            manager.Profils.GetProfilIndex(3).Kitchen1.Ip = "10.0.0.3";
            // Synchronize keeps the rename and the kitchen printer address; the Profil4 rename
            // made after it is dropped by CancelChanges.
            manager.Synchronize();
            manager.Profils.GetProfilById("Profil4").Name = "Not kept";
            manager.CancelChanges();

            var reread = new PreparationProfilsSystemConfigurationStateManager(state).Profils;
            // The manager that made the changes and a new one on the same state must agree.
            foreach (var profils in new[] { manager.Profils, reread })
            {
                Assert.Equal("Bar", profils.GetProfilById("Profil2").DisplayName);
                // DisplayName is the name once one is set and the id otherwise; FullDisplayName
                // puts the id first and the name in brackets.
                Assert.Equal("Profil2 (Bar)", profils.GetProfilById("Profil2").FullDisplayName);
                Assert.Equal("Profil4", profils.GetProfilById("Profil4").DisplayName);
                // GetIpFor returns the address set for that print location, or the default passed
                // in when none is set, as for BarPrinter1.
                Assert.Equal("10.0.0.3", profils.GetProfilById("Profil3").GetIpFor(EPrintLocation.KitchenPrinter1, "1.1.1.1"));
                Assert.Equal("1.1.1.1", profils.GetProfilById("Profil3").GetIpFor(EPrintLocation.BarPrinter1, "1.1.1.1"));
            }
        }

        [Fact]
        public void TaxLinesAddedByRateWorkOutTheirTaxAtThatRate()
        {
            // Add takes a rate and an amount with tax: 120 at 0.2 splits into 120 / 1.2 = 100
            // without tax and 20 tax, compared after rounding to 2 places.
            var line = new TaxManager().Add(0.2, 120m);
            Assert.Equal(100m, Math.Round(line.ExcludingTax, 2));
            Assert.Equal(20m, Math.Round(line.TaxAmount, 2));
        }

        [Fact]
        public void OrderTotalsAddTheTaxOnlyWithoutTaxAndRemainDueIsTheOppositeOfTheChange()
        {
            // With IsWoTax false the tax is already inside TotalDue: due with tax 10, remaining 10
            // - 5 = 5, and money back is its opposite, -5.
            var order = new SalesOrder { TotalDue = 10m, TaxAmount = 2m, TotalPaymentReceived = 5m };
            Assert.Equal(10m, order.TotalDueWithTax);
            Assert.Equal(5m, order.TotalRemainDue);
            Assert.Equal(-5m, order.TotalMonneyBack);
            Assert.Equal(10m, order.TotalSales);

            // With IsWoTax the tax is added on top: 10 + 2 = 12 due and 12 - 5 = 7 remaining.
            order.IsWoTax = true;
            Assert.Equal(12m, order.TotalDueWithTax);
            Assert.Equal(7m, order.TotalRemainDue);

            var changed = new List<string>();
            ((INotifyPropertyChanged)order).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            order.TotalPaymentReceived = 20m;
            order.TotalDue = 15m;
            // Each of the two assignments raises TotalRemainDue once; 15 + 2 - 20 = -3 now
            // remains, so 3 is given back as change.
            Assert.Equal(2, changed.FindAll(n => n == "TotalRemainDue").Count);
            Assert.Equal(-3m, order.TotalRemainDue);
            Assert.Equal(3m, order.TotalMonneyBack);

            order.TotalGiftCard = 4m;
            order.TotalOffSales = 6m;
            // On a due of 15 with gift card 4 and off-sales 6, TotalSales reads 11, ExtraD2 holds
            // the 6, and the off-sales change is notified.
            Assert.Equal(11m, order.TotalSales);
            Assert.Equal(6m, order.ExtraD2);
            Assert.Contains("TotalOffSales", changed);
        }
    }
}
