/*
 * Report section over a set of sales orders with their tax lines and sales detail, giving a date
 * range and totals from SalesOrders. Each derived value is computed on first read and cached in a
 * nullable field, so SalesOrders must be set before reading, and once a value is cached later
 * changes to SalesOrders do not alter it.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Brimera.Common;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderDetailsReportItem : ReportItem
    {
        public SalesOrderDetailsReportItem() { }

        [DataMember]
        public SalesDetailReportItem SalesDetailReportItem { get; set; }

        [DataMember]
        public SalesOrder[] SalesOrders { get; set; }

        [DataMember]
        public TaxLine[] TaxLines { get; set; }

        /// <summary>
        /// A null minimum is not cached, so it is recomputed on each read; the maximum below works
        /// the same way.
        /// </summary>
        private DateTime? _MinClosedDate;
        public DateTime? MinClosedDate
        {
            get
            {
                if (!_MinClosedDate.HasValue)
                {
                    _MinClosedDate = SalesOrders.Min(so => so.ClosedDate);
                }
                return _MinClosedDate;
            }
        }

        private DateTime? _MaxClosedDate;
        public DateTime? MaxClosedDate
        {
            get
            {
                if (!_MaxClosedDate.HasValue)
                {
                    _MaxClosedDate = SalesOrders.Max(so => so.ClosedDate);
                }
                return _MaxClosedDate;
            }
        }

        /// <summary>
        /// Sums TotalDue of every order; with no orders the sum is zero, which is then cached.
        /// </summary>
        private decimal? _TotalDue;
        public decimal TotalDue
        {
            get
            {
                if (!_TotalDue.HasValue)
                {
                    _TotalDue = SalesOrders.Sum(so => so.TotalDue);
                }
                return _TotalDue.Value;
            }
        }

        private decimal? _TotalDueTaxExcluding;
        public decimal TotalDueTaxExcluding
        {
            get
            {
                if (!_TotalDueTaxExcluding.HasValue)
                {
                    _TotalDueTaxExcluding = SalesOrders.Sum(so => so.TotalDueWoTax);
                }
                return _TotalDueTaxExcluding.Value;
            }
        }

        /// <summary>
        /// Computed from two fresh sums rather than the cached totals, so reading those first has
        /// no effect on it. Totals of 500 and 420 give 80.
        /// </summary>
        private decimal? _TotalTaxAmount;
        public decimal TotalTaxAmount
        {
            get
            {
                if (!_TotalTaxAmount.HasValue)
                {
                    _TotalTaxAmount = SalesOrders.Sum(so => so.TotalDue) - SalesOrders.Sum(so => so.TotalDueWoTax);
                }
                return _TotalTaxAmount.Value;
            }
        }
    }
}
