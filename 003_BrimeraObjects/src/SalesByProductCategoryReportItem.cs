/*
 * Stores the quantity and total due for one category and subcategory pair over a date span. Qty is
 * a double while TotalDue is a decimal, and either can be null when no figure was supplied.
 */
using System;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesByProductCategoryReportItem : ReportItem
    {
        public SalesByProductCategoryReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public DateTime BeginDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public DateTime EndDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string ProductCategoryName { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string ProductSubCategoryName { get; set; }

        [System.Runtime.Serialization.DataMember]
        public double? Qty { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDue { get; set; }
    }
}
