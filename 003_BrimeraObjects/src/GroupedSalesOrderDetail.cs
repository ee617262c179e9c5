using System.Collections.Generic;
using System;

namespace Brimera.Objects
{
    /// <summary>
    /// This class is used to get simple reference in data and to not mix up with the SalesOrderDetail object
    /// </summary>
    public sealed class GroupedSalesOrderDetail
    {
        public string Id = null;

        /// <summary>
        /// A null id leaves SalesOrderDetailIds empty instead of adding a placeholder entry.
        /// </summary>
        public GroupedSalesOrderDetail(Guid? firstSalesOrderDetailId)
        {
            SalesOrderDetailIds = new List<Guid>();
            // The first id added here is what later ids are appended after, so order follows
            // insertion.
            if (firstSalesOrderDetailId.HasValue) SalesOrderDetailIds.Add(firstSalesOrderDetailId.Value);
        }

        public SalesOrderDetail SalesOrderDetail { get; set; }
        public List<Guid> SalesOrderDetailIds { get; set; }
        public double Qty { get; set; }
        public bool HasSeparator { get; set; }
    }
}
