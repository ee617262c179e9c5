/*
 * Holds an array of preparation detail lines together with one target print location number.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderDetailForPreparationResult : BaseObject
    {
        [DataMember]
        public SalesOrderDetailForPreparation[] SalesOrderDetailForPreparations { get; set; }

        /// <summary>
        /// A non-nullable int, so it reads as zero when it is never assigned.
        /// </summary>
        [DataMember]
        public int TargetPrintLocation { get; set; }
    }
}
