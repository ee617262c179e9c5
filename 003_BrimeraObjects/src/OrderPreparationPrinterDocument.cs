/*
 * Describes one order preparation print document, a snapshot of a sales order and its detail
 * lines. It is turned to and from a string and stored under a file name built from its print
 * location and id. Members marked DataMember make up the serialized shape, while DisplayOrderDate
 * and PrintLocation are derived from stored members. The three date members default to the local
 * time at construction.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class OrderPreparationPrinterDocument
    {
        public static OrderPreparationPrinterDocument Deserialize(string item)
        {
            // Null or empty input gives null instead of being passed to the deserializer.
            if (!string.IsNullOrEmpty(item)) return ObjectHelper.DeserializeObject<OrderPreparationPrinterDocument>(item);
            return null;
        }

        public static string Serialize(OrderPreparationPrinterDocument item)
        {
            return ObjectHelper.SerializeObject(item);
        }

        [DataMember]
        public DateTime xModifiedDate { get; set; } = DateTime.Now;

        [DataMember]
        public DateTime CreateDate { get; set; } = DateTime.Now;

        [DataMember]
        public DateTime OrderDate { get; set; } = DateTime.Now;

        [DataMember]
        public List<SalesOrderDetail> SalesOrderDetails { get; set; } = new List<SalesOrderDetail>();

        [DataMember]
        public List<SalesOrderDetail> ParentSalesOrderDetails { get; set; } = new List<SalesOrderDetail>();

        public override string ToString()
        {
            return OrderPreparationPrinterDocument.Serialize(this);
        }
        /// <summary>
        /// Return the filename using the PrintLocation and the documentId
        /// </summary>
        /// <returns>return the JSON filename</returns>
        public string GetFileName()
        {
            // A null document id formats as empty text, leaving only the location, an underscore
            // and .json.
            return OrderPreparationPrinterDocument.GetDocumentFileName(this.PrintLocation, this.OrderPreparationPrinterDocumentId);
        }

        public static string GetDocumentFileName(EPrintLocation printLocation, string documentId)
        {
            // The enum is formatted in its string form, so id abc gives the location's name, an
            // underscore, abc and the .json extension.
            return string.Format("{0}_{1}.json", printLocation, documentId);
        }

        [DataMember]
        public string OrderPreparationPrinterDocumentId { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public DateTime PositionDate { get; set; }

        public DateTime? DisplayOrderDate
        {
            get
            {
                // Precedence is the sales order's planification date, then its send-to-preparation
                // date, then the document's own OrderDate, which also covers a missing SalesOrder.
                if (this.SalesOrder != null && this.SalesOrder.PlanificationDate.HasValue)
                {
                    return this.SalesOrder.PlanificationDate.Value;
                }
                else if (this.SalesOrder != null && this.SalesOrder.SendToPreparationDate.HasValue)
                {
                    return this.SalesOrder.SendToPreparationDate.Value;
                }
                else
                {
                    return this.OrderDate;
                }
            }
        }

        [DataMember]
        public int PrintLocationValue { get; set; }

        public EPrintLocation PrintLocation
        {
            get
            {
                // Any stored int is cast without a range check, so an unknown value becomes an
                // undefined EPrintLocation rather than an error.
                return (EPrintLocation)PrintLocationValue;
            }
            set
            {
                PrintLocationValue = (int)value;
            }
        }

        [DataMember]
        public SalesOrder SalesOrder { get; set; }
    }
}
