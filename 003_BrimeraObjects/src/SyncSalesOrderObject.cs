/*
 * Bundles one sales order with its details, payments, proofs, vouchers, total items and event
 * logs, plus three processing flags. It converts the bundle to and from JSON with Json.NET.
 */
using System;
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class SyncSalesOrderObject : BaseObject
    {
        public static SyncSalesOrderObject Deserialize(System.String dataInJson)
        {
            // Null or empty input gives a new object with null arrays and false flags instead of
            // failing. Malformed JSON makes Json.NET throw.
            if (!String.IsNullOrEmpty(dataInJson))
                return JsonConvert.DeserializeObject<SyncSalesOrderObject>(dataInJson);
            else
                return new SyncSalesOrderObject();
        }

        public static System.String Serialize(SyncSalesOrderObject data)
        {
            // Json.NET honours the DataContract attribute, so members of this class are written
            // only if they are marked DataMember. A null argument produces the text null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(data);
        }

        [DataMember]
        public SalesOrder SalesOrder { get; set; }

        [DataMember]
        public SalesOrderDetail[] SalesOrderDetails { get; set; }

        [DataMember]
        public SalesOrderPayment[] SalesOrderPayments { get; set; }

        [DataMember]
        public SalesOrderProof[] SalesOrderProofs { get; set; }

        [DataMember]
        public SalesOrderVoucher[] SalesOrderVouchers { get; set; }

        [DataMember]
        public SalesOrderTotalItem[] SalesOrderTotalItems { get; set; }

        [DataMember]
        public Boolean CheckProcessFid { get; set; }

        [DataMember]
        public Boolean CheckProcessStock { get; set; }

        [DataMember]
        public Boolean CheckProcessCustomerAccount { get; set; }

        [DataMember]
        public EventLog[] EventLogs { get; set; } 
    }
}
