/*
 * Carries a request to move preparation documents, named by id, from a set of print locations to
 * one target location with a new send status.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ClaimPreparationPrinterDocumentTransferTransaction
    {
        [DataMember]
        public string[] DocumentIds { get; set; }
        [DataMember]
        public int PrintLocationValues { get; set; }
        /// <summary>
        /// Each enum is kept as an int data member behind a casting property that is not
        /// serialized, so only the int values travel.
        /// </summary>
        public EPrintLocation PrintLocations { get => (EPrintLocation)this.PrintLocationValues; set => this.PrintLocationValues = (int)value; }



        [DataMember]
        public int TargetPrintLocationValue { get; set; }
        public EPrintLocation TargetPrintLocation { get => (EPrintLocation)this.TargetPrintLocationValue; set => this.TargetPrintLocationValue = (int)value; }

        [DataMember]
        public int TargetSendStatusValue { get; set; }
        public ESendStatus TargetSendStatus { get => (ESendStatus)this.TargetSendStatusValue; set => this.TargetSendStatusValue = (int)value; }
    }
}
