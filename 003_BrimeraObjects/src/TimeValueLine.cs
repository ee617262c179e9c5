/*
 * Holds three decimal values for one hour. Its members are plain auto-properties, so changing them
 * raises no change notification.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class TimeValueLine : BaseObject
    {
        [DataMember]
        public int Hour { get; set; }
        [DataMember]
        public decimal Value1 { get; set; }
        [DataMember]
        public decimal Value2 { get; set; }
        [DataMember]
        public decimal Value3 { get; set; }

        public TimeValueLine()
        {
        }
    }
}
