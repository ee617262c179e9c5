using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MainLooper = Android.App.MainLooper;
using JalvoVan.Droid;
using PosServer;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalvoVan.Tests
{
    /// <summary>
    /// The program as it joins itself: the POS server replacement on a free loopback port, and the app
    /// started as Android starts it (MainActivity), its settings in a fresh folder. The app's state is
    /// static (Appx, the managers), so one app serves every test of the collection.
    /// </summary>
    public sealed partial class AppHost : IDisposable
    {
        public PosServerHost Server { get; }
        public MainActivity Activity { get; }

        public AppHost()
        {
            var dir = Path.Combine(Path.GetTempPath(), "jalvovan-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("JALVOVAN_DATA_DIR", dir);
            Server = PosServerApp.Start("http://127.0.0.1:0");
            Activity = new MainActivity();
            MainLooper.Invoke(() => Activity.Launch());
            MainLooper.RunUntil(() => Application.Current?.MainPage != null && !(Top?.BindingContext is ViewModels.SalesOrderMainViewModel), TimeSpan.FromSeconds(20));
            FirstShown = Top;
        }

        /// <summary>The page the app showed first, right after its start.</summary>
        public Page FirstShown { get; }

        /// <summary>
        /// The "connect this terminal" job, done once: the server address typed in the init dialog, tested,
        /// the terminal registered, the dialog closed. Returns the terminal the server registered.
        /// </summary>
        public Brimera.Objects.PosMachine Connect()
        {
            if (_registered != null) return _registered;
            var init = WaitForTop<ViewModels.InitDialogViewModel>();
            MainLooper.Invoke(() => { init.CarrePOSIp.Value = Server.ServerAddress; init.CarrePOSIp.Validate(); });
            Tap(init.TestCommand);
            WaitFor(() => init.IsConnexionOK && !init.IsBusy);
            Tap(init.RegisterCommand);
            WaitFor(() => init.PosMachine != null && !init.IsBusy);
            _registered = init.PosMachine;
            Tap(init.OkCommand);
            WaitFor(() => !(Top?.BindingContext is ViewModels.InitDialogViewModel));
            return _registered;
        }
        Brimera.Objects.PosMachine _registered;

        /// <summary>
        /// The home page on top with a user connected (PAUL, the manager of the data file, by default):
        /// connects the terminal if needed, closes what a previous test left open over the home page,
        /// and answers the user connection dialogs as a user does.
        /// </summary>
        public ViewModels.UserActionViewModel Home(string login = "PAUL", string password = "5678")
        {
            Connect();
            Page main = Application.Current.MainPage;
            // What a previous test left over the home page is closed; an order left open is abandoned (Quit).
            while (Shown<ViewModels.UserActionViewModel>() == null && main.Navigation.ModalStack.Count > 0)
                Run(async () => await main.Navigation.PopModalAsync(false));
            if (Shown<ViewModels.UserActionViewModel>() == null)
                Tap(((ViewModels.SalesOrderMainViewModel)((NavigationPage)main).RootPage.BindingContext).Quit);
            WaitFor(() => Shown<ViewModels.UserActionViewModel>() != null);
            var home = Shown<ViewModels.UserActionViewModel>();
            while (!(Top.BindingContext is ViewModels.UserActionViewModel || Top.BindingContext is ViewModels.Dialogs.ChoiceDialogViewModel && !home.IsVisible))
                Run(async () => await main.Navigation.PopModalAsync(false));
            if (Models.ASUserManager.CurrentUser?.Login != login)
            {
                if (Models.ASUserManager.CurrentUser != null)
                {
                    Tap(home.DisconnectCommand);
                }
                var choice = WaitForTop<ViewModels.Dialogs.ChoiceDialogViewModel>();
                Tap(choice.ChoiceSelectedCommand, choice.Choices.Single(c => c.Name == login));
                if (!string.IsNullOrEmpty(password))
                {
                    var input = WaitForTop<ViewModels.Dialogs.InputDialogViewModel>();
                    MainLooper.Invoke(() => input.Value = password);
                    Tap(input.OkCommand);
                }
            }
            WaitFor(() => home.IsVisible && Top.BindingContext == home);
            return home;
        }

        /// <summary>The page on top of the screen (last modal, else the main page's current page).</summary>
        public static Page Top
        {
            get
            {
                Page main = Application.Current.MainPage;
                var modals = main.Navigation.ModalStack;
                Page top = modals.Count > 0 ? modals[modals.Count - 1] : main;
                while (top is NavigationPage nav) top = nav.CurrentPage;
                return top;
            }
        }

        /// <summary>The view model of type T among the pages on screen (main page and modal stack), or null.</summary>
        public static T Shown<T>() where T : class
        {
            Page main = Application.Current.MainPage;
            return main.Navigation.ModalStack.Prepend(main)
                .Select(p => p is NavigationPage nav ? nav.CurrentPage : p)
                .Select(p => p.BindingContext as T).LastOrDefault(vm => vm != null);
        }

        /// <summary>The element and all the elements it holds.</summary>
        public static System.Collections.Generic.IEnumerable<Element> All(Element e)
        {
            yield return e;
            foreach (var c in ((IElementController)e).LogicalChildren)
                foreach (var d in All(c)) yield return d;
        }

        /// <summary>Pumps the main loop until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            // In slices, so that a condition changed off the main loop (a background task) is seen too.
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!MainLooper.RunUntil(condition, TimeSpan.FromMilliseconds(50)))
                Assert.True(DateTime.UtcNow < end, "timed out");
        }

        /// <summary>Waits for a page whose view model is T on top of the screen and returns the view model.</summary>
        public static T WaitForTop<T>(int seconds = 20) where T : class
        {
            WaitFor(() => Top?.BindingContext is T, seconds);
            return (T)Top.BindingContext;
        }

        /// <summary>Does what a tap on a button bound to the command does, then lets the app run.</summary>
        public static void Tap(ICommand command, object parameter = null)
        {
            Assert.NotNull(command);
            MainLooper.Invoke(() => command.Execute(parameter));
            MainLooper.RunUntilIdle();
        }

        /// <summary>Runs an async step of the app on its main thread and pumps until it ends.</summary>
        public static T Run<T>(Func<Task<T>> step, int seconds = 30)
        {
            Task<T> task = null;
            MainLooper.Invoke(() => task = step());
            WaitFor(() => task.IsCompleted, seconds);
            return task.GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppHost> { }
}
