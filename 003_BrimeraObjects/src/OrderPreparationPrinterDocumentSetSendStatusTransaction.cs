/*
 * A serializable request that names printer documents by id and a print location, and asks that
 * their send status be set to a target value. It can also carry a level, a list of sales order
 * detail ids, the original status and a preparing date.
 */
using Brimera.ApplicationObjects;
using System;
using System.Collections.Generic;
using Brimera.Common;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract()]
    public class OrderPreparationPrinterDocumentSetSendStatusTransaction
    {
        [DataMember()]
        public List<string> DocumentIds { get; set; }
        [DataMember()]
        public Int32 PrintLocationValues { get; set; } // EPrintLocation

        /// <summary>
        /// Not a data member, so only the integer travels. Any integer casts both ways, even one
        /// that matches no named member.
        /// </summary>
        public EPrintLocation PrintLocations
        {
            get { return (EPrintLocation)PrintLocationValues; }
            set { PrintLocationValues = (Int32)value; }
        }

        [DataMember()]
        public Int32? Level { get; set; }
        [DataMember()]
        public List<Guid> OnlyTheseSalesOrderDetailIds { get; set; }
        [DataMember()]
        public Int32 TargetSendStatus { get; set; }
        [DataMember()]
        public Int32? OriginalSendStatus { get; set; }
        [DataMember()]
        public DateTime? TargetPreparingDate { get; set; }
    }
}
