/*
 * Shapes a report of planned products: a titled report holding one entry per product, each with
 * the product name, a total quantity and its planned lines. Both constructors create empty lists,
 * so a freshly constructed instance can be filled without null checks.
 */
using Brimera.ApplicationObjects;

using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class PlanifiedProductsReportItem : ReportItem
    {
        public PlanifiedProductsReportItem()
        {
            this.PlanifiedProductReportItems = new System.Collections.Generic.List<PlanifiedProductReportItem>();
        }

        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string SubTitle { get; set; }
        [DataMember]
        public List<PlanifiedProductReportItem> PlanifiedProductReportItems { get; set; }

    }
    [DataContract]
    public class PlanifiedProductReportItem : ReportItem
    {
        public PlanifiedProductReportItem()
        {
            this.PlanifiedProductLines = new System.Collections.Generic.List<PlanifiedProductLine>();
        }

        /// <summary>
        /// TotalQty is a stored value and is not computed from PlanifiedProductLines, so it holds
        /// whatever the producer assigns.
        /// </summary>
        [DataMember]
        public double TotalQty { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public List<PlanifiedProductLine> PlanifiedProductLines { get; set; }
    }

}
