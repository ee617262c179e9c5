using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Sales orders for search result
    /// </summary>
    [DataContract]
    public class ArchivedSalesOrderSearchResult : BaseObject
    {
        /// <summary>
        /// Year of archive
        /// </summary>
        [DataMember]
        public int? ArchiveYear { get; set; }

        /// <summary>
        /// Month of archive
        /// </summary>
        [DataMember]
        public int? ArchiveMonth { get; set; }

        /// <summary>
        /// List of orders
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<SalesOrder> SalesOrders { get; set; } = new System.Collections.Generic.List<SalesOrder>();
    }
}
