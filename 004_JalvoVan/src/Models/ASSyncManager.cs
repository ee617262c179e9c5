/*
 * Sends offline order changes to the order service and assembles the object that carries them.
 * GetSalesOrderMobileObject collects one order with its details, payments, event logs and POS
 * machine events from the operational cache into a SalesOrderMobileObject. The three Post methods
 * forward such objects, or a split object, to the service. They return the service's reply and
 * rethrow any exception to their caller.
 */
using System;
using System.Linq;
using Brimera.Objects;
using System.Threading.Tasks;
using JalvoVan.Services;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Models
{
    public static class ASSyncManager
    {
        static IOrderService _OrderService;

        static ASSyncManager() {
            _OrderService = ViewModelLocator.Resolve<IOrderService>();
        }
        
        /// <summary>
        /// Envoie un objet SalesOrderMobileSplitObject au serveur
        /// </summary>
        /// <param name="salesOrderMobileSplitObject">Objet de type SalesOrderMobileSplitObject contenant les modifications à envoyer vers le serveur</param>
        /// <returns>Renvoie les données reçu du serveur</returns>
        internal static async Task<SalesOrderMobileSplitObject> PostSalesOrderMobileSplitObjectAsync(SalesOrderMobileSplitObject salesOrderMobileSplitObject) {
            // The catch rethrows the same exception, so every service failure reaches the caller.
            try {
                var result = await _OrderService.PostSalesOrderMobileSplitObjectAsync(salesOrderMobileSplitObject);
                return result;
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Envoie un objet SalesOrderMobileObject au serveur
        /// </summary>
        /// <param name="salesOrderMobileObject">Objet de type SalesOrderMobileObject contenant les modifications à envoyer vers le serveur</param>
        /// <returns>Renvoie les données reçu du serveur</returns>
        internal static async Task<SalesOrderMobileObject> PostSalesOrderMobileObjectAsync(SalesOrderMobileObject salesOrderMobileObject) {
            try {
                var result = await _OrderService.PostSalesOrderMobileObjectAsync(salesOrderMobileObject);
                return result;
            } catch (Exception ex) {
                throw ex;
            }
        }
        /// <summary>
        /// Posts the abort of an edit in progress and returns the server's reply; failures
        /// propagate the same way as in the other two posts.
        /// </summary>
        internal static async Task<SalesOrderMobileObject> PostAbortEditSalesOrderMobileObjectAsync(SalesOrderMobileObject salesOrderMobileObject) {
            try {
                var result = await _OrderService.PostAbortEditSalesOrderMobileObjectAsync(salesOrderMobileObject);
                return result;
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Reads everything from the local cache, so the order id has to be cached. Details come
        /// through ASSalesOrderDetailManager and are waited on synchronously. Payments, event logs
        /// and machine events are copied into a new array or list, so later cache changes do not
        /// alter what is sent.
        /// </summary>
        public static SalesOrderMobileObject GetSalesOrderMobileObject(Guid salesOrderId) {
            var salesOrderMobileObject = new SalesOrderMobileObject();
            salesOrderMobileObject.MobileVersion = Appx.Instance.MobileVersion;
            salesOrderMobileObject.SalesOrder = ASSalesOrderManager.GetSalesOrderOffline(salesOrderId);
            salesOrderMobileObject.SalesOrderDetails = ASSalesOrderDetailManager.GetSalesOrderDetailsAsync(salesOrderMobileObject.SalesOrder).Result.ToArray(); 
            salesOrderMobileObject.SalesOrderPayments = Appx.Instance.Op.SalesOrders.GetInstance(salesOrderId).SalesOrderPayments.ToArray();
            salesOrderMobileObject.EventLogs = Appx.Instance.Op.SalesOrders.GetInstance(salesOrderId).EventLogs.ToList();
            salesOrderMobileObject.PosMachineEvents = Appx.Instance.Op.SalesOrders.GetInstance(salesOrderId).PosMachineEvents.ToArray();
            return salesOrderMobileObject;
        }

    }
}
