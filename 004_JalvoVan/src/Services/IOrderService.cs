/*
 * Sales order operations, each returning a Task: reading active, single and closed orders with
 * their payments and product lines, posting mobile order objects, splits, messages, print
 * requests, payments and action objects, and the begin, new, end and abort steps of editing an
 * order.
 */
using System;
using System.Threading.Tasks;
using Brimera.Objects;

namespace JalvoVan.Services
{
    public interface IOrderService
    {
        Task<SalesOrder[]> GetActiveSalesOrdersAsync();
        /// <summary>
        /// Both lookups take the same Guid; the first returns the SalesOrder and the second a
        /// MergeImportSalesOrderObject.
        /// </summary>
        Task<SalesOrder> GetSalesOrderAsync(Guid salesOrderId);
        Task<MergeImportSalesOrderObject> GetSalesOrderObjectAsync(Guid salesOrderId);
        Task<SalesOrderMobileObject> PostSalesOrderMobileObjectAsync(SalesOrderMobileObject salesOrderMobileObject);
        Task<SalesOrderMobileSplitObject> PostSalesOrderMobileSplitObjectAsync(SalesOrderMobileSplitObject salesOrderMobileSplitObject);
        Task<SalesOrderMobileObject> PostAbortEditSalesOrderMobileObjectAsync(SalesOrderMobileObject salesOrderMobileObject);
        /// <summary>
        /// productId is nullable, so callers may pass no product; the same holds for the
        /// configuration lines query below.
        /// </summary>
        Task<ProductLineResult> GetProductLinesAsync(Guid? productId);
        Task<ProductConfigurationLineResult> GetProductConfigurationLinesAsync(Guid? productId);
        Task<Message> PostMessageAsync(Message message);
        /// <summary>
        /// Begin, New and End all take a SalesOrder and return its mobile object form; abort
        /// instead takes a mobile object.
        /// </summary>
        Task<SalesOrderMobileObject> BeginEditSalesOrderAsync(SalesOrder salesOrder);
        Task<SalesOrderMobileObject> NewSalesOrderAsync(SalesOrder salesOrder);
        Task<SalesOrderMobileObject> EndEditSalesOrderAsync(SalesOrder salesOrder);
        Task<PrintRequest> PostServerPrintAsync(PrintRequest printRequest);
        Task<SalesOrderPayment[]> GetSalesOrderPaymentsAsync(Guid salesOrderId);
        Task<SalesOrderPaymentResult> PostSalesOrderPaymentAsync(SalesOrderPaymentTransaction transaction);
        /// <summary>
        /// Both closed-order queries share ClosedSalesOrderFilter; one returns the orders and the
        /// other their payments.
        /// </summary>
        Task<SalesOrder[]> PostGetClosedSalesOrdersAsync(ClosedSalesOrderFilter filter);
        Task<SalesOrderPayment[]> PostGetClosedSalesOrderPaymentsAsync(ClosedSalesOrderFilter filter);
        Task<SalesOrderMobileActionObject> PostSalesOrderMobileActionObjectAsync(SalesOrderMobileActionObject salesOrderMobileActionObject);
        Task<ClosedReportMobileActionObject> PostClosedReportMobileActionObjectAsync(ClosedReportMobileActionObject closedReportMobileActionObject);
    }
}
