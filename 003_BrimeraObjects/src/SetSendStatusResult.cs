/*
 * Carries the outcome of a send-status change: the new status, the related sales order and the ids
 * of the affected order lines.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Brimera.Objects
{
	[DataContract]
	public class SetSendStatusResult
	{
		/// <summary>
		/// Starts the id list empty rather than null so callers can add to it or iterate it
		/// straight away.
		/// </summary>
		public SetSendStatusResult()
		{
			AffectedSalesOrderDetailIds = new List<Guid>();
		}

		[DataMember]
		public List<Guid> AffectedSalesOrderDetailIds
		{
			get;
			set;
		}

		[DataMember]
		public ESendStatus SendStatus
		{
			get;
			set;
		}

		[DataMember]
		public SalesOrder SalesOrder
		{
			get;
			set;
		}


	}
}
