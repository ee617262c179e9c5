using System.Globalization;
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
            int itemsCount = SalesOrderDetailTypeFlags.Set | DetailTypeFlags.SideDish;
            itemsCount = SalesOrderDetail.SetContainsAdjectiveFlagToItemsCount(itemsCount);

            Assert.True(SalesOrderDetail.ItemsCountHasSetFlag(itemsCount));
            Assert.False(SalesOrderDetail.ItemsCountHasCompoFlag(itemsCount));
            Assert.True(SalesOrderDetail.ItemsCountHasSideDishDetailFlag(itemsCount));
            Assert.True(SalesOrderDetail.ItemsCountHasContainsAdjectivesFlag(itemsCount));

            itemsCount = SalesOrderDetail.RemoveContainsAdjectiveFlagToItemsCount(itemsCount);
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
            Assert.True(SalesOrderFlagsHelper.GetIsPmsOK(SalesOrderFlagsHelper.SetIsPmsOK(ESalesOrderFlags.IsStockProcessed)));
        }

        [Fact]
        public void SettingsTextFallsBackToTheDefaultAndEnumsShowTheirDisplayName()
        {
            Assert.Equal(7, "x".ToInt(7));
            Assert.Equal(12, "12".ToInt(7));
            Assert.Equal(12.5m, "12,5".ToDecimal(CultureInfo.GetCultureInfo("fr-FR"), 0m));
            Assert.Equal(1m, "".ToDecimal(CultureInfo.InvariantCulture, 1m));
            Assert.True("1".ToBool());
            Assert.False("oui".ToBool());
            Assert.Equal("Mot de passe responsable", ESecurityCodeCheck.ManagerPassword.GetDisplayName());
        }
    }
}
