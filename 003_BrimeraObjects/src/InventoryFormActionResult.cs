/*
 * A data-contract reply that pairs one InventoryForm with an InventoryLine array and adds an
 * integer ResultCode and a text ResultMessage.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class InventoryFormActionResult : BaseObject
    {
        [DataMember]
        public InventoryForm InventoryForm { get; set; }

        [DataMember]
        public InventoryLine[] InventoryLines { get; set; }

        [DataMember]
        public int ResultCode { get; set; }

        [DataMember]
        public string ResultMessage { get; set; }


    }
}
