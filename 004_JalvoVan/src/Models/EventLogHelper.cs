/*
 * Builds EventLog audit records for sales order line changes, manual drawer openings, payment
 * corrections and reprints. Each static factory stamps a new Guid and the server clock, takes user
 * and machine names from its arguments, sets a category, message and type, and returns the record
 * without storing it. Records tied to an order carry its id and its GetActualNumber() as
 * SourceInfo. Where money is affected, Value holds the signed amount of the change.
 */
using System;
using Brimera.Objects;
using Brimera.ApplicationObjects;

namespace JalvoVan.Models
{
    public static class EventLogHelper
    {

        #region Factories

        /// <summary>
        /// Logs a change of a line's quantity from originalQty to the current Qty. Value is signed
        /// by the direction of the change, so an increase yields a positive amount even though the
        /// name says down.
        /// </summary>
        public static EventLog GetDownQtySalesOrderDetailEvent(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, double originalQty)
        {

            EventLog eventLog = null;

            // A free line brings in no money, so Value stays 0 for it.
            decimal eventValue = 0;
            if (!salesOrderDetail.IsFree)
            {
                // Example: UnitPrice 2.50, originalQty 3 and new Qty 1 give 2.50 * (1 - 3) =
                // -5.00. The double difference is converted to decimal before the multiply.
                eventValue = salesOrderDetail.UnitPrice * Convert.ToDecimal(salesOrderDetail.Qty - originalQty);
            }

            // User and machine come from the order's Edit fields, so these must already name
            // whoever made the change.
            eventLog = new EventLog
            {
                Category = "COMMANDE",
                Date = SystemConfig.ServerDateTimeNow,
                EventLogId = Guid.NewGuid(),
                PosMachineName = salesOrder.EditPosMachineName,
                UserLogin = salesOrder.EditUserLogin,
                Message = string.Format("{0} : QUANTITE DE {1} A {2}", salesOrderDetail.Name, originalQty, salesOrderDetail.Qty),
                SourceSalesOrderId = salesOrder.SalesOrderId,
                SourceSalesOrderDetailId = salesOrderDetail.SalesOrderDetailId,
                SourceInfo = salesOrder.GetActualNumber(),
                Value = eventValue,
                Type = EEventLogType.QuantityDown
            };

            return eventLog;

        }

        /// <summary>
        /// Logs a line given away for free. Value is the full line price negated, for example Qty 2
        /// at UnitPrice 4.00 gives -8.00. IsFree is not checked here.
        /// </summary>
        public static EventLog GetFreeSalesOrderDetailEvent(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail)
        {

            EventLog eventLog = null;

            eventLog = new EventLog
            {
                Category = "COMMANDE",
                Date = SystemConfig.ServerDateTimeNow,
                EventLogId = Guid.NewGuid(),
                PosMachineName = salesOrder.EditPosMachineName,
                UserLogin = salesOrder.EditUserLogin,
                Message = string.Format("{0} {1} {2}", salesOrderDetail.Qty, salesOrderDetail.Name, "OFFERT"),
                SourceSalesOrderId = salesOrder.SalesOrderId,
                SourceSalesOrderDetailId = salesOrderDetail.SalesOrderDetailId,
                SourceInfo = salesOrder.GetActualNumber(),
                Value = -(salesOrderDetail.UnitPrice * Convert.ToDecimal(salesOrderDetail.Qty)),
                Type = EEventLogType.Free
            };

            return eventLog;

        }

        /// <summary>
        /// Logs a change of a line's discount from originalDiscountValue to the current
        /// DiscountValue. Value is new minus old, so raising a discount from 1.00 to 3.00 stores
        /// 2.00.
        /// </summary>
        public static EventLog GetDownTotalDueSalesOrderDetailEvent(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, decimal originalDiscountValue)
        {

            EventLog eventLog = null;

            eventLog = new EventLog
            {
                Category = "COMMANDE",
                Date = SystemConfig.ServerDateTimeNow,
                EventLogId = Guid.NewGuid(),
                PosMachineName = salesOrder.EditPosMachineName,
                UserLogin = salesOrder.EditUserLogin,
                Message = string.Format("REMISE {0} DE {1} A {2:c}", salesOrderDetail.Name, originalDiscountValue, salesOrderDetail.DiscountValue),
                SourceSalesOrderId = salesOrder.SalesOrderId,
                SourceSalesOrderDetailId = salesOrderDetail.SalesOrderDetailId,
                SourceInfo = salesOrder.GetActualNumber(),
                Value = salesOrderDetail.DiscountValue - originalDiscountValue,
                Type = EEventLogType.LineDiscount
            };

            return eventLog;

        }

        /// <summary>
        /// Logs a manual cash drawer opening. salesOrderId is nullable, and no Value, detail id or
        /// SourceInfo is set.
        /// </summary>
        public static EventLog GetManualOpendDrawerEvent(string userLogin, string posMachineName, Guid? salesOrderId)
        {

            EventLog eventLog = null;
            eventLog = new EventLog
            {
                Category = "TIROIR",
                Date = SystemConfig.ServerDateTimeNow,
                EventLogId = Guid.NewGuid(),
                PosMachineName = posMachineName,
                UserLogin = userLogin,
                Message = "OUVERTURE TIROIR MANUELLE",
                SourceSalesOrderId = salesOrderId,
                Type = EEventLogType.CaseOpen
            };

            return eventLog;

        }

        /// <summary>
        /// Logs a payment correction described by negSalesOrderPayment. User and machine come from
        /// that payment's Create fields, not from the order's Edit fields.
        /// </summary>
        public static EventLog GetDownSalesOrderPaymentEvent(SalesOrder sourceSalesOrder, Guid sourceSalesOrderPaymentId, SalesOrderPayment negSalesOrderPayment)
        {

            EventLog eventLog = null;
            // The message always shows the amount as zero or negative, so TotalValue 12.00 prints
            // as -12.00. Value keeps TotalValue with its own sign.
            eventLog = new EventLog
            {
                Category = "ENCAISSEMENT",
                Date = SystemConfig.ServerDateTimeNow,
                EventLogId = Guid.NewGuid(),
                PosMachineName = negSalesOrderPayment.CreatePosMachineName,
                UserLogin = negSalesOrderPayment.CreateUserLogin,
                SourceSalesOrderId = sourceSalesOrder.SalesOrderId,
                Message = string.Format("CORRECTION ENCAISSEMENT : {0} {1}", negSalesOrderPayment.TotalValue > 0 ? -negSalesOrderPayment.TotalValue : negSalesOrderPayment.TotalValue, negSalesOrderPayment.Type),
                Type = EEventLogType.PaymentDown,
                Value = negSalesOrderPayment.TotalValue,
                SourceInfo = sourceSalesOrder.GetActualNumber()
            };

            return eventLog;
        }

        /// <summary>
        /// Logs a reprint of an order document, and salesOrderPrintType picks which number and
        /// category are recorded.
        /// </summary>
        public static EventLog GetDuplicateSalesOrderPrintEvent(string userLogin, string posMachineName, SalesOrder sourceSalesOrder, Int32 salesOrderPrintType)
        {

            EventLog eventLog = null;

            // Print types 0 and 3 are logged under COMMANDE with SalesOrderNumber. Every other
            // value falls through to FACTURATION with ReceiptNumber.
            if (salesOrderPrintType == 0 || salesOrderPrintType == 3)
            {
                eventLog = new EventLog
                {
                    Category = "COMMANDE",
                    Date = SystemConfig.ServerDateTimeNow,
                    EventLogId = Guid.NewGuid(),
                    PosMachineName = posMachineName,
                    UserLogin = userLogin,
                    SourceSalesOrderId = sourceSalesOrder.SalesOrderId,
                    Message = string.Format("RE-IMPRESSION {0} {1}", sourceSalesOrder.Name, sourceSalesOrder.SalesOrderNumber),
                    SourceInfo = sourceSalesOrder.GetActualNumber(),
                    Type = EEventLogType.Reprint
                };
            }
            else
            {
                eventLog = new EventLog
                {
                    Category = "FACTURATION",
                    Date = SystemConfig.ServerDateTimeNow,
                    EventLogId = Guid.NewGuid(),
                    PosMachineName = posMachineName,
                    UserLogin = userLogin,
                    SourceInfo = sourceSalesOrder.GetActualNumber(),
                    SourceSalesOrderId = sourceSalesOrder.SalesOrderId,
                    Message = string.Format("RE-IMPRESSION {0} {1}", sourceSalesOrder.Name, sourceSalesOrder.ReceiptNumber),
                    Type = EEventLogType.Reprint
                };
            }

            return eventLog;
        }
        #endregion Factories

    }

}
