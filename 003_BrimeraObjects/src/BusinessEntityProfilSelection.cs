/*
 * Pairs a code and name with a profile string and converts the object to and from JSON with
 * Newtonsoft.Json. Deserialize returns null for a null or empty string, and Serialize passes its
 * argument straight to JsonConvert. The three properties notify through the base class only when
 * the assigned value actually changes.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class BusinessEntityProfilSelection : BaseObject
    {
        /// <summary>
        /// Candidate values for Profil; the setter does not check values against them, so it
        /// accepts any string.
        /// </summary>
        public const string Default = "Default";
        public const string Restaurant = "Restaurant";
        public const string Bar = "Bar";
         

        private string _Code;
        private string _Name;
        private string _Profil;

        /// <summary>
        /// Json.NET honours the DataContract attribute, so only the three DataMember properties are
        /// read from or written to the JSON.
        /// </summary>
        public static BusinessEntityProfilSelection Deserialize(string parameterInJson)
        {
            if (!String.IsNullOrEmpty(parameterInJson))
                return JsonConvert.DeserializeObject<BusinessEntityProfilSelection>(parameterInJson);
            else
                return null;
        }

        public static string Serialize(BusinessEntityProfilSelection parameter)
        {
            return JsonConvert.SerializeObject(parameter);
        }

        [DataMember]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                if (this._Code != value)
                {
                    this._Code = value;
                    this.NotifyPropertyChanged("Code");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if (this._Name != value)
                {
                    this._Name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string Profil
        {
            get
            {
                return this._Profil;
            }
            set
            {
                if (this._Profil != value)
                {
                    this._Profil = value;
                    this.NotifyPropertyChanged("Profil");
                }
            }
        }
    }
}
