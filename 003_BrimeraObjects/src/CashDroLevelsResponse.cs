using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Reply holding a numeric code and an array of level entries, read from JSON with Json.NET.
    /// Null or empty text yields a new instance with code 0 and data null.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class CashDroLevelsResponse : BaseObject
    {
        //-------------------------------------------
        public static CashDroLevelsResponse Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
            {
                var result = JsonConvert.DeserializeObject<CashDroLevelsResponse>(dataInJson);

                return result;
            }
            else return new CashDroLevelsResponse();
        }

        //-------------------------------------------
        [System.Runtime.Serialization.DataMember]
        public int code { get; set; }
        [System.Runtime.Serialization.DataMember]
        public CashDroLevel[] data { get; set; }
    }
}
