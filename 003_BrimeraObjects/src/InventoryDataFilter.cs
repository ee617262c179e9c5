/*
 * A data-contract filter for inventory data. The nullable BeginDate, EndDate and IsArchiveData let
 * a caller leave a criterion unset. The plain bool With* flags cannot be unset: each one always
 * serializes as true or false.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class InventoryDataFilter : BaseObject
    {
        [DataMember]
        public DateTime? BeginDate { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public bool? IsArchiveData { get; set; }

        [DataMember]
        public string RefData { get; set; }

        [DataMember]
        public bool WithRefData { get; set; }

        [DataMember]
        public bool WithInventoryForms { get; set; }

        [DataMember]
        public bool WithInventoryLines { get; set; }


        [DataMember]
        public bool WithInventoryExportLines { get; set; }


    }
}
