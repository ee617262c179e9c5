/*
 * Carries one request about a sales order and a chosen set of its detail lines as a message that
 * travels as JSON. Callers build or read it as text through the static Serialize and Deserialize
 * pair. ToString yields the same JSON, so a logged instance can be fed back into Deserialize.
 * Besides the identifiers, it holds print results and retry and error counters that travel with
 * the message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class RequestSalesOrderDetailsToPreparationContent : BaseObject
    {
        // Methods
        public static RequestSalesOrderDetailsToPreparationContent Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<RequestSalesOrderDetailsToPreparationContent>(dataInJson);
            return new RequestSalesOrderDetailsToPreparationContent();
        }

        public static string Serialize(RequestSalesOrderDetailsToPreparationContent data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public RequestSalesOrderDetailsToPreparationContent() { }

        /// <summary>
        /// Returns the JSON that Serialize produces, so debugging output matches the wire format.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }


        [DataMember]
        public Guid SalesOrderId { get; set; }

        [DataMember]
        public Guid[] SalesOrderDetailIds { get; set; }

        [DataMember]
        public EPrintLocation PrintLocations { get; set; }

        [DataMember]
        public string UserLogin { get; set; }

        [DataMember]
        public string PosMachineName { get; set; }


        [DataMember]
        public SalesOrderPrintResults RequestPrintResults { get; set; }

        [DataMember]
        public List<Guid> SetSendStatusSalesOrderDetailIds { get; set; }

        [DataMember]
        public int BarDistributionRetryCount { get; set; }

        [DataMember]
        public int RequestRetryCount { get; set; }

        [DataMember]
        public int ErrorCount { get; set; }


        [DataMember]
        public string ProfilId { get; set; }

        [DataMember]
        public string SharedPrinterId { get; set; }
    }
}
