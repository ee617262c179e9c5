/*
 * Wraps a sales detail report item under a title and flattens both into one ordered list for
 * reporting, with the wrapper first.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class UserCreateSalesOrderDetailReportItem : ReportItem
    {
        public UserCreateSalesOrderDetailReportItem()
        {
            // Default
        }

        public UserCreateSalesOrderDetailReportItem(string title)
        {
            Title = title;
        }


        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public SalesDetailReportItem OrderDetails { get; set; } = new SalesDetailReportItem { Title = "ARTICLES COMMANDES", Description = "LES ARTICLES QUE L'UTILISATEUR A TAPE" };

        /// <summary>
        /// Returns this item followed by the flattened items of OrderDetails. The initializer sets
        /// OrderDetails, and it must still be non-null when this is called.
        /// </summary>
        public override IEnumerable<ReportItem> ToSingleReportItems()
        {
            var items = new List<ReportItem>();
            items.Add(this);
            items.AddRange(OrderDetails.ToSingleReportItems());

            return items;
        }
    }
}
