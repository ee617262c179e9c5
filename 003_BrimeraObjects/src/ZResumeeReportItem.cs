/*
 * Summarizes a report identified by ReportNumber: an archive date, first and last sales dates,
 * five fixed tax line slots and fourteen payment line slots. Three totals over the tax slots are
 * computed on each read and are not serialized. Each total skips empty slots, so unused rates need
 * no placeholder. The payment slots have no aggregate here.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class ZResumeeReportItem : ReportItem
    {
        #region ctor
        public ZResumeeReportItem()
        {

        }
        #endregion

        #region public properties
        [DataMember]
        public string ReportNumber { get; set; }
        /// <summary>
        /// The DateTime members are non-nullable, so unset ones serialize as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ArchivedDate { get; set; }
        [DataMember]
        public DateTime FirstSodDate { get; set; }
        [DataMember]
        public DateTime LastSodDate { get; set; }
        /// <summary>
        /// The tax slots are independent and any of them may be null; each total below reads all
        /// five in index order.
        /// </summary>
        [DataMember]
        public TaxLine TaxLine0 { get; set; }
        [DataMember]
        public TaxLine TaxLine1 { get; set; }
        [DataMember]
        public TaxLine TaxLine2 { get; set; }
        [DataMember]
        public TaxLine TaxLine3 { get; set; }
        [DataMember]
        public TaxLine TaxLine4 { get; set; }

        /// <summary>
        /// Adds AllTaxesIncluded of every non-null slot; e.g. slot 0 at 110.00 and slot 2 at 55.00,
        /// with the others null, give 165.00. All slots null gives 0.
        /// </summary>
        public decimal AllTaxIncluded
        {
            get
            {
                decimal amount = 0;
                if (this.TaxLine0 != null)
                    amount += this.TaxLine0.AllTaxesIncluded;
                if (this.TaxLine1 != null)
                    amount += this.TaxLine1.AllTaxesIncluded;
                if (this.TaxLine2 != null)
                    amount += this.TaxLine2.AllTaxesIncluded;
                if (this.TaxLine3 != null)
                    amount += this.TaxLine3.AllTaxesIncluded;
                if (this.TaxLine4 != null)
                    amount += this.TaxLine4.AllTaxesIncluded;
                return amount;
            }
        }
        /// <summary>
        /// Same slot walk over TaxAmount, e.g. 10.00 and 5.00 give 15.00.
        /// </summary>
        public decimal TaxAmount
        {
            get
            {
                decimal amount = 0;
                if (this.TaxLine0 != null)
                    amount += this.TaxLine0.TaxAmount;
                if (this.TaxLine1 != null)
                    amount += this.TaxLine1.TaxAmount;
                if (this.TaxLine2 != null)
                    amount += this.TaxLine2.TaxAmount;
                if (this.TaxLine3 != null)
                    amount += this.TaxLine3.TaxAmount;
                if (this.TaxLine4 != null)
                    amount += this.TaxLine4.TaxAmount;
                return amount;
            }
        }
        /// <summary>
        /// Same walk over ExcludingTax. Nothing checks that it equals AllTaxIncluded minus
        /// TaxAmount, so each total follows only its own field.
        /// </summary>
        public decimal ExcludingTax
        {
            get
            {
                decimal amount = 0;
                if (this.TaxLine0 != null)
                    amount += this.TaxLine0.ExcludingTax;
                if (this.TaxLine1 != null)
                    amount += this.TaxLine1.ExcludingTax;
                if (this.TaxLine2 != null)
                    amount += this.TaxLine2.ExcludingTax;
                if (this.TaxLine3 != null)
                    amount += this.TaxLine3.ExcludingTax;
                if (this.TaxLine4 != null)
                    amount += this.TaxLine4.ExcludingTax;
                return amount;
            }
        }

        /// <summary>
        /// Fourteen independent slots, each null until set. No total in this class reads them, so a
        /// fifteenth payment type would need another member.
        /// </summary>
        [DataMember]
        public PaymentLine PaymentLine1 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine2 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine3 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine4 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine5 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine6 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine7 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine8 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine9 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine10 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine11 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine12 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine13 { get; set; }
        [DataMember]
        public PaymentLine PaymentLine14 { get; set; }
        #endregion
    }
}
