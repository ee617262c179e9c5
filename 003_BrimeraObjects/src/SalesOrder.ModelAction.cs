/*
 * Describes an action to apply to a sales order model, sent with a machine name, a user login and
 * an optional line-mode flag.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderModelAction : BaseObject
    {
        [DataMember]
        public int ActionValue { get; set; }
        /// <summary>
        /// Action wraps ActionValue as the enum. Only the integer is a DataMember, so it alone is
        /// serialized. The cast accepts any integer, even one with no named enum value.
        /// </summary>
        public ESalesOrderModelAction Action
        {
            get { return (ESalesOrderModelAction)ActionValue; }
            set { ActionValue = (int)value; }
        }

        [DataMember]
        public string PosMachineName { get; set; }

        [DataMember]
        public string UserLogin { get; set; }

        [DataMember]
        public bool? IsLineMode { get; set; }
    }
}
