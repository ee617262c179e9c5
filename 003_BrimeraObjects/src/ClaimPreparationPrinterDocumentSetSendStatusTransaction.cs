/*
 * Carries a request to set the send status on one preparation document. It holds the document id,
 * a print-location mask kept as an int with an EPrintLocation view, an optional detail-id filter,
 * and the target status.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ClaimPreparationPrinterDocumentSetSendStatusTransaction
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public int PrintLocationValues { get; set; }
        /// <summary>
        /// Not a data member: it casts to and from PrintLocationValues, so only the int is
        /// serialized.
        /// </summary>
        public EPrintLocation PrintLocations { get => (EPrintLocation)this.PrintLocationValues; set => this.PrintLocationValues = (int)value; }


        /// <summary>
        /// 아래의 리스트에 포함된 SalesOrderDetailId만 업데이트합니다.
        /// </summary>
        [DataMember]
        public List<Guid> OnlyTheseSalesOrderDetailIds { get; set; } 


        /// <summary>
        /// Stored as a plain int with no ESendStatus view.
        /// </summary>
        [DataMember]
        public int TargetSendStatus { get; set; }
    }
}
