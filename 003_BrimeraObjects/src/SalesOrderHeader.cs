/*
 * A plain header holding closed date, receipt number and total due, with no serialization
 * attributes and no change notification.
 */
using Brimera.ApplicationObjects;
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace Brimera.Objects
{
    public class SalesOrderHeader
    {
        public DateTime ClosedDate { get; set; }
        public String ReceiptNumber { get; set; }
        public decimal TotalDue { get; set; }

    }
}
