/*
 * Reply holding a numeric code and an array of alerts, read from JSON with Json.NET. Deserialize
 * returns a new instance, with code 0 and data null, when the text is null or empty, instead of
 * parsing it.
 */
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class CashDroAlertsResponse : BaseObject
    {
        //-------------------------------------------
        public static CashDroAlertsResponse Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
            {
                var result = JsonConvert.DeserializeObject<CashDroAlertsResponse>(dataInJson);

                return result;
            }
            else return new CashDroAlertsResponse();
        }

        //-------------------------------------------
        [System.Runtime.Serialization.DataMember]
        public int code { get; set; }
        [System.Runtime.Serialization.DataMember]
        public CashDroAlert[] data { get; set; }
    }
}
