/*
 * A report header with a title, a description and one name-value line whose unit is the currency
 * symbol.
 */
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class UserCashInSalesOrderReportItem : ReportItem
    {
        /// <summary>
        /// Leaves Description null; only the titled constructor sets the fixed description.
        /// </summary>
        public UserCashInSalesOrderReportItem()
        {
            // Default
        }

        public UserCashInSalesOrderReportItem(string title)
        {
            Title = title;
            Description = "LES TICKETS QUE L'UTILISATEUR A CLOTURE";
        }


        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// SystemConfig.CurrencySymbol is read once, when the instance is constructed.
        /// </summary>
        [DataMember]
        public NameValueLineReportItem TotalClosed { get; set; } = new NameValueLineReportItem { Name = "CA TICKETS CLOTURES", Unity = SystemConfig.CurrencySymbol };
    }
}
