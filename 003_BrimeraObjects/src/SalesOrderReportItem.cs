/*
 * Carries one sales order with its detail lines, payments, tax lines and optional eco part amount
 * as serializable members. Unlike the bill item it also includes payments, and nothing is derived.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderReportItem : ReportItem
    {
        #region ctor
        public SalesOrderReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public SalesOrder SalesOrder { get; set; }
        [DataMember]
        public SalesOrderDetail[] SalesOrderDetails { get; set; }
        [DataMember]
        public SalesOrderPayment[] SalesOrderPayments { get; set; }
        [DataMember]
        public TaxLine[] TaxLines { get; set; }
        [DataMember]
        public decimal? EcoPart { get; set; }
        #endregion
    }
}
