using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using JalvoVan.Models;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using JalvoVan.ViewModels.Dialogs;
using Xamarin.Forms;
using Xunit;
using MainLooper = Android.App.MainLooper;

namespace JalvoVan.Tests
{
    /// <summary>
    /// The rules the connection to the POS server rests on: the endpoint built from the address, the
    /// server's errors and time-outs as the init dialog's test shows them, the configuration reloaded
    /// once expired, and the start of a terminal already set up.
    /// </summary>
    [Collection("app")]
    public class ConnectionRulesTests
    {
        readonly AppHost _host;
        public ConnectionRulesTests(AppHost host) { _host = host; }

        static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        [Fact]
        public void TheEndpointIsBuiltFromTheAddressWithItsPortOrTheDefaultOneUnlessTheWebApiIsUsed()
        {
            var s = Settings;
            var saved = (s.UseWebApi, s.WebApiBaseAddress1, s.WebApiPosId);
            try
            {
                Assert.Equal("http://caisse:3081/MobApi", s.GetCarrePOSEndPoint("caisse"));
                Assert.Equal("http://caisse:5000/MobApi", s.GetCarrePOSEndPoint("caisse:5000"));
                (s.UseWebApi, s.WebApiBaseAddress1, s.WebApiPosId) = (true, "https://127.0.0.1:28443", "POS-7");
                // In web-api mode the address given is not used.
                Assert.Equal("https://127.0.0.1:28443/api/v1/mobile/POS-7", s.GetCarrePOSEndPoint("caisse:5000"));
            }
            finally
            {
                (s.UseWebApi, s.WebApiBaseAddress1, s.WebApiPosId) = saved;
            }
        }

        /// <summary>A server on a loopback port: answers each request with the given bytes, or never when null.</summary>
        static TcpListener FakeServer(string answer)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await listener.AcceptTcpClientAsync(); } catch { return; }
                    if (answer == null) continue; // kept open, never answered
                    using (client)
                    {
                        var stream = client.GetStream();
                        var request = new StringBuilder();
                        var buffer = new byte[8192];
                        int read;
                        while (!request.ToString().Contains("\r\n\r\n") && (read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                            request.Append(Encoding.ASCII.GetString(buffer, 0, read));
                        var bytes = Encoding.UTF8.GetBytes(answer);
                        await stream.WriteAsync(bytes, 0, bytes.Length);
                    }
                }
            });
            return listener;
        }

        static string Address(TcpListener listener) => "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>The init dialog's test of the address typed; returns the alert shown and the time it took.</summary>
        static (string message, TimeSpan took) TestAddress(InitDialogViewModel init, string address)
        {
            UserDialogs.ClearShown();
            MainLooper.Invoke(() => { init.CarrePOSIp.Value = address; init.CarrePOSIp.Validate(); });
            var watch = Stopwatch.StartNew();
            AppHost.Tap(init.TestCommand);
            AppHost.WaitFor(() => UserDialogs.LastAlert != null, 40);
            return (UserDialogs.LastAlert.Message, watch.Elapsed);
        }

        [Fact]
        public void AServerErrorShowsTheServerTextAndAServerThatDoesNotAnswerTimesOut()
        {
            const string text = "Base de données indisponible";
            var home = _host.Home();
            var stored = Settings.CarrePOSIp;
            using var failing = new DisposableListener(FakeServer("HTTP/1.1 503 Service Unavailable\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                + Encoding.UTF8.GetByteCount(text) + "\r\nConnection: close\r\n\r\n" + text));
            using var empty = new DisposableListener(FakeServer("HTTP/1.1 500 Internal Server Error\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            using var silent = new DisposableListener(FakeServer(null));

            AppHost.Tap(home.CustomizeCommand);
            var settings = AppHost.WaitForTop<SettingsDialogViewModel>();
            AppHost.Tap(settings.ReInitCommand);
            var init = AppHost.WaitForTop<InitDialogViewModel>();

            Assert.Equal("KO : " + text, TestAddress(init, Address(failing.Listener)).message);
            Assert.Equal("KO : 500 Internal Server Error", TestAddress(init, Address(empty.Listener)).message);
            var (message, took) = TestAddress(init, Address(silent.Listener));
            // The address test waits 5 seconds (not the 30 of the other requests).
            Assert.StartsWith("KO : ", message);
            Assert.Contains("Timeout", message);
            Assert.InRange(took.TotalSeconds, 4.5, 15);
            Assert.False(init.IsConnexionOK);
            Assert.False(init.IsBusy);
            Assert.Equal(stored, Settings.CarrePOSIp);

            AppHost.Tap(init.CancelCommand);
            AppHost.WaitFor(() => AppHost.Top.BindingContext == home);
        }

        sealed class DisposableListener : IDisposable
        {
            public TcpListener Listener { get; }
            public DisposableListener(TcpListener listener) { Listener = listener; }
            public void Dispose() => Listener.Stop();
        }

        /// <summary>
        /// An order opened behind the licence check (the new order workflow's next step), then left
        /// with "Quit": the order page shows the home page again.
        /// </summary>
        static void OpenThenQuitAnOrder(UserActionViewModel home)
        {
            AppHost.StartBehindLicence(home, AppHost.SalesTypeNamed("DIR"));
            var page = AppHost.OrderPage();
            UserDialogs.Answer = d => true;
            try { AppHost.Tap(page.Quit); } finally { UserDialogs.Answer = null; }
            AppHost.WaitForTop<UserActionViewModel>();
        }

        [Fact]
        public void AnExpiredConfigurationIsDownloadedAgainWhenTheHomePageComesBack()
        {
            var home = _host.Home();
            var appx = Appx.Instance;

            // Not expired: the home page comes back with the same configuration.
            var loaded = appx.ConfigDate;
            OpenThenQuitAnOrder(home);
            Assert.Equal(loaded, appx.ConfigDate);

            // Older than its validity (ConfigTimeOutInH): downloaded again before the home page shows.
            appx.IgnoreConfigObjectExpiration(-(Settings.ConfigTimeOutInH + 1));
            Assert.True(appx.IsConfigObjectExpired(Settings.ConfigTimeOutInH));
            OpenThenQuitAnOrder(AppHost.Shown<UserActionViewModel>());
            Assert.InRange(appx.ConfigDate.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.False(appx.IsConfigObjectExpired(Settings.ConfigTimeOutInH));
            var shown = AppHost.WaitForTop<UserActionViewModel>();
            Assert.DoesNotContain("expirée", shown.TimeOutString);
        }

        [Fact]
        public void TheStartOfATerminalAlreadySetShowsTheHomePageWithoutTheInitDialog()
        {
            _host.Home();
            var before = Application.Current.MainPage;
            // As a new process: no page shown over the main page.
            while (before.Navigation.ModalStack.Count > 0)
                AppHost.Run(async () => { await before.Navigation.PopModalAsync(false); return true; });
            UserDialogs.ClearShown();

            // The application's start step run again (App.OnStart), the server and terminal being set.
            MainLooper.Invoke(() => Application.Current.SendStart());
            AppHost.WaitFor(() => Application.Current.MainPage != before && AppHost.Top?.BindingContext is UserActionViewModel);

            var main = Assert.IsType<NavigationPage>(Application.Current.MainPage);
            Assert.IsType<Views.SalesOrderMainView>(main.RootPage);
            Assert.IsType<Views.UserActionView>(AppHost.Top);
            Assert.Single(main.Navigation.ModalStack);
            Assert.Null(UserDialogs.LastAlert);
            Assert.True(_host.Home().IsVisible);
        }
    }
}
