/*
 * Builds each endpoint URI from the configured POS endpoint plus a fixed action path, sends the
 * request through the injected request provider, and returns the deserialized reply. Edit-session
 * calls, single-order reads, payments-by-id and messages use the provider's fast-timeout methods.
 * Payment, print, closed-order, split and action posts use the plain Get/Post methods. The two
 * active-order reads also narrow the returned orders by sales type, choosing the field to match on
 * from the running app version. Product line reads turn any failure into a newly constructed
 * result object.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Brimera.Objects;
using JalvoVan.Helpers;
using JalvoVan.Models;
using JalvoVan.Services.RequestProvider;
using JalvoVan.Services.Settings;

namespace JalvoVan.Services
{
    /// <summary>
    /// The endpoint is read from the settings service on each call rather than cached here.
    /// </summary>
    public class OrderService : IOrderService
    {
        private readonly IRequestProvider _requestProvider;

        private readonly ISettingsService _settingsService;

        /// <summary>
        /// No argument is checked here, so a null service only fails with a NullReferenceException
        /// at the first call that uses it.
        /// </summary>
        public OrderService(IRequestProvider requestProvider, ISettingsService settingsService)
        {
            _requestProvider = requestProvider;
            _settingsService = settingsService;
        }

        /// <summary>
        /// Begin, new and end edit share one shape: the whole SalesOrder is posted as the body to a
        /// fixed action with the fast timeout, and a SalesOrderMobileObject is read back. Only the
        /// action path differs.
        /// </summary>
        public async Task<SalesOrderMobileObject> BeginEditSalesOrderAsync(SalesOrder salesOrder)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "BeginEditSalesOrder");
            SalesOrderMobileObject generatedResult = await _requestProvider.PostFastTimeOutAsync<SalesOrderMobileObject>(uri, salesOrder);
            return await Task.FromResult(generatedResult);
        }

        public async Task<SalesOrderMobileObject> NewSalesOrderAsync(SalesOrder salesOrder)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "NewSalesOrder");
            SalesOrderMobileObject generatedResult = await _requestProvider.PostFastTimeOutAsync<SalesOrderMobileObject>(uri, salesOrder);
            return await Task.FromResult(generatedResult);
        }

        public async Task<SalesOrderMobileObject> EndEditSalesOrderAsync(SalesOrder salesOrder)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "EndEditSalesOrder");
            SalesOrderMobileObject generatedResult = await _requestProvider.PostFastTimeOutAsync<SalesOrderMobileObject>(uri, salesOrder);
            return await Task.FromResult(generatedResult);
        }

        /// <summary>
        /// Fetches open orders from the mobile action and keeps only those whose sales type is in
        /// the SalesType pad lists. For example, if three orders come back and only one has a code
        /// listed in PadSalesTypeCodes, an app on the code branch gets a one-element array. An
        /// empty array skips filtering and is returned as is.
        /// </summary>
        public async Task<SalesOrder[]> GetActiveSalesOrdersForMobileAsync()
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ActiveSalesOrdersForMobile");
            var generatedResult = await _requestProvider.GetFastTimeOutAsync<SalesOrder[]>(uri);
            if(generatedResult.Length > 0){
                // When comparing the app version against this string gives zero or more, orders
                // are matched by SalesTypeCode; otherwise they are matched by SalesTypeName.
                if(Appx.CompareVersion(Appx.Instance.Version, "4.4.2209.418") >= 0)
                    generatedResult = generatedResult.Where(it=> SalesType.PadSalesTypeCodes.Contains(it.SalesTypeCode)).ToArray();
                else
                    generatedResult = generatedResult.Where(it=> SalesType.PadSalesTypeNames.Contains(it.SalesTypeName)).ToArray();
            }
            return await Task.FromResult(generatedResult);

        }
        /// <summary>
        /// Picks the action by app version. If the version compares below the first string,
        /// ActiveSalesOrders is called; otherwise ActiveSalesOrdersForMobile is called. The
        /// sales-type filter that follows is the same as in GetActiveSalesOrdersForMobileAsync, so
        /// results from either action are narrowed the same way.
        /// </summary>
        public async Task<SalesOrder[]> GetActiveSalesOrdersAsync()
        {
            string uri;
            if (Appx.CompareVersion(Appx.Instance.Version, "3.3.17.233") < 0)
            {
                uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ActiveSalesOrders");
            }
            else
            {
                uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ActiveSalesOrdersForMobile");
            }
            var generatedResult = await _requestProvider.GetFastTimeOutAsync<SalesOrder[]>(uri);
            if(generatedResult.Length > 0){
                if(Appx.CompareVersion(Appx.Instance.Version, "4.4.2209.418") >= 0)
                    generatedResult = generatedResult.Where(it=> SalesType.PadSalesTypeCodes.Contains(it.SalesTypeCode)).ToArray();
                else
                    generatedResult = generatedResult.Where(it=> SalesType.PadSalesTypeNames.Contains(it.SalesTypeName)).ToArray();
            }
            return await Task.FromResult(generatedResult);
        }

        /// <summary>
        /// The Guid is interpolated into the path in its default hyphenated form.
        /// </summary>
        public async Task<SalesOrder> GetSalesOrderAsync(Guid salesOrderId)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, $"SalesOrder/{salesOrderId}");
            var generatedResult = await _requestProvider.GetFastTimeOutAsync<SalesOrder>(uri);
            return await Task.FromResult(generatedResult);
        }

        /// <summary>
        /// Requests product lines, optionally for one product. A null id calls ProductLines bare,
        /// while a value calls ProductLines?productId=&lt;guid&gt;. Any exception from building the
        /// URI or from the provider, such as a timeout or a deserialization error, is caught, and a
        /// new ProductLineResult is returned. Callers therefore cannot tell a failure from a real
        /// reply.
        /// </summary>
        public async Task<ProductLineResult> GetProductLinesAsync(Guid? productId)
        {
            try
            {
                var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ProductLines");
                if (productId != null)
                {
                    // The query string is appended after CombineUri so it is not joined in as a
                    // path segment.
                    uri = $"{uri}?productId={productId.Value}";
                }
                var generatedResult = await _requestProvider.GetAsync<ProductLineResult>(uri);
                return await Task.FromResult(generatedResult);
            }
            catch (Exception)
            {
                return new ProductLineResult();
            }
        }

        /// <summary>
        /// Mirrors GetProductLinesAsync for configuration lines: the same optional productId query,
        /// the plain GetAsync, and the same fallback to a new result object on any exception.
        /// </summary>
        public async Task<ProductConfigurationLineResult> GetProductConfigurationLinesAsync(Guid? productId)
        {
            try
            {
                var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ProductConfigurationLines");
                if (productId != null)
                {
                    uri = $"{uri}?productId={productId.Value}";
                }
                var generatedResult = await _requestProvider.GetAsync<ProductConfigurationLineResult>(uri);
                return await Task.FromResult(generatedResult);
            }
            catch (Exception)
            {
                return new ProductConfigurationLineResult();
            }
        }
        

        /// <summary>
        /// Reads the order object for an id from SalesOrderObject/{id} and deserializes it as a
        /// MergeImportSalesOrderObject.
        /// </summary>
        public async Task<MergeImportSalesOrderObject> GetSalesOrderObjectAsync(Guid salesOrderId)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, $"SalesOrderObject/{salesOrderId}");
            var generatedResult = await _requestProvider.GetFastTimeOutAsync<MergeImportSalesOrderObject>(uri);
            return await Task.FromResult(generatedResult);
        }

        /// <summary>
        /// Returns the provider's task without awaiting it, so any exception surfaces when the
        /// caller awaits the returned task.
        /// </summary>
        public Task<SalesOrderPayment[]> GetSalesOrderPaymentsAsync(Guid salesOrderId)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, $"SalesOrderPayments/{salesOrderId}");
            return _requestProvider.GetFastTimeOutAsync<SalesOrderPayment[]>(uri);
        }



        /// <summary>
        /// Posts a message with the fast timeout and returns the Message the server sends back.
        /// </summary>
        public Task<Message> PostMessageAsync(Message message)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "Message");
            return _requestProvider.PostFastTimeOutAsync<Message>(uri, message);
        }

        /// <summary>
        /// Split and mobile object posts use the normal timeout, unlike the begin, end and abort
        /// edit calls.
        /// </summary>
        public Task<SalesOrderMobileSplitObject> PostSalesOrderMobileSplitObjectAsync(SalesOrderMobileSplitObject salesOrderMobileSplitObject)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "SalesOrderMobileSplitObject");
            return _requestProvider.PostAsync<SalesOrderMobileSplitObject>(uri, salesOrderMobileSplitObject);
        }

        public Task<SalesOrderMobileObject> PostSalesOrderMobileObjectAsync(SalesOrderMobileObject salesOrderMobileObject)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "SalesOrderMobileObject");
            return _requestProvider.PostAsync<SalesOrderMobileObject>(uri, salesOrderMobileObject);
        }

        /// <summary>
        /// Abort goes through the fast-timeout post like begin and end edit, sending the mobile
        /// object rather than a SalesOrder.
        /// </summary>
        public Task<SalesOrderMobileObject> PostAbortEditSalesOrderMobileObjectAsync(SalesOrderMobileObject salesOrderMobileObject)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "AbortEditSalesOrderMobileObject");
            return _requestProvider.PostFastTimeOutAsync<SalesOrderMobileObject>(uri, salesOrderMobileObject);
        }

        /// <summary>
        /// Posts a payment transaction with the normal timeout and returns the server's
        /// SalesOrderPaymentResult.
        /// </summary>
        public async Task<SalesOrderPaymentResult> PostSalesOrderPaymentAsync(SalesOrderPaymentTransaction transaction)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "SalesOrderPayment");
            var generatedResult = await _requestProvider.PostAsync<SalesOrderPaymentResult>(uri, transaction);
            return await Task.FromResult(generatedResult);
        }

        /// <summary>
        /// Sends the print request to the ServerPrint action and returns the PrintRequest the
        /// server sends back.
        /// </summary>
        public async Task<PrintRequest> PostServerPrintAsync(PrintRequest printRequest)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ServerPrint");
            var generatedResult = await _requestProvider.PostAsync<PrintRequest>(uri, printRequest);
            return await Task.FromResult(generatedResult);
        }

        /// <summary>
        /// Closed-order queries are sent as POST so the filter travels in the body. Orders and
        /// their payments come from two separate actions that take the same filter type.
        /// </summary>
        public async Task<SalesOrder[]> PostGetClosedSalesOrdersAsync(ClosedSalesOrderFilter filter)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ClosedSalesOrders");
            var generatedResult = await _requestProvider.PostAsync<SalesOrder[]>(uri, filter);
            return await Task.FromResult(generatedResult);
        }

        public async Task<SalesOrderPayment[]> PostGetClosedSalesOrderPaymentsAsync(ClosedSalesOrderFilter filter)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ClosedSalesOrderPayments");
            var generatedResult = await _requestProvider.PostAsync<SalesOrderPayment[]>(uri, filter);
            return await Task.FromResult(generatedResult);
        }

        /// <summary>
        /// Action objects for open orders and for closed reports are posted to their own actions
        /// with the normal timeout, and the server's copy is returned.
        /// </summary>
        public async Task<SalesOrderMobileActionObject> PostSalesOrderMobileActionObjectAsync(SalesOrderMobileActionObject salesOrderMobileActionObject)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "SalesOrderMobileActionObject");
            var generatedResult = await _requestProvider.PostAsync<SalesOrderMobileActionObject>(uri, salesOrderMobileActionObject);
            return await Task.FromResult(generatedResult);
        }
        public async Task<ClosedReportMobileActionObject> PostClosedReportMobileActionObjectAsync(ClosedReportMobileActionObject closedReportMobileActionObject)
        {
            var uri = UriHelper.CombineUri(_settingsService.CarrePOSEndpoint, "ClosedReportMobileActionObject");
            var generatedResult = await _requestProvider.PostAsync<ClosedReportMobileActionObject>(uri, closedReportMobileActionObject);
            return await Task.FromResult(generatedResult);
        }
    }
}
