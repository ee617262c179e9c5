/*
 * A data-contract reply with four array members: reference strings, inventory forms, inventory
 * lines and export lines. Each array stays null unless assigned.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class InventoryDataResult : BaseObject
    {
        [DataMember]
        public string[] RefDataList { get; set; }
        
        [DataMember]
        public InventoryForm[] InventoryForms { get; set; }
        
        [DataMember]
        public InventoryLine[] InventoryLines { get; set; }

        [DataMember]
        public InventoryExportLine[] InventoryExportLines { get; set; }

    }
}
