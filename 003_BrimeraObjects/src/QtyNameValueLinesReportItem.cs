/*
 * Report section made of quantity lines plus a computed summary line. ToSingleReportItems flattens
 * it into one sequence: this item, its lines, then the summary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Brimera.Common;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class QtyNameValueLinesReportItem : ReportItem 
    {
        /// <summary>
        /// Chains to the other constructor, so title and description both start null.
        /// </summary>
        public QtyNameValueLinesReportItem() : this(null, null) { }

        public QtyNameValueLinesReportItem(string title, string description = null)
        {
            _Title = title;
            _Description = description;
        }

        private string _Description;
        [DataMember]
        public string Description 
        {
            get { return _Description; }
            set { _Description = value; }
        }
            
        private string _Title;
        [DataMember]
        public string Title 
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary>
        /// Built fresh on each read from Title and the sums of the lines' Value and Qty; with no
        /// lines the totals stay zero.
        /// </summary>
        public QtyNameValueLineResumeeReportItem Resumee
        {
            get
            {
                QtyNameValueLineResumeeReportItem resumee = new QtyNameValueLineResumeeReportItem();
                resumee.Qty = 0;
                resumee.Value = decimal.Zero;
                resumee.Name = Title;
                if (QtyNameValueLineReportItems != null)
                {
                    foreach (QtyNameValueLineReportItem qtyNameValueLineReportItem in QtyNameValueLineReportItems)
                    {
                        resumee.Value += qtyNameValueLineReportItem.Value;
                        resumee.Qty += qtyNameValueLineReportItem.Qty;                        
                    }                    
                }

                return resumee;
            }
        }

        [DataMember]
        public QtyNameValueLineReportItem[] QtyNameValueLineReportItems { get; set; }

        /// <summary>
        /// Always ends with the summary, even when QtyNameValueLineReportItems is null. For
        /// example, lines with Qty 2, Value 10 and Qty 3, Value 5 give this item, both lines in
        /// array order, then a summary with Qty 5 and Value 15. The summary is a new object, not
        /// kept on this item.
        /// </summary>
        public override IEnumerable<ReportItem> ToSingleReportItems()
        {
            List<ReportItem> singleReportItems = new List<ReportItem>();
            singleReportItems.Add(this);
            if (QtyNameValueLineReportItems != null)
            {
                foreach (QtyNameValueLineReportItem item in QtyNameValueLineReportItems)
                {
                    singleReportItems.Add(item);
                }
            }
            singleReportItems.Add(Resumee);
            return singleReportItems.ToArray();
        }
    }
}
