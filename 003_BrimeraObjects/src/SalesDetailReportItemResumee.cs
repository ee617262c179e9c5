/*
 * Summary line type based on QtyNameValueLineReportItem that adds no members of its own.
 */
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;
using Brimera.Common;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesDetailReportItemResumee : QtyNameValueLineReportItem 
    {
        public SalesDetailReportItemResumee() { }
    }
}
