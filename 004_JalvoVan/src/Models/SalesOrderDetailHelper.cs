using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Brimera.ApplicationObjects;
using Brimera.Objects;

namespace JalvoVan.Models
{
    /// <summary>
    /// Offline helpers on the lines of an order held in memory (Appx.Instance.Op): the root-line
    /// dictionary, the amounts of a line, copies and negative lines, free lines and the contextual
    /// data of the POS events.
    /// </summary>
    public static class SalesOrderDetailHelper
    {
        #region Dictionary

        /// <summary>
        /// The live root-line dictionary of the order in memory, keyed by line id. An order that is
        /// not in memory gets a new empty dictionary that is not kept.
        /// </summary>
        public static Task<Dictionary<Guid, SalesOrderDetail>> GetSalesOrderDetailDictionaryAsync(SalesOrder salesOrder)
        {
            var opSalesOrder = Appx.Instance.Op.SalesOrders.GetInstance(salesOrder.SalesOrderId);
            if (opSalesOrder == null)
                return Task.FromResult(new Dictionary<Guid, SalesOrderDetail>());
            if (opSalesOrder.SalesOrderDetails == null)
                opSalesOrder.SalesOrderDetails = new Dictionary<Guid, SalesOrderDetail>();
            return Task.FromResult(opSalesOrder.SalesOrderDetails);
        }

        #endregion

        #region Amounts

        /// <summary>
        /// Works out the amounts of one line (its children keep their own): SubTotal = Qty × UnitPrice,
        /// TotalDue = SubTotal - DiscountValue (zero for a free line), and the tax included in
        /// TotalDue at TaxRate (a rate such as 0.2; none for a line without tax). Example: 2 × 5.00
        /// with 1.00 off at 0.1 gives 9.00 due, 0.8182 tax, 8.1818 without tax.
        /// </summary>
        public static void RefreshProperties(SalesOrderDetail salesOrderDetail)
        {
            salesOrderDetail.SubTotal = (decimal)salesOrderDetail.Qty * salesOrderDetail.UnitPrice;
            salesOrderDetail.TotalDue = salesOrderDetail.IsFree ? decimal.Zero : salesOrderDetail.SubTotal - salesOrderDetail.DiscountValue;
            if (salesOrderDetail.IsWoTax)
                salesOrderDetail.TaxAmount = decimal.Zero;
            else
                salesOrderDetail.TaxAmount = salesOrderDetail.TotalDue * (decimal)salesOrderDetail.TaxRate / (1m + (decimal)salesOrderDetail.TaxRate);
            salesOrderDetail.TotalDueWoTax = salesOrderDetail.TotalDue - salesOrderDetail.TaxAmount;
        }

        #endregion

        #region Line type

        /// <summary>
        /// Marks the line as a composition (same as SalesOrderHelper.SetCompoFlag).
        /// </summary>
        public static void SetCompoFlag(SalesOrderDetail salesOrderDetail)
        {
            SalesOrderHelper.SetCompoFlag(salesOrderDetail);
        }

        #endregion

        #region Copies and negative lines

        /// <summary>
        /// Adds a copy of the line at quantity qty, in the same place (under parentSalesOrderDetail
        /// when given, else under the line's own parent, else as a root line). The copy is a new,
        /// unsent line ordered now by userLogin on posMachineName, with the given status, send status
        /// and stock binding; cancelledSalesOrderDetailId marks it as the cancellation of that line.
        /// A percentage discount is worked out again for qty, a fixed one is scaled with the
        /// quantity. With withDetails the children are copied with quantities in the same proportion,
        /// otherwise the copy has none.
        /// </summary>
        public static Task<SalesOrderDetail> InternalCopySalesOrderDetail(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, double qty, bool isStockBinding,
                                                                          ESalesStatus status, int sendStatus, bool withDetails, SalesOrderDetail parentSalesOrderDetail,
                                                                          string userLogin, string posMachineName, Guid? cancelledSalesOrderDetailId = null)
        {
            var copy = CopyTree(salesOrderDetail, qty, status, sendStatus, withDetails, userLogin, posMachineName, SystemConfig.ServerDateTimeNow);
            copy.IsStockBinding = isStockBinding;
            copy.CancelledSalesOrderDetailId = cancelledSalesOrderDetailId;
            AddBeside(salesOrder, salesOrderDetail, parentSalesOrderDetail, copy);
            return Task.FromResult(copy);
        }

        /// <summary>
        /// Adds the negative of the line (same place, opposite quantities, children included), which
        /// cancels it in the totals. The negative line is unsent, so it goes to preparation as a
        /// cancellation; it records the cancelled line and negativeReason. With isCancellation
        /// (a line already at a cancelled status or past it) it takes the line's status.
        /// </summary>
        public static Task<SalesOrderDetail> InternalCreateAndAddNegativeSalesOrderDetail(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, string userLogin,
                                                                                          string posMachineName, string negativeReason, bool isCancellation)
        {
            return Task.FromResult(CreateAndAddNegative(salesOrder, null, salesOrderDetail, userLogin, posMachineName, negativeReason, isCancellation));
        }

        /// <summary>
        /// Same as InternalCreateAndAddNegativeSalesOrderDetail for a child line, added under
        /// parentSalesOrderDetail.
        /// </summary>
        public static SalesOrderDetail InternalCreateAndAddNegativeSalesOrderDetailDetail(SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail, SalesOrderDetail salesOrderDetail,
                                                                                          string userLogin, string posMachineName, string negativeReason, bool isCancellation)
        {
            return CreateAndAddNegative(salesOrder, parentSalesOrderDetail, salesOrderDetail, userLogin, posMachineName, negativeReason, isCancellation);
        }

        private static SalesOrderDetail CreateAndAddNegative(SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail, SalesOrderDetail salesOrderDetail,
                                                             string userLogin, string posMachineName, string negativeReason, bool isCancellation)
        {
            var status = isCancellation ? salesOrderDetail.Status : ESalesStatus.NONE;
            var negative = CopyTree(salesOrderDetail, -salesOrderDetail.Qty, status, 0, true, userLogin, posMachineName, SystemConfig.ServerDateTimeNow);
            negative.CancelledSalesOrderDetailId = salesOrderDetail.SalesOrderDetailId;
            negative.NegativeReason = negativeReason;
            AddBeside(salesOrder, salesOrderDetail, parentSalesOrderDetail, negative);
            return negative;
        }

        /// <summary>
        /// Copies the line and, with withDetails, its children (quantities scaled by qty / line
        /// quantity, to 3 decimals); the copies get new ids and point at their new parent.
        /// </summary>
        private static SalesOrderDetail CopyTree(SalesOrderDetail source, double qty, ESalesStatus status, int sendStatus, bool withDetails,
                                                 string userLogin, string posMachineName, DateTime now)
        {
            var copy = SalesOrderDetail.Clone(source);
            copy.SalesOrderDetailId = Guid.NewGuid();
            copy.Qty = qty;
            copy.Status = status;
            copy.SendStatus = sendStatus;
            copy.IsCancelled = false;
            copy.CancelledSalesOrderDetailId = null;
            copy.OrderUserLogin = userLogin;
            copy.OrderPosMachineName = posMachineName;
            copy.CreateDate = now;
            copy.OrderDate = now;
            copy.ModifiedDate = now;
            copy.ShippedDate = null;
            copy.xModifiedDate = now;

            if (source.DiscountPercentInfo != null)
                copy.DiscountValue = Math.Round(Convert.ToDecimal(source.DiscountPercentInfo.Value) * copy.UnitPrice * Convert.ToDecimal(qty), 2, MidpointRounding.AwayFromZero);
            else if (source.DiscountValue != decimal.Zero && source.Qty != 0)
                copy.DiscountValue = Math.Round(source.DiscountValue / (decimal)source.Qty * (decimal)qty, 2, MidpointRounding.AwayFromZero);

            if (source.SalesOrderDetailAdjectives != null)
            {
                copy.SalesOrderDetailAdjectives = source.SalesOrderDetailAdjectives.Select(a => new SalesOrderDetailAdjective()
                {
                    SalesOrderDetailAdjectiveId = Guid.NewGuid(),
                    SalesOrderDetailId = copy.SalesOrderDetailId,
                    Index = a.Index,
                    Qty = a.Qty,
                    Name = a.Name,
                    IsCancelled = a.IsCancelled,
                    xModifiedDate = now
                }).ToArray();
            }

            if (withDetails && source.SalesOrderDetails != null && source.SalesOrderDetails.Length > 0)
            {
                var children = new List<SalesOrderDetail>();
                foreach (var child in source.SalesOrderDetails)
                {
                    var childQty = source.Qty != 0 ? Math.Round(qty * (child.Qty / source.Qty), 3, MidpointRounding.AwayFromZero) : qty;
                    var childCopy = CopyTree(child, childQty, status, child.SendStatus < 0 ? child.SendStatus : sendStatus, true, userLogin, posMachineName, now);
                    childCopy.ParentSalesOrderDetailId = copy.SalesOrderDetailId;
                    children.Add(childCopy);
                }
                copy.SalesOrderDetails = children.ToArray();
            }
            else
            {
                copy.SalesOrderDetails = null;
                copy.ItemsCount &= ~SalesOrderDetailContainsFlags.ContainsDetails;
            }

            RefreshProperties(copy);
            return copy;
        }

        /// <summary>
        /// Puts newSalesOrderDetail where salesOrderDetail is: under the given parent, else under the
        /// line's parent found in the order, else in the root-line dictionary.
        /// </summary>
        private static void AddBeside(SalesOrder salesOrder, SalesOrderDetail salesOrderDetail, SalesOrderDetail parentSalesOrderDetail, SalesOrderDetail newSalesOrderDetail)
        {
            var parent = parentSalesOrderDetail;
            if (parent == null && salesOrderDetail.ParentSalesOrderDetailId.HasValue)
                parent = ASSalesOrderDetailManager.FindSalesOrderDetail(salesOrder, salesOrderDetail.ParentSalesOrderDetailId.Value);

            if (parent != null)
            {
                newSalesOrderDetail.ParentSalesOrderDetailId = parent.SalesOrderDetailId;
                var list = parent.SalesOrderDetails == null ? new List<SalesOrderDetail>() : parent.SalesOrderDetails.ToList();
                list.Add(newSalesOrderDetail);
                parent.SalesOrderDetails = list.ToArray();
                SalesOrderHelper.SetContainsDetailsFlag(parent);
            }
            else
            {
                newSalesOrderDetail.ParentSalesOrderDetailId = null;
                var dic = GetSalesOrderDetailDictionaryAsync(salesOrder).Result;
                dic[newSalesOrderDetail.SalesOrderDetailId] = newSalesOrderDetail;
            }
        }

        #endregion

        #region Free

        /// <summary>
        /// Makes the line free (nothing due) and, with applyToDetails, its children too; the order
        /// totals are worked out again and a "free" event is logged on the order in memory.
        /// </summary>
        public static SalesOrderDetail FreeSalesOrderDetail(SalesOrderDetail salesOrderDetail, SalesOrder salesOrder, bool applyToDetails)
        {
            SetFree(salesOrderDetail, applyToDetails);

            var opSalesOrder = Appx.Instance.Op.SalesOrders.GetInstance(salesOrder.SalesOrderId);
            if (opSalesOrder != null)
                opSalesOrder.EventLogs.Add(EventLogHelper.GetFreeSalesOrderDetailEvent(salesOrder, salesOrderDetail));

            ASSalesOrderManager.RefreshPropertiesOffline(salesOrder);
            return salesOrderDetail;
        }

        private static void SetFree(SalesOrderDetail salesOrderDetail, bool applyToDetails)
        {
            salesOrderDetail.IsFree = true;
            salesOrderDetail.IsCustomized = true;
            salesOrderDetail.ModifiedDate = SystemConfig.ServerDateTimeNow;
            RefreshProperties(salesOrderDetail);
            if (applyToDetails && salesOrderDetail.SalesOrderDetails != null)
            {
                foreach (var child in salesOrderDetail.SalesOrderDetails)
                    SetFree(child, true);
            }
        }

        #endregion

        #region POS events contextual data

        /// <summary>
        /// "order|parent line|line|qty|amount" for a line cancelled before it was sent.
        /// </summary>
        public static string GetContextualData_For_Evt323_CancelSalesLine(SalesOrderDetail salesOrderDetail, SalesOrderDetail parentSalesOrderDetail, SalesOrder salesOrder)
        {
            return JoinContextualData(salesOrder, parentSalesOrderDetail, salesOrderDetail, Format(salesOrderDetail.Qty), Format(salesOrderDetail.OverallTotalDue));
        }

        /// <summary>
        /// "order|parent line|line|original qty>new qty|unit price" for a line changed after it was
        /// sent to preparation.
        /// </summary>
        public static string GetContextualData_For_Evt325_CancelSalesLineAfterOrder(double originalQty, SalesOrderDetail salesOrderDetail, SalesOrderDetail parentSalesOrderDetail, SalesOrder salesOrder)
        {
            return JoinContextualData(salesOrder, parentSalesOrderDetail, salesOrderDetail, Format(originalQty) + ">" + Format(salesOrderDetail.Qty), Format(salesOrderDetail.UnitPrice));
        }

        /// <summary>
        /// Same data as event 325, for a line returned after the note was printed.
        /// </summary>
        public static string GetContextualData_For_Evt326_ReturnSalesLineAfterNote(double originalQty, SalesOrderDetail salesOrderDetail, SalesOrderDetail parentSalesOrderDetail, SalesOrder salesOrder)
        {
            return JoinContextualData(salesOrder, parentSalesOrderDetail, salesOrderDetail, Format(originalQty) + ">" + Format(salesOrderDetail.Qty), Format(salesOrderDetail.UnitPrice));
        }

        /// <summary>
        /// POS events are stored as comma-separated fields, so the data uses "|" and no comma.
        /// </summary>
        private static string JoinContextualData(SalesOrder salesOrder, SalesOrderDetail parentSalesOrderDetail, SalesOrderDetail salesOrderDetail, string qty, string amount)
        {
            var parts = new[] { salesOrder.GetActualNumber(), parentSalesOrderDetail?.Name, salesOrderDetail.Name, qty, amount };
            return string.Join("|", parts.Select(p => (p ?? string.Empty).Replace(",", " ").Replace("|", " ")));
        }

        private static string Format(double value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static string Format(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
