using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// A table of the room map as picked on the map: its sales location item id, its name and the
    /// name of its sales type.
    /// </summary>
    [DataContract]
    public class SalesLocationItemResult : BaseObject
    {
        [DataMember]
        public Guid SalesLocationObjectId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SalesTypeName { get; set; }
    }
}
