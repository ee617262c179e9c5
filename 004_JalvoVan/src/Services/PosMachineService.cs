/*
 * Talks to the POS server about the device itself: probing a server at a given address, reading
 * its machine name, registering this machine, and fetching messages for a target machine. Each
 * method builds a URI from the settings service and hands it to the injected request provider.
 * Only PingAsync targets an address the caller passes in; the rest use the configured endpoint.
 */
using System;
using System.Threading.Tasks;
using Brimera.Objects;
using JalvoVan.Helpers;
using JalvoVan.Models;
using JalvoVan.Services.RequestProvider;
using JalvoVan.Services.Settings;

namespace JalvoVan.Services
{
    public class PosMachineService : IPosMachineService
    {
        private readonly IRequestProvider _requestProvider;

        private readonly ISettingsService _settingsService;

        public PosMachineService(IRequestProvider requestProvider, ISettingsService settingsService)
        {
            _requestProvider = requestProvider;
            _settingsService = settingsService;
        }

        /// <summary>
        /// Builds the endpoint for the supplied ip through settings instead of using the configured
        /// one. It then calls the provider's test GET on ServerMachineName, so the reply is the
        /// name that server reports.
        /// </summary>
        public async Task<string> PingAsync(string ip)
        {
            var uri = UriHelper.CombineUri(_settingsService.GetCarrePOSEndPoint(ip), "ServerMachineName");
            var generatedResult = await _requestProvider.GetTestAsync<string>(uri);
            return await Task.FromResult(generatedResult);
        }

        public async Task<string> GetServerMachineNameAsync()
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ServerMachineName");
            var generatedResult = await _requestProvider.GetAsync<string>(uri);
            return await Task.FromResult(generatedResult);
        }

        public async Task<PosMachine> RegisterPosMachineToServerAsync(PosMachine posMachine)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "RegisterPosMachine");
            var generatedResult = await _requestProvider.PostAsync<PosMachine>(uri, posMachine);
            return await Task.FromResult(generatedResult);
        }

        /// <summary>
        /// targetPosMachine is passed to CombineUri as a further path part after NewMessages, and
        /// the read uses the fast timeout.
        /// </summary>
        public async Task<Message[]> GetNewMessagesAsync(string targetPosMachine)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "NewMessages", targetPosMachine);
            var generatedResult = await _requestProvider.GetFastTimeOutAsync<Message[]>(uri);
            return await Task.FromResult(generatedResult);
        }
    }
}
