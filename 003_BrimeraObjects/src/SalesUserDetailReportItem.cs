/*
 * Holds one user's login with two arrays of quantity, name and value lines, one for sales and one
 * for cash-in, each totalled separately on every read. The totals are not serialized, and
 * SalesByUserDetailReportItem adds them up across users.
 */
namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesUserDetailReportItem : ReportItem
    {
        [System.Runtime.Serialization.DataMember]
        public string UserLogin { get; set; }

        [System.Runtime.Serialization.DataMember]
        public QtyNameValueLineReportItem[] SalesReportItems { get; set; }

        [System.Runtime.Serialization.DataMember]
        public QtyNameValueLineReportItem[] CashInReportItems { get; set; }

        /// <summary>
        /// Returns 0 for a null or empty array. For example, lines of 30 and 12.5 give 42.5.
        /// </summary>
        public decimal TotalSales
        {
            get
            {
                decimal result = 0;

                if (SalesReportItems != null && SalesReportItems.Length > 0)
                {
                    foreach (QtyNameValueLineReportItem qtyNameValueLineReportItem in SalesReportItems)
                    {
                        result += qtyNameValueLineReportItem.Value;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Uses the same rule over CashInReportItems only, so a user's sales and cash-in totals are
        /// kept apart.
        /// </summary>
        public decimal TotalCashIn
        {
            get
            {
                decimal result = 0;

                if (CashInReportItems != null && CashInReportItems.Length > 0)
                {
                    foreach (QtyNameValueLineReportItem qtyNameValueLineReportItem in CashInReportItems)
                    {
                        result += qtyNameValueLineReportItem.Value;
                    }
                }

                return result;
            }
        }
    }
}
