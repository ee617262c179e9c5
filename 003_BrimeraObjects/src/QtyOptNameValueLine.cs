/*
 * Serializable data contract holding a named decimal value with integer quantity and count fields.
 */
using System.Runtime.Serialization;
using Brimera.ApplicationObjects;

namespace Brimera.Objects
{
    [DataContract]
    public class QtyOptNameValueLine : BaseObject
    {
        /// <summary>
        /// Value is not set here and keeps its decimal default of zero, so a new line has an empty,
        /// non-null name and every number at zero.
        /// </summary>
        public QtyOptNameValueLine()
        {
            this.Name = string.Empty;
            this.Qty = 0;
            this.Count = 0;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public int Qty { get; set; }

        [DataMember]
        public int Count { get; set; }
    }
}
