using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    /// <summary>
    /// Étape d'un menu : la page de produits proposée, son rang (Index) et le nombre de choix
    /// attendus (MaxSelectionCount, 0 ou moins : pas de limite).
    /// </summary>
    [DataContract]
    public class ProductSetPage : BaseObject
    {
        [DataMember]
        public Guid ProductSetPageId { get; set; }
        [DataMember]
        public Guid ProductSetId { get; set; }
        [DataMember]
        public Guid ProductPageId { get; set; }
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public int MaxSelectionCount { get; set; }
    }
}
