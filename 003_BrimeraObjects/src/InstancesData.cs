/*
 * Holds a list of BrimeraInstance objects as a data contract and converts it to and from JSON with
 * Json.NET. ToString returns the same JSON as Serialize. The constructor starts the list empty, so
 * a fresh object never has a null list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public sealed class InstancesData : BaseObject
    {
        #region Static methods

        /// <summary>
        /// A null or empty string yields a new object with an empty list, and no parse call is
        /// made.
        /// </summary>
        public static InstancesData Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson)) return JsonConvert.DeserializeObject<InstancesData>(dataInJson);
            else return new InstancesData();
        }

        public static string Serialize(InstancesData data)
        {
            return JsonConvert.SerializeObject(data);
        }

        #endregion

        #region Propriétés

        private List<BrimeraInstance> _Instances;
        [DataMember]
        public List<BrimeraInstance> Instances
        {
            get { return _Instances; }
            set
            {
                if (_Instances != value) { _Instances = value; NotifyPropertyChanged("Instances"); }
            }
        }

        #endregion

        #region Constructeurs

        public InstancesData()
        {
            Instances = new List<BrimeraInstance>();
        }

        #endregion

        #region Conversions

        public override string ToString()
        {
            return Serialize(this);
        }

        #endregion
    }
}
