using System.Threading.Tasks;
using Brimera.Objects;
using JalvoVan.Helpers;
using JalvoVan.Services.RequestProvider;
using JalvoVan.Services.Settings;

namespace JalvoVan.Services
{
    /// <summary>
    /// Downloads the whole configuration (catalogue, users, machines...) from the POS server. It
    /// is the largest answer, hence the long time-out.
    /// </summary>
    public class ConfigDataStore : IConfigDataStore
    {
        private readonly IRequestProvider _requestProvider;

        private readonly ISettingsService _settingsService;

        public ConfigDataStore(IRequestProvider requestProvider, ISettingsService settingsService)
        {
            _requestProvider = requestProvider;
            _settingsService = settingsService;
        }

        public Task<ConfigObject> GetConfigObjectAsync()
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ConfigObject");
            return _requestProvider.GetLongTimeOutAsync<ConfigObject>(uri);
        }
    }
}
