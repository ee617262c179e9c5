/*
 * Describes a voucher as a data-contract object with its amount, consumption flag and creation
 * details. It links the sales order that issued it to an optional payment. Only members marked
 * DataMember are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract()]
    public class SalesOrderVoucher : BaseObject
    {
        public SalesOrderVoucher()
        {

        }

        [DataMember()]
        public Guid SalesOrderVoucherId { get; set; }

        [DataMember()]
        public Guid SourceSalesOrderId { get; set; }

        /// <summary>
        /// This is nullable, unlike SourceSalesOrderId, so a voucher can exist with no target
        /// payment set.
        /// </summary>
        [DataMember()]
        public Guid? TargetSalesOrderPaymentId { get; set; }

        [DataMember()]
        public decimal Value { get; set; }

        [DataMember()]
        public bool IsConsummated { get; set; }

        [DataMember()]
        public DateTime xModifiedDate { get; set; }
        [DataMember()]
        public DateTime CreateDate { get; set; }

        [DataMember()]
        public string CreateUserLogin { get; set; }

        [DataMember()]
        public string CreatePosMachineName { get; set; }

        [DataMember()]
        public string Condition { get; set; }

        /// <summary>
        /// This member is static and has no DataMember mark, so serialization skips it.
        /// </summary>
        public static readonly string FilePrefix = "SOV_";
    }
}
