/*
 * Report item listing sales orders under a title and subtitle, with a flag for whether they are
 * ordered by date; SalesOrders stays null until assigned.
 */
using Brimera.ApplicationObjects;

using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class PlanifiedSalesOrdersReportItem : ReportItem
    {
        public PlanifiedSalesOrdersReportItem()
        {
        }


        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string SubTitle { get; set; }
        [DataMember]
        public SalesOrder[] SalesOrders { get; set; }
        [DataMember]
        public bool IsOrderedByDate { get; set; }
    }
}
