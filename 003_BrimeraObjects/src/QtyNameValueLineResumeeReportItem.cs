/*
 * Summary line type produced by QtyNameValueLinesReportItem.Resumee, adding no members.
 */
using System.Runtime.Serialization;
using Brimera.Common;

namespace Brimera.Objects
{
    [DataContract]
    public class QtyNameValueLineResumeeReportItem : QtyNameValueLineReportItem
    {
        public QtyNameValueLineResumeeReportItem() { }
    }
}
