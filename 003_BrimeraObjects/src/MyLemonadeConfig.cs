/*
 * Holds a single ApiKey setting as a bindable object stored as JSON. Deserialize falls back to an
 * empty instance on null or empty input, and ToString returns the JSON that
 * MyLemonadeConfigurationStateManager writes to OpeConfig.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class MyLemonadeConfig : BaseObject
    {
        public const string TokenName = "MyLemonade";

        public static MyLemonadeConfig Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<MyLemonadeConfig>(dataInJson);
            else
                return new MyLemonadeConfig();
        }

        public static string Serialize(MyLemonadeConfig data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public override string ToString()
        {
            return Serialize(this);
        }

        #region Properties

        public MyLemonadeConfig()
        {
        }

        /// <summary>
        /// Starts null because the constructor sets nothing. As a [DataMember], the key text is
        /// written into the serialized JSON along with the rest.
        /// </summary>
        private string _ApiKey;

        [DataMember]
        public string ApiKey
        {
            get { return _ApiKey; }
            set
            {
                if (_ApiKey != value)
                {
                    _ApiKey = value;
                    NotifyPropertyChanged("ApiKey");
                }
            }
        }

        #endregion

    }
}
