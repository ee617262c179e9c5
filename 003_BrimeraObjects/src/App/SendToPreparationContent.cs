using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Content of a "SendToPreparation" message: send (or request) a level of an order to the
    /// preparation printers. Moved around as JSON, like RequestSalesOrderDetailsToPreparationContent.
    /// </summary>
    [DataContract]
    public class SendToPreparationContent : BaseObject
    {
        public static SendToPreparationContent Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<SendToPreparationContent>(dataInJson);
            return new SendToPreparationContent();
        }

        public static string Serialize(SendToPreparationContent data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// The message content is this JSON text.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }

        [DataMember]
        public Guid SalesOrderId { get; set; }

        [DataMember]
        public int? LevelToSend { get; set; }

        [DataMember]
        public EPrintLocation PrintLocations { get; set; }

        [DataMember]
        public ESendStatus TargetSendStatus { get; set; }

        [DataMember]
        public string UserLogin { get; set; }

        [DataMember]
        public string PosMachineName { get; set; }

        [DataMember]
        public string ProfilId { get; set; }
    }
}
