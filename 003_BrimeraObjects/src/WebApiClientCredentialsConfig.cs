using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Credentials the terminal uses for the web API (user, password and server index), stored as JSON in OpeConfig.
    /// </summary>
    [DataContract]
    public class WebApiClientCredentialsConfig : BaseObject
    {
        /// <summary>
        /// Empty input gives default settings rather than null.
        /// </summary>
        public static WebApiClientCredentialsConfig Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<WebApiClientCredentialsConfig>(dataInJson);
            return new WebApiClientCredentialsConfig();
        }

        public static string Serialize(WebApiClientCredentialsConfig data)
        {
            return JsonConvert.SerializeObject(data);
        }

        [DataMember]
        public string User { get; set; }

        /// <summary>
        /// Stored in the JSON as given, with no transformation here.
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Index of the API server to use.
        /// </summary>
        [DataMember]
        public int SvrIndex { get; set; }

        /// <summary>
        /// ToString is the serialized JSON, which the state manager stores.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
