using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Établissement. BrimeraCode est le code d'identification de l'établissement.
    /// </summary>
    [DataContract]
    public class BusinessEntity : BaseObject
    {
        [DataMember]
        public Guid BusinessEntityId { get; set; }
        [DataMember]
        public string BrimeraCode { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string NameAlias1 { get; set; }

        /// <summary>
        /// Nom d'usage (NameAlias1) s'il est renseigné, sinon le nom.
        /// </summary>
        public string DisplayName
        {
            get { return !string.IsNullOrEmpty(NameAlias1) ? NameAlias1 : Name; }
        }
    }
}
