/*
 * Stores one user login's total due and guest count over the BeginDate to EndDate span. Both
 * figures are nullable, so an absent figure stays distinct from a real zero.
 */
using System;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class UserSalesReportItem : ReportItem
    {
        public UserSalesReportItem() { }

        [System.Runtime.Serialization.DataMember]
        public DateTime BeginDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public DateTime EndDate { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string UserLogin { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal? TotalDue { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public int? GuestCount { get; set; }
    }
}
