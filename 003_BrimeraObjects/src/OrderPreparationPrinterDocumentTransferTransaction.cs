/*
 * A serializable request that moves printer documents from one print location to a target location
 * with a target send status. Each enum is serialized as its integer, with a typed property that is
 * not a data member wrapping each one.
 */
using Brimera.ApplicationObjects;
using System;
using Brimera.Common;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract()]
    public class OrderPreparationPrinterDocumentTransferTransaction
    {
        [DataMember()]
        public String[] DocumentIds { get; set; }
        [DataMember()]
        public Int32 PrintLocationValues { get; set; } // EPrintLocation

        public EPrintLocation PrintLocations
        {
            get { return (EPrintLocation)PrintLocationValues; }
            set { PrintLocationValues = (Int32)value; }
        }

        [DataMember()]
        public Int32 TargetPrintLocationValue { get; set; } // EPrintLocation

        public EPrintLocation TargetPrintLocation
        {
            get { return (EPrintLocation)TargetPrintLocationValue; }
            set { TargetPrintLocationValue = (Int32)value; }
        }

        [DataMember()]
        public Int32 TargetSendStatusValue { get; set; } // ESendStatus

        /// <summary>
        /// The send status is sent as an integer like the locations, so a caller can set the value
        /// without the enum type.
        /// </summary>
        public ESendStatus TargetSendStatus
        {
            get { return (ESendStatus)TargetSendStatusValue; }
            set { TargetSendStatusValue = (Int32)value; }
        }
    }
}
