/*
 * Represents one level of a prepared sales order: it holds the level's order lines keyed by id, a
 * separate set of sync lines and printer document ids, and derives from them the values a screen
 * binds to. Options, the sales order and parent lines are read through the owning
 * OrderPreparationSalesOrder, which must be assigned first. OverallSendStatus and
 * SalesOrderDetailsView are computed lazily and cached. RefreshSalesOrderDetailsView clears the
 * view, has the owner refresh parent details, recomputes the status and raises notifications for
 * the claim display properties. Property setters raise a change notification only when the value
 * actually changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Brimera.Common;

namespace Brimera.Objects
{
    #region POCO objects

    // -------------------------------------------------------------------------

    public class OrderPreparationSalesOrderLevel : BaseObject
    {
        //---------------------------------------------------------------------

        DateTime _xModifiedDate = DateTime.MinValue; //NE PAS UTILISER DE { get; set; }

        /// <summary>
        /// Owning order. Options, SalesOrder, PrintLocations and the parent lookups in
        /// SalesOrderDetailsView all read through it, so those members throw until it is assigned.
        /// </summary>
        private OrderPreparationSalesOrder _OrderPreparationSalesOrder;
        public OrderPreparationSalesOrder OrderPreparationSalesOrder
        {
            get
            {
                return _OrderPreparationSalesOrder;
            }
            set
            {
                // This is a reference comparison, so assigning the same instance again raises no
                // notification, even if its contents changed.
                if (object.ReferenceEquals(_OrderPreparationSalesOrder, value)) return;
                _OrderPreparationSalesOrder = value;
                NotifyPropertyChanged(nameof(OrderPreparationSalesOrder));
            }
        }

        /// <summary>
        /// This is a public list field rather than a property, so changes to it, including those
        /// made by MergeOrderPreparationPrinterDocumentIds, raise no change notification.
        /// </summary>
        public List<string> OrderPreparationPrinterDocumentIds = new List<string>();
        //---------------------------------------------------------------------

        public DateTime xModifiedDate
        {
            get
            {
                return _xModifiedDate;
            }
            set
            {
                if (_xModifiedDate == value) return;
                _xModifiedDate = value;
                NotifyPropertyChanged(nameof(xModifiedDate));
            }
        }

        //---------------------------------------------------------------------

        public void MergeOrderPreparationPrinterDocumentIds(List<string> documentIds)
        {
            // *** DO NOT USE stringExtendedList *** - too long to serialize and propagate-refresh every new string
            if (documentIds == null) return;
            // Each id is checked against the list as it grows, so duplicates inside documentIds
            // are dropped too and first-seen order is kept; for example, existing [A] merged with
            // [B, A, B] gives [A, B].
            foreach (string docId in documentIds)
            {
                if ( OrderPreparationPrinterDocumentIds.Contains(docId) == false )
                {
                    OrderPreparationPrinterDocumentIds.Add(docId);
                }
            }
        }

        //---------------------------------------------------------------------
 
        public string DisplayClaimDateAsString
        {
            get
            {
                // The Ready and non-Ready branches differ only in the prefix used when there is no
                // planification date; when SalesOrder has a planification date, that date is shown
                // in both branches.
                if ( OverallSendStatus == ESendStatus.Ready )
                {
                    if ( this.SalesOrder != null && this.SalesOrder.PlanificationDate != null )
                    {
                        // A same-day date shows only the time, and other days add the day and the
                        // abbreviated month of the current culture; for example, a planification
                        // at 14:05 today gives "POUR 14H05".
                        if (this.SalesOrder.PlanificationDate.Value.Date == DateTime.Now.Date)
                            return string.Format("POUR {0:HH}H{1:mm}", this.SalesOrder.PlanificationDate.Value, this.SalesOrder.PlanificationDate.Value);
                        else 
                            return string.Format("{0:dd MMM} {1:HH}H{2:mm}", this.SalesOrder.PlanificationDate.Value, this.SalesOrder.PlanificationDate.Value, this.SalesOrder.PlanificationDate.Value);
                    }
                    else
                    {
                        // Without a planification date the claim date is used, but ClaimDate is
                        // null while the overall status is below 2, and then this returns null.
                        if (this.ClaimDate != null)
                            return string.Format("PRET A {0:HH}H{1:mm}", this.ClaimDate.Value, this.ClaimDate.Value);
                        else
                            return null;
                    }
                }
                else
                {
                    if (this.SalesOrder != null && this.SalesOrder.PlanificationDate != null)
                    {
                        if (this.SalesOrder.PlanificationDate.Value.Date == DateTime.Now.Date)
                            return string.Format("POUR {0:HH}H{1:mm}", this.SalesOrder.PlanificationDate.Value, this.SalesOrder.PlanificationDate.Value);
                        else
                            return string.Format("{0:dd MMM} {1:HH}H{2:mm}", this.SalesOrder.PlanificationDate.Value, this.SalesOrder.PlanificationDate.Value, this.SalesOrder.PlanificationDate.Value);
                    }
                    else
                    {
                        // This is the same fallback as the Ready branch, with the prefix used for
                        // levels that are not ready.
                        if (this.ClaimDate != null)
                            return string.Format("RÉCLAMÉE A {0:HH}H{1:mm}", this.ClaimDate.Value, this.ClaimDate.Value);
                        else
                            return null;
                    }
                }
            }
        }
        public DateTime? DisplayClaimDate 
        { 
            get
            {
                // The planification date takes precedence over ClaimDate; this is the reference
                // time that DisplayClaimMinutes measures from.
                if (this.SalesOrder != null && this.SalesOrder.PlanificationDate != null)
                {
                    return (DateTime?)this.SalesOrder.PlanificationDate.Value;
                }
                else
                {
                    return this.ClaimDate;
                }
            }
        }

        //---------------------------------------------------------------------
 
        private DateTime _OrderDate;
        /// <summary>
        /// OrderDate also serves as the default for PositionDate when that has never been set.
        /// </summary>
        public DateTime OrderDate
        {
            get { return _OrderDate; }
            set
            {
                if (_OrderDate == value) return;
                _OrderDate = value;
                NotifyPropertyChanged(nameof(OrderDate));
            }
        }

        /// <summary>
        /// There is no setter, so only the getter writes _ClaimDate: it is looked up once from the
        /// details and then reused.
        /// </summary>
        private DateTime? _ClaimDate;
        public DateTime? ClaimDate
        {
            get
            {
                // The cast compares the enum's numeric value, so statuses below 2 have no claim
                // date.
                if ( (int)OverallSendStatus < 2 ) return null;
                // Takes the OrderDate of the first detail on this level whose SendStatus is at
                // least 2, in dictionary enumeration order; if none matches, _ClaimDate stays null
                // and the lookup repeats on the next read.
                if (_ClaimDate == null && this.SalesOrderDetails.Count > 0 ) _ClaimDate = this.SalesOrderDetails.Values.Where(it => it.Level == this.Level && it.SendStatus >= 2).FirstOrDefault()?.OrderDate;
                return _ClaimDate;
            }
        }

        public int? DisplayClaimMinutes
        {
            get
            {
                // A ready level shows no elapsed time.
                if ( OverallSendStatus == ESendStatus.Ready )
                {
                    return null;
                }
                else
                {
                    DateTime? displayClaimDate = this.DisplayClaimDate;
                    if (displayClaimDate == null) return null;
                    // Whole minutes since the display claim date, cut toward zero by the int cast;
                    // for example, a claim at 12:00 read at 12:17:50 gives 17, and a future
                    // planification date gives a negative count.
                    int minutes = (int)((DateTime.Now - displayClaimDate.Value).TotalMinutes);
                    // Below the info threshold nothing is shown, so every non-null result is at
                    // least ShowInfoInMin.
                    if ( minutes < this.Options.ShowInfoInMin ) return null;
                    return minutes;
                }
            }
        }
        public string DisplayClaimMinutesBackground
        {
            get
            {
                // The Ready and Shipped colours are fixed and ignore elapsed time.
                if (OverallSendStatus == ESendStatus.Ready)
                {
                    return "Lime";
                }
                else if (OverallSendStatus == ESendStatus.Shipped)
                {
                    return "Green";
                }
                else
                {
                    int? min = this.DisplayClaimMinutes;
                    if (min != null)
                    {
                        // Thresholds are tested from the highest down and the first match wins;
                        // with ShowWarnInMin 15 and ShowAlertInMin 30, 17 minutes gives PeachPuff
                        // and 30 gives Red.
                        if (min.Value >= this.Options.ShowAlertInMin) return "Red";
                        if (min.Value >= this.Options.ShowWarnInMin) return "PeachPuff";
                        if (min.Value >= this.Options.ShowInfoInMin) return "Gainsboro";
                    }
                    // Null minutes, meaning under the info threshold, and the info band both end
                    // as Gainsboro.
                    return "Gainsboro";
                }
            }
        }
        public string DisplayClaimMinutesForeground
        {
            get
            {
                if (OverallSendStatus == ESendStatus.Ready)
                {
                    return "Black";
                }
                else
                {
                    int? min = this.DisplayClaimMinutes;
                    if (min != null)
                    {
                        // Only the alert band, which is also where the background turns Red, gets
                        // White text; every other case is Black.
                        if (min.Value >= this.Options.ShowAlertInMin) return "White";
                        if (min.Value >= this.Options.ShowWarnInMin) return "Black";
                        if (min.Value >= this.Options.ShowInfoInMin) return "Black";
                    }
                    return "Black";
                }
            }
        }
        /// <summary>
        /// These five properties have no setters and depend on DateTime.Now, the status and the
        /// dates, so nothing raises notifications for them on its own. This method recomputes
        /// nothing; it only raises the events so that bindings read the values again.
        /// </summary>
        public void NotifyOrderInfos() // manually notify changes inside observablecollections
        {
            NotifyPropertyChanged(nameof(DisplayClaimMinutes));
            NotifyPropertyChanged(nameof(DisplayClaimMinutesBackground));
            NotifyPropertyChanged(nameof(DisplayClaimMinutesForeground));
            NotifyPropertyChanged(nameof(DisplayClaimDateAsString));
            NotifyPropertyChanged(nameof(DisplayClaimDate));
        }

        //---------------------------------------------------------------------
 
        private bool _IsPreparingMode;
        public bool IsPreparingMode
        {
            get { return _IsPreparingMode; }
            set
            {
                if (_IsPreparingMode == value) return;
                _IsPreparingMode = value;
                NotifyPropertyChanged(nameof(IsPreparingMode));
            }
        }

        private DateTime? _PreparingDate;
        public DateTime? PreparingDate
        {
            get { return _PreparingDate; }
            set
            {
                if (_PreparingDate == value) return;
                _PreparingDate = value;
                NotifyPropertyChanged(nameof(PreparingDate));
            }
        }

        public DateTime PreparingDateKey
        {
            get
            {
                // A null PreparingDate maps to the shared Level0PreparingDateKey, so this key is
                // never null and every level without a preparing date gets the same key.
                return this.PreparingDate ?? Level0PreparingDateKey;
            }
        }

        public static DateTime Level0PreparingDateKey // Passe garde !
        {
            // Returns MonthObject.MinMonth, the sentinel that PreparingDateKey falls back to.
            get { return MonthObject.MinMonth; }  // *** POUR FAIRE PASSER LE CONTROLE DE DATE DANS LE CONTROLE GROUPE - Changer de metier !!!
        }

        // -------------------------------------------------------------------------

        private bool _DisplayTotalInfo;
        public bool DisplayTotalInfo
        {
            get { return _DisplayTotalInfo; }
            set
            {
                if (_DisplayTotalInfo == value) return;
                _DisplayTotalInfo = value;
                NotifyPropertyChanged(nameof(DisplayTotalInfo));
            }
        }

        public double PreparationCount
        {
            get
            {
                // Sums Qty over the raw SalesOrderDetails, not the grouped view; an empty
                // dictionary gives 0.
                double totalQty = 0;
                foreach ( var sod in this.SalesOrderDetails.Values )
                {
                    totalQty += sod.Qty;
                }
                return totalQty;
            }
        }

        // -------------------------------------------------------------------------

        private int _Level;
        /// <summary>
        /// Level is compared against each detail's Level in ClaimDate and passed to the owner's
        /// RefreshParentDetails.
        /// </summary>
        public int Level
        {
            get { return _Level; }
            set
            {
                if (_Level == value) return;
                _Level = value;
                NotifyPropertyChanged(nameof(Level));
            }
        }

        // -------------------------------------------------------------------------

        private ESendStatus? _OverallSendStatus;
        /// <summary>
        /// Clears the cache and reads OverallSendStatus to rebuild it before notifying, so
        /// listeners see the new value. The rebuild enumerates the cached SalesOrderDetailsView, so
        /// that view must already reflect changed lines, as RefreshSalesOrderDetailsView ensures by
        /// clearing it first.
        /// </summary>
        public ESendStatus RecomputeOverallSendStatus()
        {
            _OverallSendStatus = null;
            ESendStatus status = this.OverallSendStatus;
            NotifyPropertyChanged(nameof(OverallSendStatus));
            return status;
        }
        public ESendStatus OverallSendStatus
        {
            get
            {
                // Null means not yet computed; once computed, the value is kept until
                // RecomputeOverallSendStatus clears it.
                if ( _OverallSendStatus == null )
                {
                    int? status = null;
                    foreach (var sod in this.SalesOrderDetailsView)
                    {
                        // The first line seeds the status whatever its Qty, and later lines lower
                        // it only when their Qty is non-zero. For example, lines at status 3 (qty
                        // 1), 1 (qty 0) and 2 (qty 2) give 2.
                        if ( status == null || (sod.SendStatus < status.Value && sod.Qty != 0) )
                        {
                            status = (int)sod.SendStatus;
                        }
                    }
                    // An empty view falls back to the screen's target status.
                    if ( status == null ) status = (int)this.Options.TargetSendStatus;
                    _OverallSendStatus = (ESendStatus)status.Value;
                }
                return _OverallSendStatus.Value;
            }
        }

        // -------------------------------------------------------------------------

        public PreparationPrinterOrderScreenOptions Options
        {
            get { return _OrderPreparationSalesOrder.Options; }
        }
        public SalesOrder SalesOrder
        {
            get { return _OrderPreparationSalesOrder.SalesOrder; }
        }

        private Dictionary<Guid, SalesOrderDetail> _SalesOrderDetails = new Dictionary<Guid, SalesOrderDetail>();
        public Dictionary<Guid, SalesOrderDetail> SalesOrderDetails
        {
            get { return _SalesOrderDetails; }
            // Replacing the dictionary does not clear the cached view or status, so those keep
            // their old values until RefreshSalesOrderDetailsView runs.
            set
            {
                if (_SalesOrderDetails == value) return;
                _SalesOrderDetails = value;
                NotifyPropertyChanged(nameof(SalesOrderDetails));
            }
        }
        /// <summary>
        /// Statuses are turned into int? so they can be compared with each detail's SendStatus. A
        /// null argument means no filter for that slot, and when both are null every value is
        /// returned.
        /// </summary>
        public IEnumerable<SalesOrderDetail> GetSalesOrderDetails(ESendStatus? targetSendStatus1, ESendStatus? targetSendStatus2 = null)
        {
            int? targetSendStatusValue1 = targetSendStatus1 == null ? null : (int?)targetSendStatus1.GetValueOrDefault();
            int? targetSendStatusValue2 = targetSendStatus2 == null ? null : (int?)targetSendStatus2.GetValueOrDefault();
            if (targetSendStatus1 == null && targetSendStatus2 != null)
            {
                // The Where results are deferred, so they reflect the dictionary at the time they
                // are enumerated, not when this method was called.
                return this.SalesOrderDetails.Values.Where(it => it.SendStatus == targetSendStatusValue2);
            }
            else if (targetSendStatus1 != null && targetSendStatus2 == null)
            {
                return this.SalesOrderDetails.Values.Where(it => it.SendStatus == targetSendStatusValue1);
            }
            else if (targetSendStatus1 != null && targetSendStatus2 != null)
            {
                return this.SalesOrderDetails.Values.Where(it => it.SendStatus == targetSendStatusValue1 || it.SendStatus == targetSendStatusValue2);
            }
            else
            {
                return this.SalesOrderDetails.Values;
            }
        }

        public List<Guid> ExtractSalesOrderDetailIds(ESendStatus? targetSendStatus)
        {
            int? targetSendStatusValue = targetSendStatus == null ? null : (int?)targetSendStatus.GetValueOrDefault();
            // A null status returns the ids of all lines; ToList materializes the ids, so later
            // dictionary changes do not alter the returned list.
            return this.SalesOrderDetails.Values.Where(it => targetSendStatusValue == null || it.SendStatus == targetSendStatusValue).Select(it => it.SalesOrderDetailId).ToList();
        }

        public IEnumerable<SalesOrderDetail> GetSalesOrderDetailsFromSalesOrderDetailIds( ESendStatus targetSendStatus, List<Guid> salesOrderDetailIds)
        {
            int targetSendStatusValue = (int)targetSendStatus;
            // Keeps the lines that have the given status and whose id is in the list; an empty id
            // list yields nothing, and the result is deferred like GetSalesOrderDetails.
            return this.SalesOrderDetails.Values.Where(it => it.SendStatus == targetSendStatusValue && salesOrderDetailIds.Contains(it.SalesOrderDetailId));
        }

        private Dictionary<Guid, SalesOrderDetail> _SyncSalesOrderDetails = new Dictionary<Guid, SalesOrderDetail>(); //NE PAS UTILISER DE { get; set; }
        /// <summary>
        /// A separate set of lines that feeds only SyncSalesOrderDetailsView; it plays no part in
        /// OverallSendStatus, ClaimDate or PreparationCount.
        /// </summary>
        public Dictionary<Guid, SalesOrderDetail> SyncSalesOrderDetails
        {
            get { return _SyncSalesOrderDetails; }
            set
            {
                if (_SyncSalesOrderDetails == value) return;
                _SyncSalesOrderDetails = value;
                NotifyPropertyChanged(nameof(SyncSalesOrderDetails));
            }
        }

        // -------------------------------------------------------------------------

        private List<SalesOrderDetail> _SalesOrderDetailsView;
        public List<SalesOrderDetail> SalesOrderDetailsView // sale-hack : peuplé pas PreparationPrinterLib
        {
            get
            {
                // Built on first read and cached until RefreshSalesOrderDetailsView sets the field
                // back to null.
                if (_SalesOrderDetailsView == null)
                {
                    IEnumerable<SalesOrderDetail> all = this.SalesOrderDetails.Values;
                    // Tree view: top-level lines are kept as they are, and each child line is
                    // attached under its parent line from the owning order, with the parent taking
                    // the child's place in the list.
                    if ( this.Options.IsParentSalesOrderDetailDisplayed == true ) // Vue Arborescente
                    {
                        var list = new List<SalesOrderDetail>();
                        foreach (var sod in all)
                        {
                            if (sod.PreparationParentSalesOrderDetailId == null)
                            {
                                list.Add(sod);
                            }
                            else
                            {
                                // If the owner returns no parent for that id, the else branch
                                // shows the child as a top-level line instead.
                                var parent = this.OrderPreparationSalesOrder.GetParentSalesOrderDetail(sod.PreparationParentSalesOrderDetailId.Value);
                                if (parent != null)
                                {
                                    // The parent gets a back reference to this level, and its
                                    // child array is created on first use.
                                    parent.LocalTag = this;
                                    if (parent.SalesOrderDetails == null) parent.SalesOrderDetails = new SalesOrderDetail[] { };
                                    // Matching by SalesOrderDetailId keeps a child that is already
                                    // attached, for example by an earlier build of this view, from
                                    // being added a second time.
                                    var lineAlreadyExists = parent.SalesOrderDetails.Where(it => it.SalesOrderDetailId == sod.SalesOrderDetailId).FirstOrDefault();
                                    if ( lineAlreadyExists == null )
                                    {
                                        // An array cannot grow, so the children are copied to a
                                        // list, extended and written back as a new array.
                                        var childs = parent.SalesOrderDetails.ToList();
                                        childs.Add(sod);
                                        parent.SalesOrderDetails = childs.ToArray();
                                    }
                                    // The parent takes the lowest status among its children; for
                                    // example, children at 1 and 3 give the parent 1.
                                    parent.SendStatus = parent.SalesOrderDetails.Min(it => it.SendStatus);
                                    // A parent with several children is added to the list only
                                    // once.
                                    if ( list.Contains(parent) == false ) list.Add(parent);
                                }
                                else
                                {
                                    list.Add(sod);
                                }
                            }
                        }
                        all = list;
                        // Tree entries are ordered by CreateDate.
                        _SalesOrderDetailsView = new List<SalesOrderDetail>(all.OrderBy(it => it.CreateDate));
                    }
                    else // Vue Liste
                    {
                        // List view: Qty and ProductName grouping both call GroupSalesOrderDetails
                        // with the same arguments, except that the second flag is false for Qty
                        // and true for ProductName.
                        if ( this.Options.LineGroupMode == EPrintPreparationLineGroupMode.Qty )
                        {
                            var list = SalesOrderDetail.GroupSalesOrderDetails(all, EPrintLocation.All, false, true, true);
                            // The Name ordering only drives this tagging loop; the view keeps the
                            // order that the grouping call returned.
                            foreach ( var it in list.OrderBy(it=>it.Name) )
                            {
                                it.LocalTag = this;
                            }
                            _SalesOrderDetailsView = list.ToList();
                        }
                        else if (this.Options.LineGroupMode == EPrintPreparationLineGroupMode.ProductName)
                        {
                            var list = SalesOrderDetail.GroupSalesOrderDetails(all, EPrintLocation.All, true, true, true);
                            foreach (var it in list.OrderBy(it => it.Name))
                            {
                                it.LocalTag = this;
                            }
                            _SalesOrderDetailsView = list.ToList();
                        }
                        else
                        {
                            // Ungrouped list mode keeps every line, ordered by CreateDate.
                            _SalesOrderDetailsView = new List<SalesOrderDetail>(all.OrderBy(it => it.CreateDate));
                        }
                    }
                }
                return _SalesOrderDetailsView;
            }
        }
        private List<SalesOrderDetail> _SyncSalesOrderDetailsView;
        public List<SalesOrderDetail> SyncSalesOrderDetailsView // sale-hack : peuplé pas PreparationPrinterLib
        {
            get
            {
                if (_SyncSalesOrderDetailsView == null)
                {
                    // Both grouping modes build the sync view the same way, with flags false,
                    // false, true, and do not tag the result with this level; the other modes copy
                    // the sync lines in dictionary order.
                    if (this.Options.LineGroupMode == EPrintPreparationLineGroupMode.Qty || this.Options.LineGroupMode == EPrintPreparationLineGroupMode.ProductName)
                    {
                        var list = SalesOrderDetail.GroupSalesOrderDetails(this.SyncSalesOrderDetails.Values, EPrintLocation.All, false, false, true);
                        _SyncSalesOrderDetailsView = list.ToList();
                    }
                    else
                    {
                        _SyncSalesOrderDetailsView = new List<SalesOrderDetail>(this.SyncSalesOrderDetails.Values);
                    }
                }
                return _SyncSalesOrderDetailsView;
            }
        }

        public EPrintLocation PrintLocations
        {
            get { return this.OrderPreparationSalesOrder.PrintLocations; }
        }

        // -------------------------------------------------------------------------

        private DateTime? _PositionDate;
        public DateTime PositionDate
        {
            get
            {
                // When the field is unset or MinValue, the getter stores OrderDate in it without
                // raising a notification, so later OrderDate changes no longer move it. For
                // example, OrderDate 10:00 gives PositionDate 10:00 until the setter assigns
                // another value.
                if (_PositionDate == null || _PositionDate == DateTime.MinValue)
                {
                    _PositionDate = OrderDate;
                }
                return _PositionDate.Value;
            }
            set
            {
                if ( _PositionDate == value ) return;
                _PositionDate = value;
                NotifyPropertyChanged(nameof(PositionDate));
            }
        }

        // ----------

        public bool IsCancelled
        {
            get
            {
                // A missing owner, holder or root order counts as cancelled; otherwise any one of
                // the four flags on the root sales order is enough.
                if (this.OrderPreparationSalesOrder != null && this.OrderPreparationSalesOrder.OrderPreparationSalesOrderHolder != null && this.OrderPreparationSalesOrder.OrderPreparationSalesOrderHolder.RootSalesOrder != null)
                {
                    var salesOrder = this.OrderPreparationSalesOrder.OrderPreparationSalesOrderHolder.RootSalesOrder;
                    return
                    ( 
                        salesOrder.IsCancelled == true 
                        || 
                        salesOrder.CanceledDate != null 
                        || 
                        salesOrder.IsNegativeSalesOrder == true
                        || 
                        salesOrder.IsNegativeSalesOrderCreated == true
                    );
                }
                else return true;
            }
        }
        public bool IsClosed
        {
            get
            {
                // This uses the same fallback as IsCancelled: without a root sales order the level
                // counts as closed, and otherwise it is closed once ClosedDate is set.
                if (this.OrderPreparationSalesOrder != null && this.OrderPreparationSalesOrder.OrderPreparationSalesOrderHolder != null && this.OrderPreparationSalesOrder.OrderPreparationSalesOrderHolder.RootSalesOrder != null)
                {
                    var salesOrder = this.OrderPreparationSalesOrder.OrderPreparationSalesOrderHolder.RootSalesOrder;
                    return ( salesOrder.ClosedDate != null );
                }
                else return true;
            }
        }

        // ----------

        public void RefreshSalesOrderDetailsView()
        {
            // The view is cleared before the status is recomputed, because OverallSendStatus
            // enumerates SalesOrderDetailsView and would otherwise reuse the old lines.
            // RefreshParentDetails runs before that rebuild, which reads parent lines through the
            // owner.
            _SalesOrderDetailsView = null;
            this.OrderPreparationSalesOrder.RefreshParentDetails(this.Level);
            RecomputeOverallSendStatus();
            // NotifyOrderInfos comes after the recompute because the claim display properties
            // depend on the new status.
            NotifyOrderInfos();
            NotifyPropertyChanged(nameof(SalesOrderDetailsView));
        }

        // -------------------------------------------------------------------------

    }
    #endregion

    // -------------------------------------------------------------------------
}
