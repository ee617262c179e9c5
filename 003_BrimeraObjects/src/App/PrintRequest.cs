using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Raw printer commands the server prints on a location of the preparation profile, or on a
    /// shared printer when SharedPrinterId is set.
    /// </summary>
    [DataContract]
    public class PrintRequest : BaseObject
    {
        [DataMember]
        public string Commands { get; set; }

        [DataMember]
        public EPrintLocation PrinterLocation { get; set; }

        [DataMember]
        public string ProfilId { get; set; }

        [DataMember]
        public string SharedPrinterId { get; set; }
    }
}
