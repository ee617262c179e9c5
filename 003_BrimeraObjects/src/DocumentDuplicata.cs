/*
 * Carries a flat set of serialized data-contract fields with no behavior. All fields are strings
 * except two integer counters, which default to 0.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// DataContract class pour caisse lourde et légère
    /// </summary>
    [DataContract]
    public class DocumentDuplicata
    {
        [DataMember]
        public string Identifiant { get; set; }
        [DataMember]
        public string Numero_document { get; set; }
        [DataMember]
        public int Numero_reimpression { get; set; }
        [DataMember]
        public int Numero_ligne { get; set; }
        [DataMember]
        public string Numero_ticket { get; set; }
        [DataMember]
        public string Type_document { get; set; }
        [DataMember]
        public string Code_operateur { get; set; }
        /// <summary>
        /// GDH is held as a plain string, so no parsing or validation of its contents happens here.
        /// </summary>
        [DataMember]
        public string GDH { get; set; }
        [DataMember]
        public string Report_signature { get; set; }
        [DataMember]
        public string Signature { get; set; }
        [DataMember]
        public string Version_logiciel { get; set; }
    }
}
