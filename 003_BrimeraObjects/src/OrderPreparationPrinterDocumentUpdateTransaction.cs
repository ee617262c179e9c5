/*
 * A serializable request that moves printer documents, chosen by id and print location, to a new
 * position date. A null date leaves that date unset in the request.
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
    public class OrderPreparationPrinterDocumentUpdateTransaction
    {
        [DataMember()]
        public List<string> DocumentIds { get; set; }
        [DataMember()]
        public Int32 PrintLocationValues { get; set; } // EPrintLocation

        /// <summary>
        /// Only PrintLocationValues is serialized; this property just casts to and from it.
        /// </summary>
        public EPrintLocation PrintLocations
        {
            get { return (EPrintLocation)PrintLocationValues; }
            set { PrintLocationValues = (Int32)value; }
        }

        [DataMember()]
        public DateTime? TargetPositionDate { get; set; }
    }
}
