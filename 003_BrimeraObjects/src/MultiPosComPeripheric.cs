using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Several peripherals of one configuration item (e.g. bar distribution), stored as JSON in TechConfig.
    /// </summary>
    [DataContract]
    public class MultiPosComPeripheric : BaseObject
    {
        /// <summary>
        /// Empty input gives default settings rather than null.
        /// </summary>
        public static MultiPosComPeripheric Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<MultiPosComPeripheric>(dataInJson);
            return new MultiPosComPeripheric();
        }

        public static string Serialize(MultiPosComPeripheric data)
        {
            return JsonConvert.SerializeObject(data);
        }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// ToString is the serialized JSON, which the state manager stores.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
