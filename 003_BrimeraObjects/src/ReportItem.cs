/*
 * Defines the base type for report content and several simple derived items, all marked as data
 * contracts. Only members carrying DataMember are serialized, so every computed total and flag
 * here is rebuilt on the receiving side from the serialized arrays and values. Consumers handle
 * report content through ReportItem references and can call ToSingleReportItems to get a flat
 * sequence. TaxReportItem splits its tax lines into regular and off-sales arrays, and sums each
 * with the same null-or-empty guard.
 */
using Brimera.ApplicationObjects;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Dynamic;

namespace Brimera.Objects
{
    // The data contract serializer only accepts a derived type in a ReportItem-typed member or
    // collection if that type is listed here. Adding a new ReportItem subclass without a matching
    // KnownType entry makes serializing or deserializing it through the base type fail.
    [DataContract]
    [KnownType(typeof(SingleReportItem))]
    [KnownType(typeof(FilterReportItem))]
    [KnownType(typeof(TaxReportItem))]
    [KnownType(typeof(PaymentReportItem))]
    [KnownType(typeof(SalesDetailReportItem))]
    [KnownType(typeof(QtyNameValueLineReportItem))]
    [KnownType(typeof(NameValueLineReportItem))]
    [KnownType(typeof(NameValueTextLineReportItem))]
    [KnownType(typeof(SalesDetailReportItemResumee))]
    [KnownType(typeof(SalesOrderDetailReportItem))]
    [KnownType(typeof(SalesOrderDetailByNameReportItem))]
    [KnownType(typeof(SalesOrderDetailsReportItem))]
    [KnownType(typeof(ProductCategorySalesReportItemResumee))]
    [KnownType(typeof(ProductCategorySalesReportItem))]
    [KnownType(typeof(SalesByUserGroupReportItem))]
    [KnownType(typeof(SalesByUserReportItem))]
    [KnownType(typeof(SalesBySalesTypeGroupReportItem))]
    [KnownType(typeof(SalesBySalesTypeReportItem))]
    [KnownType(typeof(OthersReportItem))]
    [KnownType(typeof(SalesReportItem))]
    [KnownType(typeof(DaySalesReportItem))]
    [KnownType(typeof(DayPartSalesResumeeReportItem))]
    [KnownType(typeof(DaySalesResumeeReportItem))]
    [KnownType(typeof(WeekReportItem))]
    [KnownType(typeof(MonthReportItem))]
    [KnownType(typeof(SalesFreeReportItem))]
    [KnownType(typeof(SalesDiscountReportItem))]
    [KnownType(typeof(CreditNoteResumeeReportItem))]
    [KnownType(typeof(BusinessEntityReportItem))]
    [KnownType(typeof(CustomerReportItem))]
    [KnownType(typeof(CustomerOperationResumeeReportItem))]
    [KnownType(typeof(CashControlReportItem))]
    [KnownType(typeof(SingleTextReportItem))]
    [KnownType(typeof(ParagraphTextReportItem))]
    [KnownType(typeof(OperationLineReportItem))]
    [KnownType(typeof(SalesDashBoardReportItem))]
    [KnownType(typeof(ProductStockReportItem))]
    [KnownType(typeof(ProductStockValueReportItem))]
    [KnownType(typeof(ProductStockDetailReportItem))]
    [KnownType(typeof(ProductStockSupplierOrderDetailReportItem))]
    [KnownType(typeof(ProductStockSupplierReportItem))]
    [KnownType(typeof(UserSalesReportItem))]
    [KnownType(typeof(PosMachineSalesReportItem))]
    [KnownType(typeof(SalesByProductCategoryReportItem))]
    [KnownType(typeof(SalesByProductReportItem))]
    [KnownType(typeof(QtyNameValueLinesReportItem))]
    [KnownType(typeof(TotalDueGuestCountReportItem))]
    [KnownType(typeof(CustomerAccountsReportItem))]
    [KnownType(typeof(CustomerAccountResultReportItem))]
    [KnownType(typeof(ZResumeeReportItem))]
    [KnownType(typeof(SalesOrderReportItem))]
    [KnownType(typeof(SalesOrderIssuesReportItem))]
    [KnownType(typeof(LineReportItem))]
    [KnownType(typeof(SalesOrderLinesReportItem))]
    [KnownType(typeof(FlashResumeeReportItem))]
    [KnownType(typeof(PlanifiedSalesOrdersReportItem))]
    [KnownType(typeof(PaymentTypeResumeeReportItem))]
    [KnownType(typeof(SalesOrderBillReportItem))]
    [KnownType(typeof(SalesOrderTransactionLinesReportItem))]
    [KnownType(typeof(SalesByUserDetailReportItem))]
    [KnownType(typeof(SalesUserDetailReportItem))]
    [KnownType(typeof(PlanifiedProductsReportItem))]
    [KnownType(typeof(PlanifiedProductReportItem))]
    [KnownType(typeof(CashFundReportItem))]
    [KnownType(typeof(OriginDetailReportItem))]
    [KnownType(typeof(UserCreateSalesOrderReportItem))]
    [KnownType(typeof(UserCashInSalesOrderReportItem))]
    [KnownType(typeof(UserCreateSalesOrderDetailReportItem))]
    [KnownType(typeof(UserCashInSalesOrderPaymentReportItem))]
    [KnownType(typeof(UserCashInSalesOrderPaymentListReportItem))]
    [KnownType(typeof(QtyNameValueLineResumeeReportItem))]
    [KnownType(typeof(SalesOrderPaymentLineReportItem))]
    [KnownType(typeof(UserCashInSalesOrderPaymentListReportItem))]
    [KnownType(typeof(UserCreateSalesOrderPaymentReportItem))]
    [KnownType(typeof(TotalSalesReportItem))]
    [KnownType(typeof(SalesNoonEveningReportItem))]
    [KnownType(typeof(LogEventReportItem))]
    public class ReportItem
    {
		public ReportItem()
		{
		}

        // By default an item flattens to a one-element sequence holding itself, so callers can
        // treat every item as a list. Subclasses can override this to expand into several items.
        public virtual IEnumerable<ReportItem> ToSingleReportItems()
        {
            return new[] { this };
        }
    }

    /// <summary>
    /// Carries no data of its own; only its runtime type tells it apart from other items.
    /// </summary>
    [DataContract]
    public class LineReportItem : ReportItem
    {
		public LineReportItem()
		{			
		}
    }

    /// <summary>
    /// A title with a single decimal value, which is 0 until set. The title setter stores the value
    /// without any notification, since ReportItem does not derive from BaseObject.
    /// </summary>
    [DataContract]
    public class SingleReportItem : ReportItem
    {
		public SingleReportItem()
		{			
		}

		public SingleReportItem(string title)
		{
			_Title = title;
		}
		
        private string _Title;
		[DataMember]
        public string Title
        {
			get { return _Title; }
			set
			{
				_Title = value;
			}
        }

		[DataMember]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// Carries only a title; the title constructor writes the backing field directly.
    /// </summary>
    [DataContract]
    public class FilterReportItem : ReportItem
    {
		public FilterReportItem()
		{			
		}

		public FilterReportItem(string title)
		{
			_Title = title;
		}
		
        private string _Title;
		[DataMember]
        public string Title
        {
			get { return _Title; }
			set
			{
				_Title = value;
			}
        }
    }


    /// <summary>
    /// Both tax arrays may be null, for example after deserializing a message that omits them.
    /// Every total below treats null the same as empty.
    /// </summary>
    [DataContract]
    public class TaxReportItem : ReportItem
    {
		public TaxReportItem()
		{			
		}

		public TaxReportItem(string title)
		{
			_Title = title;
		}

        private string _Title;
		[DataMember]
        public string Title
        {
			get { return _Title; }
			set
			{
				_Title = value;
			}
        }

		[DataMember]
        public TaxLine[] TaxLines { get; set; }

        /// <summary>
        /// A null or empty array gives 0; otherwise the line values are summed. For example, lines
        /// of 12.00 and 5.50 give 17.50. TotalExcludingTax and TotalTaxAmount follow the same
        /// pattern over their own fields.
        /// </summary>
        public decimal TotalAllTaxesIncluded
        {
            get
            {
                if (TaxLines == null || TaxLines.Length == 0)
                    return decimal.Zero;
                else
                    return TaxLines.Select(it => it.AllTaxesIncluded).DefaultIfEmpty(0).Sum();
            }
        }

        public decimal TotalExcludingTax
        {
            get
            {
               if (TaxLines == null || TaxLines.Length == 0)
                    return decimal.Zero;
                else
                    return TaxLines.Select(it => it.ExcludingTax).DefaultIfEmpty(0).Sum();
            }
        }

        public decimal TotalTaxAmount
        {
            get
            {
              if (TaxLines == null || TaxLines.Length == 0)
                    return decimal.Zero;
                else
                    return TaxLines.Select(it => it.TaxAmount).DefaultIfEmpty(0).Sum();
            }
        }

        /// <summary>
        /// True only when the off-sales array exists and has at least one line; the off-sales
        /// totals return 0 in every other case.
        /// </summary>
        public bool HasOffSales
        {
            get { return OffSalesTaxLines != null && OffSalesTaxLines.Length != 0; }
        }

        /// <summary>
        /// Off-sales lines are kept apart from TaxLines, and none of the three regular totals above
        /// includes them.
        /// </summary>
        [DataMember]
        public TaxLine[] OffSalesTaxLines { get; set; }

        public decimal OffSalesTotalAllTaxesIncluded
        {
            get
            {
                if (OffSalesTaxLines == null || OffSalesTaxLines.Length == 0)
                    return decimal.Zero;
                else
                    return OffSalesTaxLines.Select(it => it.AllTaxesIncluded).DefaultIfEmpty(0).Sum();
            }
        }

        public decimal OffSalesTotalExcludingTax
        {
            get
            {
                if (OffSalesTaxLines == null || OffSalesTaxLines.Length == 0)
                    return decimal.Zero;
                else
                    return OffSalesTaxLines.Select(it => it.ExcludingTax).DefaultIfEmpty(0).Sum();
            }
        }

        public decimal OffSalesTotalTaxAmount
        {
            get
            {
                if (OffSalesTaxLines == null || OffSalesTaxLines.Length == 0)
                    return decimal.Zero;
                else
                    return OffSalesTaxLines.Select(it => it.TaxAmount).DefaultIfEmpty(0).Sum();
            }
        }

        /// <summary>
        /// Any non-zero total counts, including a negative one, so a gift card amount that nets out
        /// below zero still shows as present.
        /// </summary>
        public bool HasGiftCard
        {
            get { return TotalGiftCard != decimal.Zero; }
        }

		/// <summary>
		/// TotalGiftCard is serialized through its property; its setter stores any value unchanged,
		/// and HasGiftCard is derived from it.
		/// </summary>
		private decimal _TotalGiftCard;
		[DataMember]
        public decimal TotalGiftCard
        {
			get { return _TotalGiftCard; }
			set
			{
				_TotalGiftCard = value;
			}
        }        
    }
}
