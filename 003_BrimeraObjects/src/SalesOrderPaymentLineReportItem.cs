/*
 * Groups payment lines under a title and description and totals them; Total and TotalQty are
 * recomputed on every read and are not serialized.
 */
using System.Runtime.Serialization;
using System.Linq;

namespace Brimera.Objects
{
	[DataContract]
	public class SalesOrderPaymentLineReportItem : ReportItem
    {
        public SalesOrderPaymentLineReportItem()
        {

        }

		[DataMember]
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}
		private string _Description;


        /// <summary>
        /// Sets the backing fields directly; SalesOrderPaymentLines stays null until assigned,
        /// which both totals read as zero.
        /// </summary>
        public SalesOrderPaymentLineReportItem(string title, string description)
        {
            this._Title = title;
            this._Description = description;
        }

		[DataMember]
		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				_Title = value;
			}
		}
		private string _Title;

		[DataMember]
        public SalesOrderPaymentLine[] SalesOrderPaymentLines { get; set; }

        /// <summary>
        /// Sums each line's TotalLine, e.g. 10.00 and 5.50 give 15.50; the null check is what
        /// avoids the ArgumentNullException Sum would throw on a null array.
        /// </summary>
        public decimal Total
        {
            get
            {
                if (this.SalesOrderPaymentLines != null && this.SalesOrderPaymentLines.Length > 0)
                    return this.SalesOrderPaymentLines.Sum(it => it.TotalLine);
                return 0m;
            }
        }

        /// <summary>
        /// Sums each line's Qty, returning 0 when the array is null or empty.
        /// </summary>
        public int TotalQty
        {
            get
            {
                if (this.SalesOrderPaymentLines != null && this.SalesOrderPaymentLines.Length > 0)
                    return this.SalesOrderPaymentLines.Sum(it => it.Qty);
                return 0;
            }
        }
    }
}
