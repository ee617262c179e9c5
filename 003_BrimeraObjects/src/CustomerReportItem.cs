/*
 * Bundles a customer, its person record and its primary address into one serializable report
 * entry; each member is null until the caller assigns it.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CustomerReportItem : ReportItem
    {
        #region ctor
        public CustomerReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public Customer Customer { get; set; }
        [DataMember]
        public Person Person { get; set; }
        [DataMember]
        public Address PrimaryAddress { get; set; }
        #endregion
    }
}
