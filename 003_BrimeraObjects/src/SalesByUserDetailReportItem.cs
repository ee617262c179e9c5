/*
 * Holds a titled set of per-user detail lines, each carrying its own sales and cash-in lines. The
 * totals here add up each line's TotalSales and TotalCashIn, which in turn add up that user's
 * Value fields. A grand total is therefore two levels of addition, redone on every read and never
 * serialized.
 */
namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesByUserDetailReportItem : ReportItem
    {
        private string _Title;
        public SalesByUserDetailReportItem() { }
        public SalesByUserDetailReportItem(string title)
        {
            _Title = title;
        }

        [System.Runtime.Serialization.DataMember]
        public string Title { get { return _Title; } set { _Title = value; } }

        [System.Runtime.Serialization.DataMember]
        public SalesUserDetailReportItem[] SalesUserDetailReportItems { get; set; }

        /// <summary>
        /// Returns 0 for a null or empty array. For example, two users with 120 and 80 in sales
        /// give 200.
        /// </summary>
        public decimal TotalSales
        {
            get
            {
                decimal result = 0;

                if (SalesUserDetailReportItems != null && SalesUserDetailReportItems.Length > 0)
                {
                    foreach (SalesUserDetailReportItem salesUserDetailReportItem in SalesUserDetailReportItems)
                    {
                        result += salesUserDetailReportItem.TotalSales;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Uses the same rule as TotalSales but reads each user's TotalCashIn, so sales and cash-in
        /// are never mixed.
        /// </summary>
        public decimal TotalCashIn
        {
            get
            {
                decimal result = 0;

                if (SalesUserDetailReportItems != null && SalesUserDetailReportItems.Length > 0)
                {
                    foreach (SalesUserDetailReportItem salesUserDetailReportItem in SalesUserDetailReportItems)
                    {
                        result += salesUserDetailReportItem.TotalCashIn;
                    }
                }

                return result;
            }
        }
    }
}
