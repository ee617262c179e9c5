/*
 * Reply holding a numeric code and a string payload, converted to and from JSON with Json.NET.
 * Null or empty text deserializes to a new instance with code 0 and data null.
 */
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [System.Runtime.Serialization.DataContract]
    public class CashDroResponse : BaseObject
    {
        //-------------------------------------------
        public static CashDroResponse Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
            {
                var result = JsonConvert.DeserializeObject<CashDroResponse>(dataInJson);

                return result;
            }
            else return new CashDroResponse();
        }

        //-------------------------------------------
        public static string Serialize(CashDroResponse result)
        {
            string json = JsonConvert.SerializeObject(result);
            return json;
        }
        public override string ToString()
        {
            // Returns the JSON form, so logging the object or putting it into a string shows its
            // code and data.
            return Serialize(this);
        }

        //-------------------------------------------
        [System.Runtime.Serialization.DataMember]
        public int code { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string data { get; set; }
    }
}
