/*
 * A report line pairing a label with a decimal amount; its text form is the label alone.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class NameValueLine : BaseObject
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
