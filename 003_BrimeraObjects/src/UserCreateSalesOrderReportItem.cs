/*
 * A report header with a title, a fixed description and three name-value lines, TotalClosed,
 * TotalPending and TotalValue. Each line carries a fixed name and the currency symbol as its unit.
 */
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class UserCreateSalesOrderReportItem : ReportItem
    {
        /// <summary>
        /// Chains to the titled constructor with a null title, so a default instance still gets the
        /// fixed Description.
        /// </summary>
        public UserCreateSalesOrderReportItem() : this(null)
        {
            // Default
        }

        public UserCreateSalesOrderReportItem(string title)
        {
            Title = title;
            Description = "LES TICKETS QUE L'UTILISATEUR A CREE";
        }


        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Each initializer reads SystemConfig.CurrencySymbol when the instance is built, so all
        /// three lines carry the symbol current at that moment.
        /// </summary>
        [DataMember]
        public NameValueLineReportItem TotalClosed { get; set; } = new NameValueLineReportItem { Name = "CA TICKETS CLOTURES", Unity = SystemConfig.CurrencySymbol };

        [DataMember]
        public NameValueLineReportItem TotalPending { get; set; } = new NameValueLineReportItem { Name = "CA TICKETS EN COURS", Unity = SystemConfig.CurrencySymbol };

        [DataMember]
        public NameValueLineReportItem TotalValue { get; set; } = new NameValueLineReportItem { Name = "CA TOTAL", Unity = SystemConfig.CurrencySymbol };
    }
}
