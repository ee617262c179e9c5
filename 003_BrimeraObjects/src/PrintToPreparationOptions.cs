using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// Preparation printing settings of one printer, stored as JSON in OpeConfig. No setting is read by the code here yet.
    /// </summary>
    [DataContract]
    public class PrintToPreparationOptions : BaseObject
    {
        /// <summary>
        /// Empty input gives default settings rather than null.
        /// </summary>
        public static PrintToPreparationOptions Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<PrintToPreparationOptions>(dataInJson);
            return new PrintToPreparationOptions();
        }

        public static string Serialize(PrintToPreparationOptions data)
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
