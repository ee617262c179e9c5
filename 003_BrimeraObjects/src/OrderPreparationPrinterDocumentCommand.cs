/*
 * Defines the data contracts for order preparation print document requests. An archive transaction
 * names document ids and print locations, a command bundles optional transaction payloads with a
 * sales order, and a filter describes which documents to select. Print locations are stored as an
 * int marked DataMember and read back through a cast to EPrintLocation, so the int is the
 * serialized form.
 */
using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class OrderPreparationPrinterDocumentArchiveTransaction
    {
        #region Document Id
        [DataMember]
        public string[] DocumentIds { get; set; }
        #endregion

        #region PrintLocationValues
        [DataMember]
        public int PrintLocationValues { get; set; }
        public EPrintLocation PrintLocations
        {
            get
            {
                // The cast accepts any stored int without validation; the getter and setter only
                // convert between the int and the enum.
                return (EPrintLocation)PrintLocationValues;
            }
            set
            {
                PrintLocationValues = (int)value;
            }
        }
        #endregion      
    }

    [DataContract]
    public class OrderPreparationPrinterDocumentCommand
    {
        /// <summary>
        /// These members carry the DataMember attribute, so both DataContract serialization and
        /// Newtonsoft.Json include them.
        /// </summary>
        [DataMember]
        public OrderPreparationSalesOrder OrderPreparationSalesOrder { get; set; }
        /// <summary>
        /// Each payload is a separate reference that may be null, so a command can carry any
        /// combination of them, including none.
        /// </summary>
        [DataMember]
        public OrderPreparationPrinterDocumentArchiveTransaction ArchiveTransaction { get; set; }
        [DataMember]
        public OrderPreparationPrinterDocumentSetSendStatusTransaction SetSendStatusTransaction { get; set; }
        [DataMember]
        public OrderPreparationPrinterDocumentTransferTransaction TransferTransaction { get; set; }

    }

    [DataContract]
    public class OrderPreparationPrinterDocumentFilter
    {
        #region PrintLocationValues
        [DataMember]
        public int PrintLocationValues { get; set; }
        public EPrintLocation PrintLocations
        {
            get
            {
                return (EPrintLocation)PrintLocationValues;
            }
            set
            {
                PrintLocationValues = (int)value;
            }
        }
        #endregion

        #region SalesTypeCodes
        [DataMember]
        public string[] SalesTypeCodes { get; set; }
        #endregion

        #region xModifiedDate
        /// <summary>
        /// Unlike the bool flags, these nullable members can stay unset, so an absent date or id
        /// remains null rather than becoming a default value.
        /// </summary>
        [DataMember]
        public DateTime? xModifiedDate { get; set; }
        #endregion

        #region SalesOrderId
        [DataMember]
        public Guid? SalesOrderId { get; set; }
        #endregion SalesOrderId

        #region ForceRefreshServerFiles
        [DataMember]
        public bool ForceRefreshServerFiles { get; set; }
        #endregion ForceRefreshServerFiles

        #region WithPendingSalesOrderIds
        [DataMember]
        public bool WithPendingSalesOrderIds { get; set; }
        #endregion WithPendingSalesOrderIds

    }
}
