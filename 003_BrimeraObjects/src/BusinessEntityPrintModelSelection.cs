/*
 * Holds a code and name with three print model choices, Bill, Receipt and Proof, all as strings,
 * and converts the object to and from JSON with Newtonsoft.Json. Each property raises a change
 * notification through the base class only when the assigned value differs. Because the class is
 * marked DataContract, Json.NET reads and writes only the members carrying DataMember, which here
 * are the five public properties.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class BusinessEntityPrintModelSelection : BaseObject
    {
        /// <summary>
        /// Backing fields for the notifying properties; the properties carry the serialization
        /// attributes, not these fields.
        /// </summary>
        private string _Code;
        private string _Name;
        private string _Bill;
        private string _Receipt;
        private string _Proof;

        /// <summary>
        /// Returns null, not an empty instance, for a null or empty string, so callers must check
        /// the result before use. Any other text goes straight to JsonConvert, which throws on
        /// malformed JSON.
        /// </summary>
        public static BusinessEntityPrintModelSelection Deserialize(string parameterInJson)
        {
            if (!String.IsNullOrEmpty(parameterInJson))
                return JsonConvert.DeserializeObject<BusinessEntityPrintModelSelection>(parameterInJson);
            else
                return null;
        }

        /// <summary>
        /// A null argument produces the JSON text null, which Deserialize turns back into null.
        /// </summary>
        public static string Serialize(BusinessEntityPrintModelSelection parameter)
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
        public string Bill
        {
            get
            {
                return this._Bill;
            }
            set
            {
                if (this._Bill != value)
                {
                    this._Bill = value;
                    this.NotifyPropertyChanged("Bill");
                }
            }
        }

        [DataMember]
        public string Receipt
        {
            get
            {
                return this._Receipt;
            }
            set
            {
                if (this._Receipt != value)
                {
                    this._Receipt = value;
                    this.NotifyPropertyChanged("Receipt");
                }
            }
        }

        [DataMember]
        public string Proof
        {
            get
            {
                return this._Proof;
            }
            set
            {
                if (this._Proof != value)
                {
                    this._Proof = value;
                    this.NotifyPropertyChanged("Proof");
                }
            }
        }
    }
}
