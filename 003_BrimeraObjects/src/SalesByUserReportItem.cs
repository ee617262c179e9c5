/*
 * Subclasses QtyNameValueLineReportItem without adding members, giving it a separate data-contract
 * type.
 */
namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class SalesByUserReportItem : QtyNameValueLineReportItem
    {
        public SalesByUserReportItem() { }
    }
}
