/*
 * Describes one product stock line with a name, unit and quantity. All three are held as
 * serializable strings, so no numeric work is done on them here.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ProductStockDetailReportItem : ReportItem
    {
        #region ctor
        public ProductStockDetailReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string Qty { get; set; }
        #endregion
    }
}
