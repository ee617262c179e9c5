/*
 * Summarises sales orders over a service period: order and guest counts, totals with and without
 * tax, the tax amount, payments received, and arrays of tax and payment lines.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
	[DataContract]
	public class SalesOrdersResumee
	{
		/// <summary>
		/// Starts as null rather than empty and stays null until a name is assigned.
		/// </summary>
		[DataMember]
		public string PosMachineName { get; set; } = null;

		[DataMember]
		public DateTime ServiceStartDateTime { get; set; }

		[DataMember]
		public DateTime ServiceEndDateTime { get; set; }

		[DataMember]
		public int SalesOrderCount { get; set; }

		[DataMember]
		public int SalesOrderGuestCount { get; set; }

		[DataMember]
		public decimal SalesOrdersTotalDueWithTax { get; set; }

		[DataMember]
		public decimal SalesOrdersTotalExcludingTax { get; set; }

		[DataMember]
		public decimal SalesOrdersTotalTaxAmount { get; set; }

		[DataMember]
		public decimal SalesOrdersTotalPaymentReceived { get; set; }

		/// <summary>
		/// Neither array is initialized here, so both are null until assigned and readers must
		/// check them before iterating.
		/// </summary>
		[DataMember]
		public TaxLine[] TaxLines { get; set; }

		[DataMember]
		public PaymentLine[] PaymentLines { get; set; }
	}
}
