using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Price planning settings, stored as JSON in OpeConfig and shown as such (Info). No setting is read by the code here yet.
    /// </summary>
    [DataContract]
    public class PricingPlanningConfig : BaseObject
    {
        /// <summary>
        /// Empty input gives default settings rather than null.
        /// </summary>
        public static PricingPlanningConfig Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PricingPlanningConfig>(dataInJson);
            return new PricingPlanningConfig();
        }

        public static string Serialize(PricingPlanningConfig data)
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
