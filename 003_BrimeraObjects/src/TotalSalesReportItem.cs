/*
 * A report line holding three decimal totals with a title and description, which derives their sum
 * on demand.
 */
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class TotalSalesReportItem : ReportItem
    {
        private string _Description;
        private string _Title;


        public TotalSalesReportItem()
        {
            // Default
        }

        public TotalSalesReportItem(string title, string description)
        {
            _Title = title;
            _Description = description;
        }

        [DataMember]
        public string Description
        {
            get { return _Description; }

            set { _Description = value; }
        }

        [DataMember]
        public string Title
        {
            get { return _Title; }

            set { _Title = value; }
        }

        /// <summary>
        /// Computed on every read and marked as no data member, so it is not serialized. For
        /// example, sales of 100.00, gift cards of 20.00 and off-sales of 5.50 give 125.50.
        /// </summary>
        public decimal TotalAll => TotalSales + TotalGiftCard + TotalOffSales;


        [DataMember]
        public decimal TotalGiftCard { get; set; }

        [DataMember]
        public decimal TotalSales { get; set; }

        [DataMember]
        public decimal TotalOffSales { get; set; }
    }
}
