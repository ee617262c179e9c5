/*
 * Bundles the record sets that a cash drawer report needs into one serializable data contract.
 * These are the business entity and its headers, the report itself, a grand-total service, the
 * drawer control items, and the sales orders with their details, adjectives, payments and total
 * items. It holds no logic: callers fill the properties and read them back.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CashDrawerReportDocument
    {
        [DataMember]
        public BusinessEntity BusinessEntity { get; set; }

        [DataMember]
        public CashDrawerReport CashDrawerReport { get; set; }

        [DataMember]
        public GrandTotalService GrandTotalService { get; set; }

        [DataMember]
        public BusinessEntityHeader[] BusinessEntityHeaders { get; set; }

        [DataMember]
        public CashDrawerControlItem[] CashDrawerControlItems { get; set; }

        [DataMember]
        public SalesOrder[] SalesOrders { get; set; }

        [DataMember]
        public SalesOrderDetail[] SalesOrderDetails { get; set; }

        [DataMember]
        public SalesOrderDetailAdjective[] SalesOrderDetailAdjectives { get; set; }

        /// <summary>
        /// Despite the word Detail in its name, this property holds SalesOrderPayment items, and it
        /// is serialized under the property name SalesOrderDetailPayments.
        /// </summary>
        [DataMember]
        public SalesOrderPayment[] SalesOrderDetailPayments { get; set; }

        [DataMember]
        public SalesOrderTotalItem[] SalesOrderDetailTotalItems { get; set; }
    }
}
