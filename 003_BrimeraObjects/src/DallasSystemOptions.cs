/*
 * Holds device options that are persisted as a JSON string through Json.NET. Deserialize turns
 * stored text into an instance, Serialize and ToString turn an instance back into text, and the
 * constructor supplies the defaults used when nothing is stored. Because the class is marked
 * DataContract, Json.NET writes only members tagged DataMember. Each setter compares with the
 * current value and calls the inherited NotifyPropertyChanged only on a real change.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class DallasSystemOptions : BaseObject
    {
        private bool _IsKeyboardMode;
        [DataMember]
        public bool IsKeyboardMode
        {
            get
            {
                return _IsKeyboardMode;
            }
            set
            {
                // Equals on the bool compares values, so setting the same flag again raises no
                // notification; the int setters below follow the same rule.
                if (!_IsKeyboardMode.Equals(value))
                {
                    _IsKeyboardMode = value;
                    this.NotifyPropertyChanged("IsKeyboardMode");
                }
            }
        }

        private string _PreAmble;
        [DataMember]
        public string PreAmble
        {
            get
            {
                return _PreAmble;
            }
            set
            {
                if (_PreAmble != value)
                {
                    _PreAmble = value;
                    this.NotifyPropertyChanged("PreAmble");
                }
            }
        }

        private string _PostAmble;
        [DataMember]
        public string PostAmble
        {
            get
            {
                return _PostAmble;
            }
            set
            {
                if (_PostAmble != value)
                {
                    _PostAmble = value;
                    this.NotifyPropertyChanged("PostAmble");
                }
            }
        }

        private string _DataOnRemove;
        [DataMember]
        public string DataOnRemove
        {
            get
            {
                return _DataOnRemove;
            }
            set
            {
                if (_DataOnRemove != value)
                {
                    _DataOnRemove = value;
                    this.NotifyPropertyChanged("DataOnRemove");
                }
            }
        }

        private int _ActionsOnRemoving;
        [DataMember]
        public int ActionsOnRemoving
        {
            get
            {
                return _ActionsOnRemoving;
            }
            set
            {
                if (!_ActionsOnRemoving.Equals(value))
                {
                    _ActionsOnRemoving = value;
                    this.NotifyPropertyChanged("ActionsOnRemoving");
                }
            }
        }

        private int _ActionsOnRemoved;
        [DataMember]
        public int ActionsOnRemoved
        {
            get
            {
                return _ActionsOnRemoved;
            }
            set
            {
                if (!_ActionsOnRemoved.Equals(value))
                {
                    _ActionsOnRemoved = value;
                    this.NotifyPropertyChanged("ActionsOnRemoved");
                }
            }
        }
        /// <summary>
        /// Null or empty input returns a new instance with the constructor defaults. Otherwise
        /// Json.NET builds the object through the parameterless constructor and sets only the
        /// properties found in the JSON, so any missing property keeps its default.
        /// </summary>
        public static DallasSystemOptions Deserialize(string optionsInJson)
        {
            if (!string.IsNullOrEmpty(optionsInJson))
            {
                return JsonConvert.DeserializeObject<DallasSystemOptions>(optionsInJson);
            }
            return new DallasSystemOptions();
        }
        /// <summary>
        /// Passing null produces the JSON literal null rather than an empty string.
        /// </summary>
        public static string Serialize(DallasSystemOptions options)
        {

            return JsonConvert.SerializeObject(options);
        }
        /// <summary>
        /// Defaults are written directly to the fields, so no change notifications fire during
        /// construction. PreAmble and PostAmble are left null.
        /// </summary>
        public DallasSystemOptions() : base()
        {
            _IsKeyboardMode = false;
            _ActionsOnRemoved = 2;
            _ActionsOnRemoving = 8;
            _DataOnRemove = "REMDAL";
        }
        /// <summary>
        /// Returns the same JSON text Serialize produces, so a logged value can be passed straight
        /// to Deserialize.
        /// </summary>
        public override string ToString()
        {
            return DallasSystemOptions.Serialize(this);
        }
    }
}
