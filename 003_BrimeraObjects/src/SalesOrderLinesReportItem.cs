/*
 * Lists sales orders with their tax lines, and derives the closing date range and totals from the
 * orders. Each derived value is computed on first read and cached in a private field. The caches
 * are not serialized, and they are not reset if SalesOrders or its orders change afterwards, so
 * the array should be final before these are read.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderLinesReportItem : ReportItem
    {
        #region private fields
        private DateTime? _MinClosedDate;
        private DateTime? _MaxClosedDate;
        private Decimal? _TotalDue;
        private Decimal? _TotalDueTaxExcluding;
        private Decimal? _TotalTaxAmount;
        #endregion

        #region ctor
        public SalesOrderLinesReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public TaxLine[] TaxLines { get; set; }
        [DataMember]
        public SalesOrder[] SalesOrders { get; set; }
        /// <summary>
        /// SalesOrders must not be null, because Enumerable.Min throws on a null source. A null
        /// result is not cached, so it is computed again on the next read.
        /// </summary>
        public DateTime? MinClosedDate
        {
            get
            {
                if (!_MinClosedDate.HasValue)
                {
                    _MinClosedDate = SalesOrders.Min(so => so.ClosedDate);
                }
                return this._MinClosedDate;
            }
        }
        public DateTime? MaxClosedDate
        {
            get
            {
                if (!_MaxClosedDate.HasValue)
                {
                    _MaxClosedDate = SalesOrders.Max(so => so.ClosedDate);
                }
                return this._MaxClosedDate;
            }
        }
        public Decimal TotalDue
        {
            get
            {
                if (!_TotalDue.HasValue)
                {
                    _TotalDue = SalesOrders.Sum(so => so.TotalDue);
                }
                return this._TotalDue.Value;
            }
        }
        public Decimal TotalDueTaxExcluding
        {
            get
            {
                if (!_TotalDueTaxExcluding.HasValue)
                {
                    _TotalDueTaxExcluding = SalesOrders.Sum(so => so.TotalDueWoTax);
                }
                return this._TotalDueTaxExcluding.Value;
            }
        }
        public Decimal TotalTaxAmount
        {
            get
            {
                if (!_TotalTaxAmount.HasValue)
                {
                    // Tax is the difference of the two sums rather than a value read from
                    // TaxLines, e.g. a TotalDue of 120 and a TotalDueWoTax of 100 give 20.
                    _TotalTaxAmount = SalesOrders.Sum(so => so.TotalDue) - SalesOrders.Sum(so => so.TotalDueWoTax);
                }
                return this._TotalTaxAmount.Value;
            }
        }
        #endregion
    }
}
