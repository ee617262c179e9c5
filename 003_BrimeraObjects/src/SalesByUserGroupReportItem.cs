/*
 * Holds a titled report with two independent arrays of quantity, name and value lines, one for
 * sales and one for cash-in. TotalSales and TotalCashIn each add up only the Value fields of their
 * own array on every read, and neither total is serialized.
 */
namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesByUserGroupReportItem : ReportItem
    {
        private string _Title;
        public SalesByUserGroupReportItem() { }
        public SalesByUserGroupReportItem(string title)
        {
            _Title = title;
        }

        [System.Runtime.Serialization.DataMember]
        public string Title { get { return _Title; } set { _Title = value; } }

        /// <summary>
        /// Nothing ties this array to CashInByUserReportItems, so the two can differ in length and
        /// in the names they contain.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public QtyNameValueLineReportItem[] SalesByUserReportItems { get; set; }

        [System.Runtime.Serialization.DataMember]
        public QtyNameValueLineReportItem[] CashInByUserReportItems { get; set; }

        /// <summary>
        /// Returns 0 for a null or empty array. For example, lines of 40, 25.5 and 10 give 75.5.
        /// </summary>
        public decimal TotalSales
        {
            get
            {
                decimal result = 0;

                if (SalesByUserReportItems != null && SalesByUserReportItems.Length > 0)
                {
                    foreach (QtyNameValueLineReportItem salesByUserReportItem in SalesByUserReportItems)
                    {
                        result += salesByUserReportItem.Value;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Reads only CashInByUserReportItems, so a sales line never changes this total.
        /// </summary>
        public decimal TotalCashIn
        {
            get
            {
                decimal result = 0;

                if (CashInByUserReportItems != null && CashInByUserReportItems.Length > 0)
                {
                    foreach (QtyNameValueLineReportItem cashInByUserReportItem in CashInByUserReportItems)
                    {
                        result += cashInByUserReportItem.Value;
                    }
                }

                return result;
            }
        }
    }
}
