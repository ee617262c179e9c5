/*
 * Data contracts that bundle a sales order with details returned together: one detail with its
 * root detail, customer, customer option and discount voucher detail, or a plain array of details.
 */
namespace Brimera.Objects
{
    using System.Runtime.Serialization;


    [DataContract]
    public class SalesOrderDetailResult
    {
        [DataMember]
        public SalesOrder SalesOrder { get; set; }
        [DataMember]
        public SalesOrderDetail RootSalesOrderDetail { get; set; }
        [DataMember]
        public SalesOrderDetail SalesOrderDetail { get; set; }
        [DataMember]
        public CustomerOption CustomerOption { get; set; }
        [DataMember]
        public SalesOrderDetail DiscountVoucherSalesOrderDetail { get; set; }
        [DataMember]
        public Customer Customer { get; set; }
    }

    [DataContract]
    public class SalesOrderDetailsResult
    {
        [DataMember]
        public SalesOrder SalesOrder { get; set; }

        [DataMember]
        public SalesOrderDetail[] SalesOrderDetails { get; set; }
    }
}
