/*
 * Holds client/server options as a data contract that round-trips through Json.NET; ToString
 * returns the serialized JSON, which the owning manager stores in OpeConfig.
 */
using System;
using Brimera.Objects;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Newtonsoft.Json.Bson;


namespace Brimera.Objects
{
    [DataContract]
    public class ClientServerOptions : BaseObject
    {
        #region Methods

        /// <summary>
        /// Null or empty input yields a new instance, but the JSON text null deserializes to null,
        /// which callers must handle.
        /// </summary>
        public static ClientServerOptions Deserialize(String periphericInJson)
        {
            if (!String.IsNullOrEmpty(periphericInJson))
            {
                return JsonConvert.DeserializeObject<ClientServerOptions>(periphericInJson);
            }
            else
                return new ClientServerOptions();
        }

        public static String Serialize(ClientServerOptions peripheric)
        {
            return JsonConvert.SerializeObject(peripheric);
        }

        #endregion

        #region Methods

        public override String ToString()
        {
            return Serialize(this);
        }

        #endregion

    }
}
