/*
 * Wraps one payment report item, which has its own fixed title and description, under a title. It
 * flattens both into a single ordered list with this wrapper first.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class UserCreateSalesOrderPaymentReportItem : ReportItem
    {
        public UserCreateSalesOrderPaymentReportItem()
        {
            // Default
        }

        public UserCreateSalesOrderPaymentReportItem(string title)
        {
            Title = title;
        }


        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Every constructor runs this initializer, so CashIn is non-null unless it is reassigned
        /// later.
        /// </summary>
        [DataMember]
        public PaymentReportItem CashIn { get; set; } = new PaymentReportItem { Title = "REGLEMENTS PROPRIETAIRES", Description = "CEUX DONT L'UTILISATEUR EST PROPRIETAIRE" };

        /// <summary>
        /// CashIn is dereferenced, so it must not be null here; its flattened items follow this
        /// one.
        /// </summary>
        public override IEnumerable<ReportItem> ToSingleReportItems()
        {
            var items = new List<ReportItem>();

            items.Add(this);

            items.AddRange(CashIn.ToSingleReportItems());

            return items;
        }
    }
}
