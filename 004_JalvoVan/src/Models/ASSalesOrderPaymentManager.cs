using System;
using Brimera.Objects;
using Brimera.ApplicationObjects;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using JalvoVan.Services;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Models
{
    /// <summary>
    /// Payment helpers. The order service is resolved once in the static constructor.
    /// </summary>
    public static class ASSalesOrderPaymentManager
    {
        static IOrderService _OrderService;

        static ASSalesOrderPaymentManager() {
            _OrderService = ViewModelLocator.Resolve<IOrderService>();
        }

        /// <summary>
        /// Ajoute un règlement à une vente
        /// </summary>
        /// <param name="salesOrder">Vente à régler</param>
        /// <param name="value">Valeur du reglement</param>
        /// <param name="type">Type du reglement</param>
        /// <param name="additionalInfo">Info supplémentaires pour le réglement</param>
        /// <returns>Vente mis à jour</returns>
        public static Task<SalesOrderPaymentResult> AddPaymentToSalesOrderAsync(SalesOrder salesOrder, decimal value, string type, string additionalInfo, string barCode) {
            // Only the order id is sent, not the order. The cash drawer code comes from the
            // current POS machine.
            var salesOrderPayment = new SalesOrderPaymentTransaction {
                AdditionalInfo = additionalInfo,
                BarCode = barCode,
                CashDrawerCode = ASPosMachineManager.GetCashInCashDrawerCode(),
                PaymentType = type,
                Value = value,
                SalesOrderId = salesOrder.SalesOrderId
            };
            return _OrderService.PostSalesOrderPaymentAsync(salesOrderPayment);
        }

        /// <summary>
        /// Crée un nouveau règlement
        /// </summary>
        /// <param name="type">Type du règlement</param>
        /// <param name="value">Valeur du règlement</param>
        /// <returns>Renvoie le réglement créé</returns>
        internal static SalesOrderPayment NewPaymentToSalesOrderOffline(string type, decimal value) {
            var result = new SalesOrderPayment();
            result.Type = type;
            result.PaymentLabel = SalesOrderPayment.GetPaymentLabel(type, SalesOrderPayment.OperationTypePayment);
            result.Qty = 1;
            result.Value = value;
            // Qty is always 1. CreateDate and xModifiedDate share a single read of the server
            // time.
            result.xModifiedDate = result.CreateDate = SystemConfig.ServerDateTimeNow;
            return result;
        }
    }
}
