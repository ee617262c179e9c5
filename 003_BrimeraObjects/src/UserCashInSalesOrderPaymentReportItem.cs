/*
 * Wraps one payment report item under a title and flattens both into a single ordered list, with
 * this wrapper first.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class UserCashInSalesOrderPaymentReportItem : ReportItem
    {
        public UserCashInSalesOrderPaymentReportItem()
        {
            // Default
        }

        public UserCashInSalesOrderPaymentReportItem(string title)
        {
            Title = title;
        }


        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Every constructor runs this initializer with a fixed title and description, so CashIn
        /// starts non-null.
        /// </summary>
        [DataMember]
        public PaymentReportItem CashIn { get; set; } = new PaymentReportItem { Title = "REGLEMENTS ENCAISSES", Description = "CEUX QUE L'UTILISATEUR A TAPE" };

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
