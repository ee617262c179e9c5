/*
 * Holds a supplier's name, phone, mobile and contact as serializable strings for a stock report;
 * nothing is derived or checked.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductStockSupplierReportItem : ReportItem
    {
        #region ctor
        public ProductStockSupplierReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string Phone { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        [DataMember]
        public string Contact { get; set; }
        #endregion
    }
}
