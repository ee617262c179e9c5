/*
 * Groups claim preparation sales orders under one holder and exposes the claim date, display claim
 * date and sales order of the first child as root values. Each root getter reads the first item of
 * the child collection on first use and caches what it finds in a backing field. Later reads
 * return that cached value even after the collection is reordered or changed. When the collection
 * is empty, or the first child yields no value, nothing is cached and the next read tries again,
 * so the collection should be filled before the root values are read.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace Brimera.Objects
{
    public class ClaimPreparationSalesOrderHolder : BaseObject
    {
        #region RootClaimDate
        private DateTime? _RootClaimDate;
        public DateTime? RootClaimDate
        {
            get
            {
                // A cached date is kept for the life of the object; only a missing value causes
                // another lookup on the first child.
                if (!_RootClaimDate.HasValue)
                {
                    ClaimPreparationSalesOrder rootClaimPreparationSalesOrder = ClaimPreparationSalesOrders.FirstOrDefault();
                    if (rootClaimPreparationSalesOrder != null)
                    {
                        _RootClaimDate = rootClaimPreparationSalesOrder.ClaimDate;
                    }
                }
                return _RootClaimDate;
            }
        }
        #endregion RootClaimDate

        #region RootDisplayClaimDate
        private DateTime? _RootDisplayClaimDate;
        public DateTime? RootDisplayClaimDate
        {
            get
            {
                if (!_RootDisplayClaimDate.HasValue)
                {
                    ClaimPreparationSalesOrder rootClaimPreparationSalesOrder = ClaimPreparationSalesOrders.FirstOrDefault();
                    if (rootClaimPreparationSalesOrder != null)
                    {
                        _RootDisplayClaimDate = rootClaimPreparationSalesOrder.DisplayClaimDate;
                    }
                }
                return _RootDisplayClaimDate;
            }
        }
        #endregion  RootDisplayClaimDate

        #region RootSalesOrder
        private SalesOrder _RootSalesOrder;
        public SalesOrder RootSalesOrder
        {
            get
            {
                if (_RootSalesOrder == null)
                {
                    ClaimPreparationSalesOrder rootClaimPreparationSalesOrder = ClaimPreparationSalesOrders.FirstOrDefault();
                    if (rootClaimPreparationSalesOrder != null)
                    {
                        _RootSalesOrder = rootClaimPreparationSalesOrder.SalesOrder;
                    }
                }
                return _RootSalesOrder;
            }
        }
        #endregion RootSalesOrder

        #region Children
        /// <summary>
        /// Created once per holder and exposed without a setter, so children are added to this
        /// instance rather than replaced by a new collection.
        /// </summary>
        private ObservableCollection<ClaimPreparationSalesOrder> _ClaimPreparationSalesOrders = new ObservableCollection<ClaimPreparationSalesOrder>();
        public ObservableCollection<ClaimPreparationSalesOrder> ClaimPreparationSalesOrders
        {
            get
            {
                return _ClaimPreparationSalesOrders;
            }
        }
        #endregion Children

        #region Constructor
        public ClaimPreparationSalesOrderHolder()
        {
        }
        #endregion
    }
}
