using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.App;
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
    public sealed class AppHost : IDisposable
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
            MainLooper.RunUntil(() => Application.Current?.MainPage != null, TimeSpan.FromSeconds(20));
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

        /// <summary>Pumps the main loop until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            Assert.True(MainLooper.RunUntil(condition, TimeSpan.FromSeconds(seconds)), "timed out");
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
