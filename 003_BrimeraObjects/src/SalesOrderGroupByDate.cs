/*
 * Holds the sales orders of one date and exposes a view of them filtered by DisplayOrderMode.
 * Assigning a new mode raises its notification and immediately rebuilds FilteredSalesOrders.
 * Reading FilteredSalesOrders while no filtered list exists builds it on demand. Edits to
 * SalesOrders are not picked up by the non-All modes until the mode changes or the cached list is
 * cleared. ToString shows only the time of Date.
 */
using Brimera.ApplicationObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderGroupByDate : BaseObject
    {
        /// <summary>
        /// Starting with an empty list lets RefreshFiltered produce a filtered list instead of
        /// skipping its work.
        /// </summary>
        public SalesOrderGroupByDate()
            : base()
        {
            SalesOrders = new List<SalesOrder>();
        }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public List<SalesOrder> SalesOrders { get; set; }

        EDisplayOrderMode _DisplayOrderMode;
        [DataMember]
        public EDisplayOrderMode DisplayOrderMode
        {
            get { return _DisplayOrderMode; }
            set
            {
                if (_DisplayOrderMode != value)
                {
                    _DisplayOrderMode = value;
                    NotifyPropertyChanged("DisplayOrderMode");
                    RefreshFiltered();
                }
            }
        }

        /// <summary>
        /// Does nothing when SalesOrders is null, leaving the previous filtered list in place. All
        /// hands back the same list instance, so later additions show through. The other modes
        /// build a new list on each call.
        /// </summary>
        private void RefreshFiltered()
        {
            if (SalesOrders != null)
            {
                // Shipped and Paid both compare ShippingStatus with this value of 1. Shipped keeps
                // orders equal to it, and Paid keeps Paid orders that differ from it.
                int iShipped = 1;

                if (_DisplayOrderMode == EDisplayOrderMode.All)
                {
                    FilteredSalesOrders = SalesOrders;
                }
                else if (_DisplayOrderMode == EDisplayOrderMode.Shipped)
                {

                    FilteredSalesOrders = SalesOrders.Where(it => it.ShippingStatus == iShipped).ToList();
                }
                else if (_DisplayOrderMode == EDisplayOrderMode.Paid)
                {
                    FilteredSalesOrders = SalesOrders.Where(it => it.CashInStatus == ECashInStatus.Paid && it.ShippingStatus != iShipped).ToList();
                }
                else
                {
                    // Any other mode keeps orders whose CashInStatus, cast to int, is below 3,
                    // that is, underlying values 2, 1, 0 or negatives.
                    FilteredSalesOrders = SalesOrders.Where(it => ((int)it.CashInStatus) < 3).ToList();
                }
            }
        }

        List<SalesOrder> _FilteredSalesOrders;
        [DataMember]
        public List<SalesOrder> FilteredSalesOrders
        {
            get
            {
                // If SalesOrders is also null, the refresh assigns nothing and the getter returns
                // null.
                if (_FilteredSalesOrders == null)
                    RefreshFiltered();
                return _FilteredSalesOrders;
            }
            private set
            {
                // The comparison is by reference, so reassigning the same SalesOrders instance
                // under All raises no notification.
                if (_FilteredSalesOrders != value)
                {
                    _FilteredSalesOrders = value;
                    NotifyPropertyChanged("FilteredSalesOrders");
                }
            }
        }


        public override string ToString()
        {
            // "HH:mm" gives 24-hour hours and minutes, for example 14:05, and drops the day, so
            // groups on different dates at the same time display alike.
            return Date.ToString("HH:mm"); 
        }
    }
}
