/*
 * Groups payment line report items under a title and description. It sums their quantities and
 * amounts on demand and flattens itself and its lines into one ordered list of report items for
 * output.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class UserCashInSalesOrderPaymentListReportItem : ReportItem
    {
        public UserCashInSalesOrderPaymentListReportItem()
        {
            // Default
        }

        public UserCashInSalesOrderPaymentListReportItem(string title)
        {
            Title = title;
        }


        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public SalesOrderPaymentLineReportItem[] Types { get; set; }

        /// <summary>
        /// Sums each line's TotalQty, and a null or empty Types gives 0; lines with 2 and 3 give 5.
        /// Every element must be non-null, since each one is dereferenced.
        /// </summary>
        public int TotalQty
        {
            get
            {
                var total = 0;

                if (Types != null && Types.Length > 0)
                {
                    foreach (var item in Types)
                    {
                        total += item.TotalQty;
                    }
                }

                return total;
            }
        }

        /// <summary>
        /// Walks Types as TotalQty does but adds each line's Total; 10.50 and 4.00 give 14.50.
        /// </summary>
        public decimal TotalValue
        {
            get
            {
                decimal total = 0;

                if (Types != null && Types.Length > 0)
                {
                    foreach (var item in Types)
                    {
                        total += item.Total;
                    }
                }

                return total;
            }
        }

        /// <summary>
        /// Puts this item first, then each line's own flattened items in array order. When Types is
        /// null, the list holds only this item.
        /// </summary>
        public override IEnumerable<ReportItem> ToSingleReportItems()
        {
            var items = new List<ReportItem>();

            items.Add(this);

            if (Types != null)
            {
                foreach (var item in Types)
                {
                    items.AddRange(item.ToSingleReportItems());
                }
            }

            return items;
        }
    }
}
