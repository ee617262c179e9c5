/*
 * Carries what a bill needs for one sales order: the order, its detail lines, its tax lines and an
 * optional eco part amount. All are serialized as stored, and no values are derived.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderBillReportItem : ReportItem
    {
        #region ctor
        public SalesOrderBillReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public SalesOrder SalesOrder { get; set; }
        [DataMember]
        public decimal? EcoPart { get; set; }
        [DataMember]
        public SalesOrderDetail[] SalesOrderDetails { get; set; }
        [DataMember]
        public TaxLine[] TaxLines { get; set; }
        #endregion
    }
}
