/*
 * Carries aggregated sales-order figures for a business entity: order and guest counts, totals
 * with and without tax, the tax amount, payments received, and the first and last order dates,
 * which can be null. Unlike the neighbouring types, it does not derive from BaseObject and raises
 * no change notifications.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class BusinessEntityReportResult
    {
        [DataMember]
        public int SalesOrderCount { get; set; }
        [DataMember]
        public int SalesOrderGuestCount { get; set; }
        [DataMember]
        public decimal SalesOrdersTotalDueWithTax { get; set; }
        [DataMember]
        public decimal SalesOrdersTotalDue { get; set; }
        [DataMember]
        public decimal SalesOrdersTotalExcludingTax { get; set; }
        [DataMember]
        public decimal SalesOrdersTotalTaxAmount { get; set; }
        [DataMember]
        public decimal SalesOrdersTotalPaymentReceived { get; set; }
        [DataMember]
        public DateTime? FirstSalesOrderDate { get; set; }
        [DataMember]
        public DateTime? LastSalesOrderDate { get; set; }
    }
}
