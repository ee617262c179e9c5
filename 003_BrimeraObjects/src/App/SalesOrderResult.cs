using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// An order as picked on the room map.
    /// </summary>
    [DataContract]
    public class SalesOrderResult : BaseObject
    {
        [DataMember]
        public SalesOrder SalesOrder { get; set; }
    }
}
