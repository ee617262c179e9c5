/*
 * Calls the POS server for carts: each method joins a fixed path onto CarrePOSEndpoint and posts
 * the given filter or transaction through IRequestProvider.PostAsync, returning that call's task
 * as it is. The endpoint is read from settings on every call, so a changed server address takes
 * effect on the next request without rebuilding the service. The class keeps no state of its own,
 * so the order of its calls is up to the caller.
 */
using System.Threading.Tasks;
using Brimera.Dtos;
using Brimera.Objects;
using JalvoVan.Helpers;
using JalvoVan.Services.RequestProvider;
using JalvoVan.Services.Settings;

namespace JalvoVan.Services
{
    /// <summary>
    /// Carts (orders taken elsewhere and waiting on the POS server): list, cancel, restore and
    /// transform into an order the terminal can edit.
    /// </summary>
    public class CartService : ICartService
    {
        /// <summary>
        /// This posts every request and turns each answer into the generic type named at the call.
        /// </summary>
        private readonly IRequestProvider _requestProvider;

        /// <summary>
        /// This supplies CarrePOSEndpoint, which is read on each call rather than stored at
        /// construction.
        /// </summary>
        private readonly ISettingsService _settingsService;

        public CartService(IRequestProvider requestProvider, ISettingsService settingsService)
        {
            _requestProvider = requestProvider;
            _settingsService = settingsService;
        }

        /// <summary>
        /// The filter goes in the request body, and the answer is read as an array of SalesOrder.
        /// </summary>
        public Task<SalesOrder[]> PostPendingCartSalesOrdersAsync(CartFilter filter)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "PendingCartSalesOrders");
            return _requestProvider.PostAsync<SalesOrder[]>(uri, filter);
        }

        public Task<CartDocumentResult> PostCancelCartAsync(CartInfoTransaction transaction)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "CancelCart");
            return _requestProvider.PostAsync<CartDocumentResult>(uri, transaction);
        }

        public Task<CartDocumentResult> PostRestoreCartAsync(CartInfoTransaction transaction)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "RestoreCart");
            return _requestProvider.PostAsync<CartDocumentResult>(uri, transaction);
        }

        /// <summary>
        /// Unlike cancel and restore, this answers with a SalesOrderMobileObject rather than a
        /// CartDocumentResult.
        /// </summary>
        public Task<SalesOrderMobileObject> PostTransformCartToSalesOrderMobileObjectAsync(CartInfoTransaction transaction)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "TransformCartToSalesOrder");
            return _requestProvider.PostAsync<SalesOrderMobileObject>(uri, transaction);
        }
    }
}
