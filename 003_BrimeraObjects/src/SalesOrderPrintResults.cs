/*
 * Carries the outcome of printing a sales order as a data contract: the order, an array of print
 * results, and the ids of detail lines that were sent.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
	[DataContract]
	public class SalesOrderPrintResults
	{
		[DataMember]
		public SalesOrder SalesOrder { get; set; }

		[DataMember]
		public SalesOrderPrintResult[] PrintResults { get; set; }

		[DataMember]
		public Guid[] SendedSalesOrderDetailIds { get; set; }

		public SalesOrderPrintResults()
		{
		}
	}
}
