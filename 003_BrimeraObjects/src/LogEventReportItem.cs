/*
 * Builds an anomaly log section for a report. A container holds nine labelled event counters, and
 * each counter is a child item with a title, description, total text and detail lines. The
 * container flattens itself and its children into one sequence, itself first and then the counters
 * in a fixed order. Neither class carries data contract attributes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Brimera.Objects
{
    public class LogEventsReportItem : ReportItem
    {
        #region ctor
        public LogEventsReportItem()
        {

        }
        #endregion

        #region public properties
        /// <summary>
        /// Each counter starts with its label, and all but the free-items counter also get a
        /// description, so a fresh instance already has headings. Total and Details are left for
        /// the caller to fill.
        /// </summary>
        public string Title { get; set; } = "JOURNAL ANOMALIES";
        public LogEventReportItem SalesOrderAbort { get; set; } = new LogEventReportItem { Title = "NB ABANDONS NON-VALIDÉS", Description = "Abandons avant validation" };
        public LogEventReportItem SalesOrderDetailMinus { get; set; } = new LogEventReportItem { Title = "NB CORRECTIONS CMDES", Description = "Actions de diminutions quantités" };
        public LogEventReportItem SalesOrderDetailFree { get; set; } = new LogEventReportItem { Title = "NB OFFERTS" };
        public LogEventReportItem SalesOrderPaymentMinus { get; set; } = new LogEventReportItem { Title = "NB CORRECTIONS RGLTS", Description = "Corrections règlements" };
        public LogEventReportItem SalesOrderCancel { get; set; } = new LogEventReportItem { Title = "NB ANNULATIONS", Description = "Commandes validées abandonnées" };
        public LogEventReportItem SalesOrderDetailCancel { get; set; } = new LogEventReportItem { Title = "NB ARTICLES ANNULÉS", Description = "Nombre d'articles validés annulés" };
        public LogEventReportItem SalesOrderDetailDiscount { get; set; } = new LogEventReportItem { Title = "REMISES ACCORDÉES", Description = "Montant des remises accordées" };
        public LogEventReportItem SalesOrderNegative { get; set; } = new LogEventReportItem { Title = "NB TICKETS NÉGATIFS", Description = "Nombre de ticket négatif" };
        public LogEventReportItem ManualCashDrawerOpen { get; set; } = new LogEventReportItem { Title = "NB TIROIR", Description = "Nombre d'ouverture tiroir manuelle" };
        /// <summary>
        /// A new array is built on every read, so a replaced counter instance shows up at once. The
        /// order here, not declaration order, decides output order, with the drawer counter placed
        /// before discounts and negative tickets.
        /// </summary>
        public LogEventReportItem[] ReportItems
        {
            get
            {
                return new LogEventReportItem[]
                {
                    this.SalesOrderAbort,
                    this.SalesOrderDetailMinus,
                    this.SalesOrderDetailFree,
                    this.SalesOrderPaymentMinus,
                    this.SalesOrderCancel,
                    this.SalesOrderDetailCancel,
                    this.ManualCashDrawerOpen,
                    this.SalesOrderDetailDiscount,
                    this.SalesOrderNegative
                };
            }
        }
        #endregion

        #region public extended methods 
        /// <summary>
        /// Yields the container first, then the nine counters, e.g. ten items for a fresh instance;
        /// a counter set to null passes through as a null entry.
        /// </summary>
        public override IEnumerable<ReportItem> ToSingleReportItems()
        {
            List<ReportItem> items = new List<ReportItem>();
            items.Add(this);
            items.AddRange(this.ReportItems);
            return items.ToArray();
        }
        #endregion
    }

    public class LogEventReportItem : ReportItem
    {
        #region ctor
        public LogEventReportItem()
        {

        }
        #endregion

        #region public properties
        public string Title { get; set; }
        public string Description { get; set; }
        public string Total { get; set; }
        /// <summary>
        /// Defaults to an empty array, so callers can iterate without a null check unless the
        /// property is set to null.
        /// </summary>
        public NameValueTextLineReportItem[] Details { get; set; } = new NameValueTextLineReportItem[0];
        #endregion
    }
}
