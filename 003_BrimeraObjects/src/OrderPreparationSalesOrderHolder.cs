/*
 * Holds a collection of OrderPreparationSalesOrder entries under a string Id, together with a root
 * sales order, and combines data across all their levels. It collects document ids, finds lowest
 * send statuses in two variants, and merges detail ids and details without duplicates. Root dates
 * and the root order are read from the first entry when not already set. Setting the root order or
 * the position date pushes the value down to every entry, and through them to every level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Brimera.Objects
{
    public class OrderPreparationSalesOrderHolder : BaseObject
    {        
        /// <summary>
        /// Cached root date; set on first read of RootPositionDate or by SetPositionDate.
        /// </summary>
        private DateTime? _RootPositionDate;
        private SalesOrder _RootSalesOrder;

        /// <summary>
        /// The collection instance is never replaced; callers add and remove entries through the
        /// getter.
        /// </summary>
        private ObservableCollection<OrderPreparationSalesOrder> _OrderPreparationSalesOrders = new ObservableCollection<OrderPreparationSalesOrder>();

        /// <summary>
        /// Derived on first read from the first entry's PositionDate, which may itself come from
        /// its first level or the current time. The current time is used when there are no entries.
        /// </summary>
        public DateTime RootPositionDate
        {
            get
            {
                if (!_RootPositionDate.HasValue)
                {
                    OrderPreparationSalesOrder orderPreparationSalesOrder = OrderPreparationSalesOrders.FirstOrDefault();
                    if (orderPreparationSalesOrder != null)
                    {
                        _RootPositionDate = orderPreparationSalesOrder.PositionDate;
                    }
                    else
                    {
                        _RootPositionDate = DateTime.Now;
                    }
                }
                return (_RootPositionDate.Value);
            }
        }

        /// <summary>
        /// Not cached; reads the first entry's OrderDate, which throws if that entry has no levels.
        /// </summary>
        public DateTime? RootOrderDate
        {
            get
            {
                OrderPreparationSalesOrder orderPreparationSalesOrder = OrderPreparationSalesOrders.FirstOrDefault();
                if (orderPreparationSalesOrder != null)
                {
                    return (orderPreparationSalesOrder.OrderDate);
                }
                else
                {
                    return (null);
                }
            }
        }

        /// <summary>
        /// The root order's PlanificationDate takes precedence; otherwise the first entry's
        /// DisplayOrderDate is used, or null when there are no entries.
        /// </summary>
        public DateTime? RootDisplayOrderDate
        {
            get
            {
                if ((RootSalesOrder != null) && (RootSalesOrder.PlanificationDate.HasValue))
                {
                    return (RootSalesOrder.PlanificationDate.Value);
                }
                else
                {
                    OrderPreparationSalesOrder orderPreparationSalesOrder = OrderPreparationSalesOrders.FirstOrDefault();
                    if (orderPreparationSalesOrder != null)
                    {
                        return (orderPreparationSalesOrder.DisplayOrderDate);
                    }
                    else
                    {
                        return (null);
                    }
                }
            }
        }

        /// <summary>
        /// If unset, the first entry's SalesOrder is adopted. The field stays null while there are
        /// no entries or that order is null, so the lookup is retried on the next read.
        /// </summary>
        public SalesOrder RootSalesOrder
        {
            get
            {
                if (_RootSalesOrder == null)
                {
                    OrderPreparationSalesOrder orderPreparationSalesOrder = OrderPreparationSalesOrders.FirstOrDefault();
                    if (orderPreparationSalesOrder != null)
                    {
                        _RootSalesOrder = orderPreparationSalesOrder.SalesOrder;
                    }
                }
                return (_RootSalesOrder);
            }
            // Null, the same reference, or an order with the same xModifiedDate as the current one
            // is ignored, so a new copy with an unchanged timestamp does not replace the current
            // order. Otherwise every entry gets the new order, and each entry notifies its own
            // levels.
            set
            {
                if (_RootSalesOrder == value) return;
                if (value == null) return;
                if ((_RootSalesOrder != null) && (_RootSalesOrder.xModifiedDate == value.xModifiedDate)) return;
                _RootSalesOrder = value;

                foreach (OrderPreparationSalesOrder orderPreparationSalesOrder in OrderPreparationSalesOrders)
                {
                    orderPreparationSalesOrder.SalesOrder = _RootSalesOrder;
                }

                NotifyPropertyChanged("RootSalesOrder");
                // RootDisplayOrderDate depends on the root order's PlanificationDate, so it is
                // announced as well.
                NotifyPropertyChanged("RootDisplayOrderDate");
            }
        }

        /// <summary>
        /// Concatenated in entry order, then level order, with no removal of duplicates.
        /// </summary>
        public List<String> GetOrderPreparationDocumentIds()
        {
            List<String> orderPreparationDocumentIds = new List<String>();

            foreach (OrderPreparationSalesOrder orderPreparationSalesOrder in OrderPreparationSalesOrders)
            {
                foreach (OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel in orderPreparationSalesOrder.OrderPreparationSalesOrderLevels)
                {
                    orderPreparationDocumentIds.AddRange(orderPreparationSalesOrderLevel.OrderPreparationPrinterDocumentIds);
                }
            }

            return (orderPreparationDocumentIds);
        }

        public String Id { get; set; }

        public ObservableCollection<OrderPreparationSalesOrder> OrderPreparationSalesOrders
        {
            get { return (_OrderPreparationSalesOrders); }
        }

        /// <summary>
        /// Because || binds looser than &amp;&amp;, the first level seen is always taken, whatever
        /// its value. After that, a level replaces the minimum only if it is lower and also above
        /// Undefined. So once the minimum is Undefined it never changes.
        /// </summary>
        public ESendStatus GetOverallSendStatusGreaterOrEqualRequested()
        {
            Int32? minRealValue = null;

            foreach (OrderPreparationSalesOrder orderPreparationSalesOrder in OrderPreparationSalesOrders)
            {
                foreach (OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel in orderPreparationSalesOrder.OrderPreparationSalesOrderLevels)
                {
                    if (!minRealValue.HasValue || ((Int32)orderPreparationSalesOrderLevel.OverallSendStatus) < minRealValue.Value && ((Int32)orderPreparationSalesOrderLevel.OverallSendStatus > (Int32)ESendStatus.Undefined))
                    {
                        minRealValue = (Int32)orderPreparationSalesOrderLevel.OverallSendStatus;
                    }
                }

                // An entry with no levels, seen before any level, seeds the minimum with
                // Requested, which later levels must then beat.
                if (!minRealValue.HasValue) minRealValue = (Int32)ESendStatus.Requested;
            }

            // Requested is also the result for an empty collection.
            return ((ESendStatus)(minRealValue ?? (Int32)ESendStatus.Requested));
        }

        /// <summary>
        /// A plain minimum over all levels of all entries. If the first entry has no levels it
        /// seeds Undefined, which later levels replace only if lower; an empty collection gives
        /// Undefined.
        /// </summary>
        public ESendStatus GetOverallSendStatus()
        {
            Int32? minRealValue = null;

            foreach (OrderPreparationSalesOrder orderPreparationSalesOrder in OrderPreparationSalesOrders)
            {
                foreach (OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel in orderPreparationSalesOrder.OrderPreparationSalesOrderLevels)
                {
                    if (!minRealValue.HasValue || ((Int32)orderPreparationSalesOrderLevel.OverallSendStatus) < minRealValue.Value)
                    {
                        minRealValue = (Int32)orderPreparationSalesOrderLevel.OverallSendStatus;
                    }
                }

                if (!minRealValue.HasValue) minRealValue = (Int32)ESendStatus.Undefined;
            }

            return ((ESendStatus)(minRealValue ?? (Int32)ESendStatus.Undefined));
        }

        /// <summary>
        /// Ids from all entries merged in first-seen order; an id reported by several entries
        /// appears once.
        /// </summary>
        public List<Guid> ExtractSalesOrderDetailIds(ESendStatus? targetSendStatus)
        {
            List<Guid> salesOrderDetailIds = new List<Guid>();

            foreach (OrderPreparationSalesOrder orderPreparationSalesOrder in OrderPreparationSalesOrders)
            {
                foreach (Guid salesOrderDetailId in orderPreparationSalesOrder.ExtractSalesOrderDetailIds(targetSendStatus))
                {
                    if (!salesOrderDetailIds.Contains(salesOrderDetailId)) salesOrderDetailIds.Add(salesOrderDetailId);
                }
            }

            return (salesOrderDetailIds);
        }

        /// <summary>
        /// Keyed by SalesOrderDetailId across entries; the first instance found for an id is kept.
        /// </summary>
        public Dictionary<Guid, SalesOrderDetail> GetSalesOrderDetails(ESendStatus? targetSendStatus)
        {
            Dictionary<Guid, SalesOrderDetail> salesOrderDetails = new Dictionary<Guid, SalesOrderDetail>();

            foreach (OrderPreparationSalesOrder orderPreparationSalesOrder in OrderPreparationSalesOrders)
            {
                foreach (SalesOrderDetail salesOrderDetail in orderPreparationSalesOrder.GetSalesOrderDetails(targetSendStatus).Values)
                {
                    if (!salesOrderDetails.ContainsKey(salesOrderDetail.SalesOrderDetailId)) salesOrderDetails.Add(salesOrderDetail.SalesOrderDetailId, salesOrderDetail);
                }
            }

            return (salesOrderDetails);
        }

        /// <summary>
        /// Pushes the date to every entry and overwrites the root cache, so RootPositionDate
        /// returns it from then on; no change notification is raised.
        /// </summary>
        public void SetPositionDate(DateTime newPositionDate)
        {
            foreach (OrderPreparationSalesOrder orderPreparationSalesOrder in OrderPreparationSalesOrders)
            {
                orderPreparationSalesOrder.SetPositionDate(newPositionDate);
            }
            _RootPositionDate = newPositionDate;
        }
    }
}
