/*
 * Describes the client/server connection as a data contract serialized with Json.NET; unlike the
 * options class it does not derive from BaseObject, so it declares no change notification.
 */
using System;
using Brimera.Objects;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Net.NetworkInformation;


namespace Brimera.Objects
{
    [DataContract]
    public class ClientServerPeripheric
    {
        #region Methods

        public static ClientServerPeripheric Deserialize(String periphericInJson)
        {
            if (!String.IsNullOrEmpty(periphericInJson))
            {
                return JsonConvert.DeserializeObject<ClientServerPeripheric>(periphericInJson);
            }
            else
                return new ClientServerPeripheric();
        }

        /// <summary>
        /// ToString returns this same text, so the manager's Synchronize stores exactly this in
        /// TechConfig.
        /// </summary>
        public static String Serialize(ClientServerPeripheric peripheric)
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
