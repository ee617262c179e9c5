using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Split of an order on the server: the chosen lines (or a guest count) move from the source
    /// order to a new target order, which the server returns with the updated source.
    /// </summary>
    [DataContract]
    public class SalesOrderMobileSplitObject : BaseObject
    {
        [DataMember]
        public SalesOrderMobileObject SourceSalesOrderMobileObject { get; set; }

        [DataMember]
        public SalesOrderMobileObject TargetSalesOrderMobileObject { get; set; }

        [DataMember]
        public List<SalesOrderDetailSplitItem> SalesOrderDetailSplitItems { get; set; }

        [DataMember]
        public int GuestSplitCount { get; set; }

        /// <summary>
        /// 0 when the split was done; otherwise an EReturnCode value.
        /// </summary>
        [DataMember]
        public int Result { get; set; }
    }
}
