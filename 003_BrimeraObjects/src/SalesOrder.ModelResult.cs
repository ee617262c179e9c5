/*
 * Wraps a single SalesOrderModel in a serializable result object.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderModelResult : BaseObject
    {
        [DataMember]
        public SalesOrderModel SalesOrderModel { get; set; }

    }
}
