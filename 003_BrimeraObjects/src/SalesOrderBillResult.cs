/*
 * Wraps an array of SalesOrderBill objects so a set of bills travels as one data contract.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderBillResult : BaseObject
    {
        public SalesOrderBillResult() { }

        [DataMember]
        public SalesOrderBill[] SalesOrderBills { get; set; }

    }
}
