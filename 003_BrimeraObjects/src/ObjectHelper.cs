using System.Globalization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    /// <summary>
    /// JSON (de)serialization of the settings and documents, and the French culture used to
    /// format amounts and dates in exports.
    /// </summary>
    public static class ObjectHelper
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static CultureInfo GetFrCultureInfo()
        {
            return CultureInfo.GetCultureInfo("fr-FR");
        }
    }
}
