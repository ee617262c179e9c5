using System.Windows.Input;
using JalvoVan.Services.RequestProvider;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    /// <summary>
    /// Dialog for the web api connection: base address, user, password, pos id and whether the
    /// terminal goes through the web api instead of the local server. Values are read from
    /// SettingsService in OnAppearing and written back in OnDisappearing; the http clients are then
    /// rebuilt so the new address and credentials are used at once.
    /// </summary>
    public class CarreWebApiConnectionDialogViewModel : DialogViewModelBase<CarreWebApiConnectionDialogViewModel>
    {
        readonly IRequestProvider _requestProvider;

        string _WebApiBaseAddress1;
        string _WebApiUser;
        string _WebApiPassword;
        string _WebApiPosId;
        bool _UseWebApi;

        // Constructor
        public CarreWebApiConnectionDialogViewModel(IRequestProvider requestProvider) : base()
        {
            _requestProvider = requestProvider;
            Title = "Connexion Web API";
        }


        // --------------------------- System ---------------------------
        public override void OnBackButtonPressed() { Callback?.Invoke(false, this); }

        public override void OnAppearing()
        {
            WebApiBaseAddress1 = SettingsService.WebApiBaseAddress1;
            WebApiUser = SettingsService.WebApiUser;
            WebApiPassword = SettingsService.WebApiPassword;
            WebApiPosId = SettingsService.WebApiPosId;
            UseWebApi = SettingsService.UseWebApi;
        }

        public string WebApiBaseAddress1 { get => _WebApiBaseAddress1; set => SetProperty(ref _WebApiBaseAddress1, value); }
        public string WebApiUser { get => _WebApiUser; set => SetProperty(ref _WebApiUser, value); }
        public string WebApiPassword { get => _WebApiPassword; set => SetProperty(ref _WebApiPassword, value); }
        public string WebApiPosId { get => _WebApiPosId; set => SetProperty(ref _WebApiPosId, value); }
        public bool UseWebApi { get => _UseWebApi; set => SetProperty(ref _UseWebApi, value); }


        // --------------------------- Lifecycle ---------------------------
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            SettingsService.WebApiBaseAddress1 = WebApiBaseAddress1;
            SettingsService.WebApiUser = WebApiUser;
            SettingsService.WebApiPassword = WebApiPassword;
            SettingsService.WebApiPosId = WebApiPosId;
            SettingsService.UseWebApi = UseWebApi;
            // The endpoint (CarrePOSEndpoint) is rebuilt on each read; the clients carry the
            // credentials, so they are rebuilt here.
            _requestProvider.RefreshHttpClients();
        }

        /// <summary>
        /// This passes true to the callback, while the back button passes false. The settings are
        /// saved in OnDisappearing either way.
        /// </summary>
        public ICommand GoBackwardCommand => new Command(() => { Callback?.Invoke(true, this); });
    }
}
