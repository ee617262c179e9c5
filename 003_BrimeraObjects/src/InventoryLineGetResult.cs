/*
 * A data-contract reply that carries an InventoryLine array together with an integer ResultCode
 * and a ResultMessage text.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class InventoryLineGetResult : BaseObject
    {
        [DataMember]
        public InventoryLine[] InventoryLines { get; set; }

        [DataMember]
        public int ResultCode { get; set; }

        [DataMember]
        public string ResultMessage { get; set; }
        
        

    }
}
