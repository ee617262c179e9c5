/*
 * Holds the web API settings persisted as JSON through Json.NET and the [DataContract] attributes:
 * activation and initialization flags plus a server index. Every setter ignores equal values and
 * otherwise raises a change notification named after the property.
 */
using System;
using Brimera.Objects;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Newtonsoft.Json.Bson;


namespace Brimera.Objects
{
    [DataContract]
    public class WebApiManagerConfig : BaseObject
    {
        #region Life

        public WebApiManagerConfig()
        {
        }

        #endregion

        #region Methods

        public static String Serialize(WebApiManagerConfig options)
        {
            return JsonConvert.SerializeObject(options);
        }

        public override String ToString()
        {
            return Serialize(this);
        }

        public static WebApiManagerConfig Deserialize(String dataInJson)
        {
            // Null or empty input gives a fresh instance with the defaults; the JSON text null
            // returns null, which the manager replaces with a new instance.
            if (!String.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<WebApiManagerConfig>(dataInJson);
            else
                return new WebApiManagerConfig();
        }

        #endregion

        #region Objects

        bool _IsActive;
        [DataMember]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                if (_IsActive == value)
                    return;

                _IsActive = value;
                NotifyPropertyChanged("IsActive");
            }
        }

        bool _IsInitialized;
        [DataMember]
        public bool IsInitialized
        {
            get
            {
                return _IsInitialized;
            }
            set
            {
                if (_IsInitialized == value)
                    return;

                _IsInitialized = value;
                NotifyPropertyChanged("IsInitialized");
            }
        }

        /// <summary>
        /// The initializer runs before any constructor body and before Json.NET fills members. A
        /// new config, or one from JSON without ServerIndex, therefore has ServerIndex 1, while
        /// both flags start false.
        /// </summary>
        private int _ServerIndex = 1;

        [DataMember]
        public int ServerIndex
        {
            get => _ServerIndex;
            set 
            { 
                if(_ServerIndex == value)                
                    return;

                _ServerIndex = value;
                NotifyPropertyChanged("ServerIndex");
            }
        }


        #endregion
    }
}
