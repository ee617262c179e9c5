/*
 * Carries one sales order with arrays of its details, payments, proofs, vouchers and total items.
 * It flattens the nested detail tree into one list through a recursive helper.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class MergeImportSalesOrderObject : BaseObject
    {
        [DataMember]
        public SalesOrder SalesOrder { get; set; }

        [DataMember]
        public SalesOrderDetail[] SalesOrderDetails { get; set; }

        [DataMember]
        public SalesOrderPayment[] SalesOrderPayments { get; set; }

        [DataMember]
        public SalesOrderProof[] SalesOrderProofs { get; set; }

        [DataMember]
        public SalesOrderVoucher[] SalesOrderVouchers { get; set; }

        [DataMember]
        public SalesOrderTotalItem[] SalesOrderTotalItems { get; set; }

        public IEnumerable<SalesOrderDetail> GetLinearSalesOrderDetails()
        {
            // Walks depth first with each parent before its children: details [A with children A1
            // and A2, B] give A, A1, A2, B. A null SalesOrderDetails yields an empty list.
            List<SalesOrderDetail> temp = new List<SalesOrderDetail>();
            AppendSalesOrderDetail(this.SalesOrderDetails, temp);
            return temp;
        }

        private void AppendSalesOrderDetail(IEnumerable<SalesOrderDetail> source, List<SalesOrderDetail> target)
        {
            // A null source adds nothing, and the length check skips recursion for empty child
            // arrays.
            if (source != null)
            {
                foreach (SalesOrderDetail salesOrderDetailItem in source)
                {
                    target.Add(salesOrderDetailItem);
                    if (salesOrderDetailItem.SalesOrderDetails != null && salesOrderDetailItem.SalesOrderDetails.Length > 0)
                    {
                        AppendSalesOrderDetail(salesOrderDetailItem.SalesOrderDetails, target);
                    }
                }
            }
        }
    }
}
