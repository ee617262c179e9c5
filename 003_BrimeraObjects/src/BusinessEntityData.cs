using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Business data of an establishment, stored as JSON in the state's configuration.
    /// </summary>
    [DataContract]
    public class BusinessEntityData : BaseObject
    {
        /// <summary>
        /// Empty input gives empty data rather than null.
        /// </summary>
        public static BusinessEntityData Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<BusinessEntityData>(dataInJson);
            return new BusinessEntityData();
        }

        public static string Serialize(BusinessEntityData data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// ToString is the serialized JSON, which the state manager stores.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
