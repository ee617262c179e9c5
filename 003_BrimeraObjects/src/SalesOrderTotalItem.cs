/*
 * Holds one totals row of a sales order, with its own id and a SalesOrderId link, a tax code and
 * rate, and the monetary amounts, each serialized as a DataMember.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
	[DataContract]
	public class SalesOrderTotalItem : BaseObject
	{
		[DataMember]
		public Guid SalesOrderTotalItemId { get; set; }

		[DataMember]
		public Guid SalesOrderId { get; set; }

		[DataMember]
		public int Position { get; set; }

		[DataMember]
		public string TaxCode { get; set; }

		/// <summary>
		/// TaxRate and DiscountPercentInfo are double while the amounts are decimal, so any
		/// arithmetic mixing them needs an explicit conversion.
		/// </summary>
		[DataMember]
		public double TaxRate { get; set; }

		[DataMember]
		public decimal SubTotal { get; set; }

		[DataMember]
		public decimal TotalDue { get; set; }

		[DataMember]
		public decimal TotalDueWoTax { get; set; }

        /// <summary>
        /// Nullable, so a missing discount percentage can be told apart from zero.
        /// </summary>
        [DataMember]
        public double? DiscountPercentInfo { get; set; }

		[DataMember]
		public decimal DiscountValue { get; set; }

		[DataMember]
		public decimal TaxAmount { get; set; }
	}
}
