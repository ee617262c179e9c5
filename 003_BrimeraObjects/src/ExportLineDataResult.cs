/*
 * Bundles every kind of export line for one period, from BeginDate to EndDate, into a single
 * serializable result. Each array is an auto-property with no initializer, so any of them stays
 * null unless it is assigned, and readers must check before enumerating.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ExportLineDataResult  :BaseObject
    {
        [DataMember]
        public DateTime BeginDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public SalesDetailLine[] SalesDetailLines { get; set; }
        /// <summary>
        /// Lost, negative and regular sales lines share the SalesDetailLine type and are told apart
        /// only by which array holds them.
        /// </summary>
        [DataMember]
        public SalesDetailLine[] LostSalesDetailLines { get; set; }
        [DataMember]
        public SalesHeaderLine[] SalesHeaderLines { get; set; }
        [DataMember]
        public CashDrawerOutLine[] CashDrawerOutLines { get; set; }
        [DataMember]
        public CashInCashControlLine[] CashInCashControlLines { get; set; }
        [DataMember]
        public CashInSalesOrderLine[] CashInSalesOrderLines { get; set; }
        [DataMember]
        public CashInSalesOrderLine[] CancelledCashInSalesOrderLines { get; set; }
        /// <summary>
        /// Cash-book movements reuse the cash-drawer line types, so book entries have the same
        /// fields as drawer entries.
        /// </summary>
        [DataMember]
        public CashDrawerOutLine[] CashBookOutLines { get; set; }
        [DataMember]
        public CashDrawerInLine[] CashBookInLines { get; set; }
        [DataMember]
        public CancelledDetailLine[] CancelledDetailLines { get; set; }
        [DataMember]
        public SalesDetailLine[] NegativeSalesDetailLines { get; set; }
        [DataMember]
        public GiftCardOperationLine[] GiftCardOperationLines { get; set; }
    }
}
