/*
 * A data-contract reply holding an InventoryForm array alongside an integer ResultCode and a text
 * ResultMessage.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class InventoryFormGetResult: BaseObject
    {
        [DataMember]
        public InventoryForm[] InventoryForms { get; set; }

        [DataMember]
        public int ResultCode { get; set; }

        [DataMember]
        public string ResultMessage { get; set; }


    }
}
