/*
 * Collects order-level and line-level counters (aborts, cancellations, negative orders, quantity
 * and payment corrections, free, discount and lost lines, receipt and note prints, manual
 * cash-drawer openings). The counters arrive as DataMembers filled by the producer;
 * ToSingleReportItems then flattens them into NameValueTextLineReportItem lines, each with a Name,
 * a Value and a Unity. The labels and units are fixed French text.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderIssuesReportItem : ReportItem
    {
        public SalesOrderIssuesReportItem()
        {

        }

        [DataMember]
        public int SalesOrderAbortCount { get; set; }

        [DataMember]
        public int SalesOrderCancelCount { get; set; }

        [DataMember]
        public int SalesOrderNegativeCount { get; set; }

        [DataMember]
        public int SalesOrderDetailMinusCount { get; set; }

        [DataMember]
        public int SalesOrderDetailCancelCount { get; set; }

        [DataMember]
        public int SalesOrderDetailFreeCount { get; set; }

        [DataMember]
        public int ManualCashDrawerOpendCount { get; set; }

        [DataMember]
        public int SalesOrderCount { get; set; }

        /// <summary>
        /// Derived and not a DataMember: receipt prints minus orders, so 12 prints over 10 orders
        /// gives 2. It is recomputed from the two serialized counts and goes negative when fewer
        /// receipts than orders were printed, for example 8 prints over 10 orders gives -2.
        /// </summary>
        public int SalesOrderDuplicataCount 
        {
            get
            {
                return this.SalesOrderReceiptPrintCount - this.SalesOrderCount; 
            }
        }

        [DataMember]
        public int SalesOrderNotePrintCount { get; set; }

        [DataMember]
        public int SalesOrderReceiptPrintCount { get; set; }

        [DataMember]
        public int SalesOrderPaymentMinusCount { get; set; }

        [DataMember]
        public int SalesOrderDetailDiscountCount { get; set; }

        [DataMember]
        public int SalesOrderDetailLostCount { get; set; }

        [DataMember]
        public decimal SalesOrderDetailLostValue { get; set; }

        [DataMember]
        public decimal SalesOrderDetailLostCostValue { get; set; }

        [DataMember]
        public double SalesOrderDetailFreeQty { get; set; }

        [DataMember]
        public decimal SalesOrderDetailFreeValue { get; set; }

        [DataMember]
        public double SalesOrderDetailDiscountQty { get; set; }

        [DataMember]
        public decimal SalesOrderDetailDiscountValue { get; set; }

        [DataMember]
        public double SalesOrderDetailLostQty { get; set; }

        [DataMember]
        public int SalesOrderMultiNotePrintCount { get; set; }

        /// <summary>
        /// Emits 18 lines in a fixed order, one per counter, from aborts through lost value; the
        /// duplicate line is taken from SalesOrderDuplicataCount rather than a stored field.
        /// </summary>
        public override IEnumerable<ReportItem> ToSingleReportItems()
        {
            List<ReportItem> items = new List<ReportItem>();
            // The variable is reused, but each entry is assigned a new instance before it is
            // added, so every list element is a separate object.
            NameValueTextLineReportItem it = null;
            it = new NameValueTextLineReportItem();
            it.Name = "NB D'ABANDON";
            // Values are rendered with ToString() in the current culture; integer counts print as
            // plain digits.
            it.Value = this.SalesOrderAbortCount.ToString();
            // The unit is singular unless the count exceeds 1: 0 and 1 give cmd, 2 gives cmds.
            it.Unity = this.SalesOrderAbortCount > 1 ? "cmds" : "cmd";
            items.Add(it);
            it = new NameValueTextLineReportItem();
            it.Name = "NB D'ANNULATION";
            it.Value = this.SalesOrderCancelCount.ToString();
            it.Unity = this.SalesOrderCancelCount > 1 ? "cmds" : "cmd";
            items.Add(it);
            it = new NameValueTextLineReportItem();
            it.Name = "NB TICKET AVOIR";
            it.Value = this.SalesOrderNegativeCount.ToString();
            it.Unity = this.SalesOrderNegativeCount > 1 ? "tckts" : "tckt";
            items.Add(it);
            it = new NameValueTextLineReportItem();
            it.Name = "NB CORRECTION QTE";
            it.Value = this.SalesOrderDetailMinusCount.ToString();
            it.Unity = this.SalesOrderDetailMinusCount > 1 ? "fois" : "fois";
            items.Add(it);
            it = new NameValueTextLineReportItem();
            it.Name = "NB ART ANNULE";
            it.Value = this.SalesOrderDetailCancelCount.ToString();
            it.Unity = this.SalesOrderDetailCancelCount > 1 ? "art" : "art";
            items.Add(it);
            it = new NameValueTextLineReportItem();
            it.Name = "NB DUPLICATA TICKET";
            it.Value = this.SalesOrderDuplicataCount.ToString();
            it.Unity = this.SalesOrderDuplicataCount > 1 ? "fois" : "fois";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB LIGNE OFFERT";
            it.Value = this.SalesOrderDetailFreeCount.ToString();
            it.Unity = this.SalesOrderDetailFreeCount > 1 ? "L" : "L";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB QTE OFFERT";
            // This quantity is a double, so fractional values print as such, e.g. 2.5 with the
            // current culture's decimal separator.
            it.Value = this.SalesOrderDetailFreeQty.ToString();
            it.Unity = this.SalesOrderDetailFreeQty > 1 ? "Art" : "Art";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB CA OFFERT";
            // Decimal amounts use ToString() with no fixed precision and keep their stored scale:
            // 12.5m prints as 12.5 while 12.50m prints as 12.50, with the culture's separator.
            it.Value = this.SalesOrderDetailFreeValue.ToString();
            it.Unity = this.SalesOrderDetailFreeValue > 1 ? "Eur" : "Eur";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB TIROIR MANUEL";
            it.Value = this.ManualCashDrawerOpendCount.ToString();
            it.Unity = this.ManualCashDrawerOpendCount > 1 ? "fois" : "fois";
            items.Add(it);


            it = new NameValueTextLineReportItem();
            it.Name = "NB MULTI-NOTE";
            it.Value = this.SalesOrderMultiNotePrintCount.ToString();
            // This line's unit is an empty string whatever the count.
            it.Unity = this.SalesOrderMultiNotePrintCount > 1 ? "" : "";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB CORRECTION RGLT";
            it.Value = this.SalesOrderPaymentMinusCount.ToString();
            it.Unity = this.SalesOrderPaymentMinusCount > 1 ? "fois" : "fois";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB LIGNE REMISE";
            it.Value = this.SalesOrderDetailDiscountCount.ToString();
            it.Unity = this.SalesOrderDetailDiscountCount > 1 ? "L" : "L";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB QTE REMISE";
            it.Value = this.SalesOrderDetailDiscountQty.ToString();
            it.Unity = this.SalesOrderDetailDiscountQty > 1 ? "Art" : "Art";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB CA REMISE";
            it.Value = this.SalesOrderDetailDiscountValue.ToString();
            it.Unity = this.SalesOrderDetailDiscountValue > 1 ? "Eur" : "Eur";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB LIGNE PERTE";
            it.Value = this.SalesOrderDetailLostCount.ToString();
            it.Unity = this.SalesOrderDetailLostCount > 1 ? "L" : "L";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB QTE PERTE";
            it.Value = this.SalesOrderDetailLostQty.ToString();
            it.Unity = this.SalesOrderDetailLostQty > 1 ? "Art" : "Art";
            items.Add(it);

            it = new NameValueTextLineReportItem();
            it.Name = "NB CA PERTE";
            it.Value = this.SalesOrderDetailLostValue.ToString();
            it.Unity = this.SalesOrderDetailLostValue > 1 ? "Eur" : "Eur";
            items.Add(it);

            return items;
        }
    }
}
