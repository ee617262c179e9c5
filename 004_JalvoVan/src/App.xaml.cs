using JalvoVan.Models;
using JalvoVan.Services.Navigation;
using JalvoVan.Services.Settings;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan
{
    /// <summary>
    /// The Forms application. The platform services (notifications, payment, printer) are
    /// registered on DependencyService by the Android head before it is built.
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }

        protected override async void OnStart()
        {
            LoadSettingsIntoAppx();
            await ViewModelLocator.Resolve<INavigationService>().InitializeAsync();
        }

        protected override void OnSleep()
        {
            Appx.Instance.IsSleeping = true;
        }

        protected override void OnResume()
        {
            Appx.Instance.IsSleeping = false;
        }

        /// <summary>
        /// Copies into Appx the settings it exposes to the screens: the payment mode and the
        /// keyboard look.
        /// </summary>
        static void LoadSettingsIntoAppx()
        {
            var settings = ViewModelLocator.Resolve<ISettingsService>();
            var appx = Appx.Instance;
            appx.IsCarrePAY = settings.IsCarrePAY;
            appx.IsCarrePAYWithNepting = settings.IsCarrePAY && settings.SelectedPaymentService == (int)EPaymentService.Nepting;
            appx.IsCarrePAYWithYavin = settings.IsCarrePAY && settings.SelectedPaymentService == (int)EPaymentService.Yavin;
            appx.KeyboardFontSize = settings.KeyboardFontSize;
            appx.KeyboardDisplayMode = settings.KeyBoardDisplayMode;
        }
    }
}
