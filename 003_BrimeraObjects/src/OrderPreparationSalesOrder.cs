/*
 * Groups the preparation levels of one sales order and combines their values upward. The
 * preparation count is a sum, the send status is the lowest level value and is cached, and detail
 * ids and details are merged without duplicates. SetPositionDate pushes a date down to every
 * level. The position and order dates are read lazily from the first level and cached. A cache of
 * parent SalesOrderDetail objects, keyed by id, is filled by callers through
 * AddToParentSalesOrderDetails. Changes are announced through NotifyPropertyChanged.
 */
using System;
using System.Collections.Generic;
using Brimera.Common;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Linq;

namespace Brimera.Objects
{
    public class OrderPreparationSalesOrder : BaseObject
    {
        DateTime _xModifiedDate = DateTime.MinValue;

        private OrderPreparationSalesOrderHolder _OrderPreparationSalesOrderHolder;
        /// <summary>
        /// Cached result of OverallSendStatus; null means "compute on next read". Only
        /// RecomputeOverallSendStatus clears it, so editing levels does not refresh it on its own.
        /// </summary>
        private ESendStatus? _OverallSendStatus;
        private PreparationPrinterOrderScreenOptions _Options;
        private SalesOrder _SalesOrder;
        private DateTime? _PositionDate;
        private DateTime? _OrderDate;

        /// <summary>
        /// Parent details keyed by SalesOrderDetailId; the first instance added for an id is kept.
        /// </summary>
        Dictionary<Guid, SalesOrderDetail> _ParentSalesOrderDetails = new Dictionary<Guid, SalesOrderDetail>();
        List<OrderPreparationSalesOrderLevel> _OrderPreparationSalesOrderLevels = new List<OrderPreparationSalesOrderLevel>();

        public OrderPreparationSalesOrderHolder OrderPreparationSalesOrderHolder
        {
            get { return (_OrderPreparationSalesOrderHolder); }
            set
            {
                if (_OrderPreparationSalesOrderHolder == value) return;
                _OrderPreparationSalesOrderHolder = value;
                NotifyPropertyChanged("OrderPreparationSalesOrderHolder");
            }
        }

        public DateTime xModifiedDate
        {
            get { return (_xModifiedDate); }
            set
            {
                if (_xModifiedDate == value) return;
                _xModifiedDate = value;
                NotifyPropertyChanged("xModifiedDate");
            }
        }

        /// <summary>
        /// Forwards to each level; the SalesOrder setter calls this so levels can refresh their
        /// order-derived values.
        /// </summary>
        public void NotifyOrderInfos()
        {
            foreach (OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel in OrderPreparationSalesOrderLevels)
            {
                orderPreparationSalesOrderLevel.NotifyOrderInfos();
            }
        }

        /// <summary>
        /// Recomputed on every read, with no caching; 0 when there are no levels. Example: levels
        /// with counts 2 and 3.5 give 5.5.
        /// </summary>
        public double PreparationCount
        {
            get
            {
                double value = 0;
                foreach (OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel in OrderPreparationSalesOrderLevels)
                {
                    value += orderPreparationSalesOrderLevel.PreparationCount;
                }
                return (value);
            }
        }

        /// <summary>
        /// The cache must be cleared before reading the property, or the getter would return the
        /// old value; the notification is raised even if the status did not change.
        /// </summary>
        public ESendStatus RecomputeOverallSendStatus()
        {
            _OverallSendStatus = null;
            ESendStatus newStatus = OverallSendStatus;
            NotifyPropertyChanged("OverallSendStatus");
            return (newStatus);
        }

        /// <summary>
        /// Merges the ids from all levels, keeping first-seen order; List.Contains makes each check
        /// linear in the result size.
        /// </summary>
        public List<Guid> ExtractSalesOrderDetailIds(ESendStatus? targetSendStatus)
        {
            List<Guid> salesOrderDetailIds = new List<Guid>();

            foreach (OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel in OrderPreparationSalesOrderLevels)
            {
                foreach (Guid salesOrderDetailId in orderPreparationSalesOrderLevel.ExtractSalesOrderDetailIds(targetSendStatus))
                {
                    if (!salesOrderDetailIds.Contains(salesOrderDetailId)) salesOrderDetailIds.Add(salesOrderDetailId);
                }
            }

            return (salesOrderDetailIds);
        }

        /// <summary>
        /// Passes null as the second filter to each level; a detail id seen in more than one level
        /// keeps its first instance.
        /// </summary>
        internal Dictionary<Guid, SalesOrderDetail> GetSalesOrderDetails(ESendStatus? targetSendStatus)
        {
            Dictionary<Guid, SalesOrderDetail> salesOrderDetails = new Dictionary<Guid, SalesOrderDetail>();

            foreach (OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel in OrderPreparationSalesOrderLevels)
            {
                foreach (SalesOrderDetail salesOrderDetail in orderPreparationSalesOrderLevel.GetSalesOrderDetails(targetSendStatus, null))
                {
                    if (!salesOrderDetails.ContainsKey(salesOrderDetail.SalesOrderDetailId)) salesOrderDetails.Add(salesOrderDetail.SalesOrderDetailId, salesOrderDetail);
                }
            }

            return (salesOrderDetails);
        }

        /// <summary>
        /// Updates every level and then the local cache, so later PositionDate reads return this
        /// date; no change notification is raised.
        /// </summary>
        internal void SetPositionDate(DateTime newPositionDate)
        {
            foreach (OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel in OrderPreparationSalesOrderLevels)
            {
                orderPreparationSalesOrderLevel.PositionDate = newPositionDate;
            }
            _PositionDate = newPositionDate;
        }

        /// <summary>
        /// Lowest integer value among the levels' statuses, cached. Example: levels with values 4,
        /// 2 and 7 give the member with value 2; no levels gives Undefined.
        /// </summary>
        public ESendStatus OverallSendStatus
        {
            get
            {
                if (!_OverallSendStatus.HasValue)
                {
                    Int32? minRealValue = null;

                    foreach (OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel in OrderPreparationSalesOrderLevels)
                    {
                        if (!minRealValue.HasValue || ((Int32)orderPreparationSalesOrderLevel.OverallSendStatus) < minRealValue.Value)
                        {
                            minRealValue = (Int32)orderPreparationSalesOrderLevel.OverallSendStatus;
                        }
                    }

                    if (!minRealValue.HasValue) minRealValue = (Int32)ESendStatus.Undefined;

                    _OverallSendStatus = (ESendStatus)minRealValue.Value;
                }

                return (_OverallSendStatus.Value);
            }
        }

        public PreparationPrinterOrderScreenOptions Options
        {
            get { return (_Options); }
            set
            {
                if (_Options == value) return;
                _Options = value;
                NotifyPropertyChanged("Options");
            }
        }

        /// <summary>
        /// Besides its own notification, a new order is pushed to the levels through
        /// NotifyOrderInfos; setting the same reference does nothing.
        /// </summary>
        public SalesOrder SalesOrder
        {
            get { return (_SalesOrder); }
            set
            {
                if (_SalesOrder == value) return;
                _SalesOrder = value;
                NotifyPropertyChanged("SalesOrder");
                NotifyOrderInfos();
            }
        }        

        /// <summary>
        /// Returns null for an id never passed to AddToParentSalesOrderDetails.
        /// </summary>
        public SalesOrderDetail GetParentSalesOrderDetail(Guid parentSalesOrderDetailId)
        {
            if (_ParentSalesOrderDetails.ContainsKey(parentSalesOrderDetailId)) return (_ParentSalesOrderDetails[parentSalesOrderDetailId]);
            else return (null);
        }

        /// <summary>
        /// A null level clears SalesOrderDetails on every cached parent; otherwise only parents
        /// whose Level equals it are cleared.
        /// </summary>
        public void RefreshParentDetails(Int32? level)
        {
            foreach (SalesOrderDetail salesOrderDetail in _ParentSalesOrderDetails.Values)
            {
                if (!level.HasValue || (salesOrderDetail.Level == level))
                {
                    salesOrderDetail.SalesOrderDetails = null;
                }                
            }
        }

        /// <summary>
        /// A null sequence is ignored; a parent whose id is already cached is skipped, so the
        /// earlier instance stays.
        /// </summary>
        public void AddToParentSalesOrderDetails(IEnumerable<SalesOrderDetail> parents)
        {
            if (parents == null) return;

            foreach (SalesOrderDetail salesOrderDetail in parents)
            {
                if (!_ParentSalesOrderDetails.ContainsKey(salesOrderDetail.SalesOrderDetailId))
                {
                    _ParentSalesOrderDetails.Add(salesOrderDetail.SalesOrderDetailId, salesOrderDetail);
                }
            }
        }

        /// <summary>
        /// Replacing the list does not clear the cached send status or dates, so those can still
        /// reflect the old levels.
        /// </summary>
        public List<OrderPreparationSalesOrderLevel> OrderPreparationSalesOrderLevels
        {
            get { return (_OrderPreparationSalesOrderLevels); }
            set 
            {
                if (_OrderPreparationSalesOrderLevels == value) return;
                _OrderPreparationSalesOrderLevels = value;
                NotifyPropertyChanged("OrderPreparationSalesOrderLevels");
            }
        }

        /// <summary>
        /// Plain auto-property; unlike the others it raises no change notification.
        /// </summary>
        public EPrintLocation PrintLocations { get; set; }

        /// <summary>
        /// On first read it takes the first level's PositionDate, or the current time if there are
        /// no levels. The value then stays fixed until SetPositionDate.
        /// </summary>
        public DateTime PositionDate
        {
            get
            {
                if (!_PositionDate.HasValue)
                {
                    OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel = OrderPreparationSalesOrderLevels.FirstOrDefault();
                    if (orderPreparationSalesOrderLevel != null)
                    {
                        _PositionDate = orderPreparationSalesOrderLevel.PositionDate;
                    }
                    else
                    {
                        _PositionDate = DateTime.Now;
                    }
                }
                return (_PositionDate.Value);
            }
        }

        /// <summary>
        /// Requires at least one level on first read; otherwise _OrderDate stays null and .Value
        /// throws InvalidOperationException.
        /// </summary>
        public DateTime OrderDate
        {
            get
            {
                if (!_OrderDate.HasValue)
                {
                    OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel = OrderPreparationSalesOrderLevels.FirstOrDefault();
                    if (orderPreparationSalesOrderLevel != null)
                    {
                        _OrderDate = orderPreparationSalesOrderLevel.OrderDate;
                    }
                }
                return (_OrderDate.Value);
            }
        }

        /// <summary>
        /// Not cached: the first level's DisplayClaimDate, falling back to its OrderDate, or null
        /// when there are no levels.
        /// </summary>
        public DateTime? DisplayOrderDate
        {
            get
            {
                OrderPreparationSalesOrderLevel orderPreparationSalesOrderLevel = OrderPreparationSalesOrderLevels.FirstOrDefault();
                if (orderPreparationSalesOrderLevel != null)
                {
                    return (orderPreparationSalesOrderLevel.DisplayClaimDate ?? orderPreparationSalesOrderLevel.OrderDate);
                }
                return (null);
            }
        }
    }
}
