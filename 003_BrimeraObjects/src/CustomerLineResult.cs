using System.Runtime.Serialization;

namespace Brimera.Objects {
    [DataContract]
    public class CustomerLineResult {

        /// <summary>
        /// When paging is used this holds only the current page, while TotalCount holds the full
        /// total.
        /// </summary>
        [DataMember]
        public CustomerLine[] CustomerLines { get; set; }

        /// <summary>
        /// Si paging est utilisé, il s'agit du total de clients selon les filtres sélectionnés
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
    }
}
