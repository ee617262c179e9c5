/*
 * Describes a product line for a supplier order: name, unit, tax-excluded unit price, remaining
 * quantity, and low and max stock levels. Every value is a serializable string, so no arithmetic
 * or comparison is done on them here.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductStockSupplierOrderDetailReportItem : ReportItem
    {
        #region ctor
        public ProductStockSupplierOrderDetailReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string UnitPriceTaxEcluding { get; set; }
        [DataMember]
        public string RemainingQty { get; set; }
        [DataMember]
        public string LowLevel { get; set; }
        [DataMember]
        public string MaxLevel { get; set; }
        #endregion
    }
}
