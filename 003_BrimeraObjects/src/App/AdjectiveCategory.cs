using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// One category of adjectives with its adjectives, in the order they are shown.
    /// </summary>
    [DataContract]
    public class AdjectiveCategory : BaseObject
    {
        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public List<Adjective> Adjectives { get; set; }
    }
}
