/*
 * Named total line, returned by SalesDetailReportItem.Resumee, adding no members to
 * NameValueLineReportItem.
 */
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    [DataContract]
    public class TotalResumeeReportItem : NameValueLineReportItem 
    {
        public TotalResumeeReportItem() { }
    }
}
