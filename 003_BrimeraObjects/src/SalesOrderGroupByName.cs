/*
 * A named group of sales orders. The constructor starts it with an empty list, and ToString
 * returns Name, which is null until it is assigned.
 */
using Brimera.ApplicationObjects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderGroupByName : BaseObject
    {
        public SalesOrderGroupByName()
            : base()
        {
            SalesOrders = new List<SalesOrder>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<SalesOrder> SalesOrders { get; set; }

        public override string ToString()
        {
            return Name;
        }

    }
}
