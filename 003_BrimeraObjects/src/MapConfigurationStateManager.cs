/*
 * Keeps a map-settings object as JSON in the OpeConfig text of a shared configuration state
 * record. The manager builds a MapOptions object on first access, either from that JSON or from
 * defaults. Synchronize writes the cached object back as JSON, so callers change the object and
 * then call Synchronize to persist it.
 */
using Brimera.ApplicationObjects;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    public class MapConfigurationStateManager : SystemConfigurationStateManager
    {
        MapOptions _MapOptions;

        public MapConfigurationStateManager(SystemConfigurationState systemConfigurationState) : base(systemConfigurationState)
        {
        }

        public override void Synchronize()
        {
            SystemConfigurationState.TechConfig = null;
            SystemConfigurationState.OpeConfig = MapOptions.ToString();
        }

        public MapOptions MapOptions
        {
            get
            {
                // The object is loaded once. Later edits to OpeConfig are not re-read while the
                // cache is set.
                if (_MapOptions == null) _MapOptions = !string.IsNullOrEmpty(SystemConfigurationState.OpeConfig) ? MapOptions.Deserialize(SystemConfigurationState.OpeConfig) : null;
                // Covers an empty OpeConfig and the JSON text "null", for which Json.NET returns
                // null.
                if (_MapOptions == null) _MapOptions = new MapOptions();
                return _MapOptions;
            }
        }

        public override string Info
        {
            get
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Json.NET honours DataContract, so only [DataMember] properties go into the JSON.
    /// </summary>
    [DataContract]
    public class MapOptions : BaseObject
    {
        int _DefaultLocationIndex;

        public static MapOptions Deserialize(string dataInJson)
        {
            if (!string.IsNullOrEmpty(dataInJson)) return JsonConvert.DeserializeObject<MapOptions>(dataInJson); else return new MapOptions();
        }

        public static string Serialize(MapOptions data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public MapOptions()
        {
        }

        [DataMember]
        public int DefaultLocationIndex
        {
            get
            {
                return _DefaultLocationIndex;
            }
            set
            {
                if (_DefaultLocationIndex != value)
                {
                    _DefaultLocationIndex = value;
                    NotifyPropertyChanged("DefaultLocationIndex");
                }
            }
        }

        public override string ToString()
        {
            // Synchronize stores this text in OpeConfig.
            return Serialize(this);
        }
    }
}
