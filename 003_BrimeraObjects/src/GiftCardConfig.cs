/*
 * Keeps a single text condition for gift cards as a bindable object stored as JSON. Deserialize
 * falls back to a default instance on null or empty input, and ToString returns the JSON that the
 * gift card state manager writes back into OpeConfig.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class GiftCardConfig : BaseObject
    {
        private string _Condition;
        public static GiftCardConfig Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<GiftCardConfig>(dataInJson);
            else
                return new GiftCardConfig();
        }

        public static string Serialize(GiftCardConfig data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public GiftCardConfig()
        {
            // Set on the backing field directly, so construction makes no NotifyPropertyChanged
            // call. JSON that lacks Condition keeps this default text.
            _Condition = "Tous rayons autorisés";
        }

        [DataMember]
        public string Condition
        {
            get { return _Condition; }
            set
            {
                if (_Condition != value)
                {
                    _Condition = value;
                    NotifyPropertyChanged("Condition");
                }
            }
        }

        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
