// Stand-in for Xamarin.Forms' Android platform part (Xamarin.Forms.Platform.Android): Forms.Init installs
// headless platform services (main-thread dispatch on MainLooper, timers, named sizes, RuntimePlatform
// "Android") and registers the [assembly: ExportRenderer/ExportEffect/Dependency] classes of the loaded
// assemblies; ExportRendererAttribute, which the real package keeps in its platform assemblies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

[assembly: Xamarin.Forms.Dependency(typeof(Xamarin.Forms.HeadlessResourcesProvider))]

namespace Xamarin.Forms
{
    public static class Forms
    {
        static readonly List<Uri> openedUris = new List<Uri>();

        public static Context Context { get; private set; }
        public static bool IsInitialized { get; private set; }

        /// <summary>The URIs the app asked to open (Device.OpenUri), oldest first.</summary>
        public static IReadOnlyList<Uri> OpenedUris { get { lock (openedUris) return openedUris.ToArray(); } }

        public static void Init(Context activity, Bundle bundle) {
            Context = activity;
            if (IsInitialized) return;

            // The app's assemblies must be loaded for their attributes to be found.
            foreach (AssemblyName name in activity.GetType().Assembly.GetReferencedAssemblies()) {
                try { Assembly.Load(name); } catch (IOException) { } catch (BadImageFormatException) { }
            }

            Device.PlatformServices = new HeadlessPlatformServices();
            Device.Info = new HeadlessDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        internal static void OpenUri(Uri uri) {
            lock (openedUris) openedUris.Add(uri);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    sealed class HeadlessPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();

        public bool IsInvokeRequired => !MainLooper.IsMainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light in this stub, whereas Xamarin.Forms on Android reads the theme from the
        /// device's night mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => MainLooper.Post(action);

        public Ticker CreateTicker() => new LooperTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        // Android's sizes in sp.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) {
            switch (size) {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// The cancellation token is ignored here, unlike the Android platform services, which pass
        /// it to the request so it can be cancelled.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri);

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage();

        /// <summary>
        /// Only records the URI in this stub, whereas Xamarin.Forms on Android starts an activity
        /// to view it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Forms.OpenUri(uri);

        /// <summary>Calls the callback on the main thread every interval while it returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) {
            MainLooper.PostDelayed(() => {
                if (callback()) StartTimer(interval, callback);
            }, interval);
        }

        public void QuitApplication() => MainLooper.Quit();

        /// <summary>No native view measures the element headless: a line of its text at 14sp (8 dp a
        /// character, 20 dp of padding), 40 dp high, within the constraints.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) {
            string text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as InputView)?.Text ?? "";
            var size = new Size(Math.Min(widthConstraint, 20 + 8 * text.Length), Math.Min(heightConstraint, 40));
            return new SizeRequest(size);
        }
    }

    /// <summary>The system styles (Device.Styles) at Android's text sizes; Application needs them.</summary>
    sealed class HeadlessResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() {
            var dictionary = new ResourceDictionary();
            void Add(string key, double fontSize) => dictionary[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } } };
            Add(Device.Styles.BodyStyleKey, 14);
            Add(Device.Styles.TitleStyleKey, 22);
            Add(Device.Styles.SubtitleStyleKey, 18);
            Add(Device.Styles.CaptionStyleKey, 14);
            Add(Device.Styles.ListItemTextStyleKey, 18);
            Add(Device.Styles.ListItemDetailTextStyleKey, 14);
            return dictionary;
        }
    }

    sealed class HeadlessDeviceInfo : DeviceInfo
    {
        public HeadlessDeviceInfo() { CurrentOrientation = DeviceOrientation.Portrait; }

        /// <summary>
        /// A fixed screen of 720 by 1280 pixels at a scale of 2; on a device these values come from
        /// the display's metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(720, 1280);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 2;
    }

    /// <summary>Animation frames on the main thread, every 16 ms while animations run.</summary>
    sealed class LooperTicker : Ticker
    {
        bool enabled;

        protected override void EnableTimer() {
            enabled = true;
            MainLooper.PostDelayed(Tick, TimeSpan.FromMilliseconds(16));
        }

        protected override void DisableTimer() { enabled = false; }

        void Tick() {
            if (!enabled) return;
            SendSignals(-1);
            if (enabled) MainLooper.PostDelayed(Tick, TimeSpan.FromMilliseconds(16));
        }
    }

    /// <summary>The app's own storage: a folder under JALVOVAN_DATA_DIR, else the local application data.</summary>
    sealed class FolderStorage : IIsolatedStorageFile
    {
        static string Root {
            get {
                string dir = Environment.GetEnvironmentVariable("JALVOVAN_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "JalvoVan");
                return Path.Combine(dir, "IsolatedStorage");
            }
        }

        static string Full(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path) {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
