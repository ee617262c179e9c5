/*
 * Checks the app's state at start-up and the first connection of a new terminal to the test
 * server, through the one AppHost and app instance shared by the "app" collection.
 */
using System.Linq;
using JalvoVan.Droid;
using JalvoVan.Services;
using JalvoVan.Services.Dependency;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;
using Xunit;

namespace JalvoVan.Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly AppHost _host;
        public StartTests(AppHost host) { _host = host; }

        [Fact]
        public void StartShowsTheOrderPageAndAsksForTheServerOfANewTerminal()
        {
            // At start the main page is a navigation page rooted at the order page, with the init
            // dialog as the first one shown.
            var main = Assert.IsType<NavigationPage>(Application.Current.MainPage);
            Assert.IsType<Views.SalesOrderMainView>(main.RootPage);
            Assert.IsType<InitDialogViewModel>(_host.FirstShown.BindingContext);
            // The platform services resolve to their Android implementations.
            Assert.IsType<AndroidNotificationManager>(DependencyService.Get<INotificationManager>());
            Assert.IsType<PrinterService>(DependencyService.Get<IPrinterService>());
            Assert.IsType<PaymentService>(DependencyService.Get<IPaymentService>());
        }

        [Fact]
        public void ConnectingRegistersTheTerminalOnTheServerAndOpensTheHomePage()
        {
            var machine = _host.Connect();

            // The server store is read under its Sync lock, as is every access to the store in
            // these tests.
            lock (_host.Server.Store.Sync)
                Assert.Contains(_host.Server.Store.GetConfigObject().PosMachines, m => m.PosMachineId == machine.PosMachineId);
            var settings = ViewModelLocator.Resolve<ISettingsService>();
            // The stored id is a string and is compared without regard to case with the machine's
            // id.
            Assert.Equal(machine.PosMachineId.ToString(), settings.PosMachineId, ignoreCase: true);
            Assert.Equal(_host.Server.ServerAddress, settings.CarrePOSIp);
            AppHost.WaitFor(() => AppHost.Shown<UserActionViewModel>() != null);
            Assert.True(_host.Home().IsVisible);
            // Connecting leaves the login checked here as the current user.
            Assert.Equal("PAUL", Models.ASUserManager.CurrentUser.Login);
        }
    }
}
