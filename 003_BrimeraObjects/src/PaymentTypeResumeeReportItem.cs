/*
 * Summarizes payments grouped by type under a title, and derives views and totals from the
 * serialized PaymentTypeResumees array. Entries typed "CL" and "A FACTURER" are pulled out as a
 * pair with a combined value, count and quantity. The general list drops those two types and also
 * "AJUST CL". The grand totals sum every entry regardless of type, and all derived members are
 * recomputed on each read and are not serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class PaymentTypeResumeeReportItem : ReportItem
    {
        #region private fields
        private string _Title;
        #endregion

        #region ctor
        public PaymentTypeResumeeReportItem()
        {

        }
        public PaymentTypeResumeeReportItem(string title)
        {
            _Title = title;
        }
        #endregion

        #region public properties
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        [DataMember]
        public PaymentTypeResumee[] PaymentTypeResumees { get; set; }
        #endregion

        #region public extended properties
        /// <summary>
        /// Type matching is exact and case-sensitive, and a new list is built on every read. A null
        /// array gives an empty list rather than null.
        /// </summary>
        public List<PaymentTypeResumee> PaymentTypeResumeesExceptCLAndAFacturer
        {
            get
            {
                // Entries whose type is none of the three excluded codes are kept in their
                // original order.
                List<PaymentTypeResumee> list = new List<PaymentTypeResumee>();
                if (PaymentTypeResumees != null)
                {
                    foreach (PaymentTypeResumee ptr in PaymentTypeResumees)
                    {
                        if (ptr.Type != "CL" && ptr.Type != "A FACTURER" && ptr.Type != "AJUST CL")
                        {
                            list.Add(ptr);
                        }
                    }
                }
                return list;
            }
        }
        /// <summary>
        /// Returns the first entry typed "CL", or null when none exists or the array is null; later
        /// duplicates are ignored.
        /// </summary>
        public PaymentTypeResumee CLPaymentTypeResumee
        {
            get
            {
                PaymentTypeResumee clptr = null;
                if (PaymentTypeResumees != null)
                {
                    foreach (PaymentTypeResumee ptr in PaymentTypeResumees)
                    {
                        if (ptr.Type == "CL")
                        {
                            clptr = ptr;
                            break;
                        }
                    }
                }
                return clptr;
            }
        }
        /// <summary>
        /// Same lookup as the CL one but for "A FACTURER"; only the first match counts.
        /// </summary>
        public PaymentTypeResumee AFacturerPaymentTypeResumee
        {
            get
            {
                PaymentTypeResumee ftptr = null;
                if (PaymentTypeResumees != null)
                {
                    foreach (PaymentTypeResumee ptr in PaymentTypeResumees)
                    {
                        if (ptr.Type == "A FACTURER")
                        {
                            ftptr = ptr;
                            break;
                        }
                    }
                }
                return ftptr;
            }
        }
        /// <summary>
        /// Adds the TypeTotal of the two lookups and treats a missing one as zero; e.g. CL 50.00
        /// and A FACTURER 20.00 give 70.00. "AJUST CL" entries are not included.
        /// </summary>
        public decimal Total_CL_AFacturerValue
        {
            get
            {
                decimal total = 0;
                PaymentTypeResumee clptr = this.CLPaymentTypeResumee;
                PaymentTypeResumee ftptr = this.AFacturerPaymentTypeResumee;
                if (clptr != null)
                {
                    total += clptr.TypeTotal;
                }
                if (ftptr != null)
                {
                    total += ftptr.TypeTotal;
                }
                return total;
            }
        }
        /// <summary>
        /// Counts follow the same rule as the value total; e.g. a CL count of 3 with no A FACTURER
        /// entry gives 3.
        /// </summary>
        public int Total_CL_AFacturerCount
        {
            get
            {
                int count = 0;
                PaymentTypeResumee clptr = this.CLPaymentTypeResumee;
                PaymentTypeResumee ftptr = this.AFacturerPaymentTypeResumee;
                if (clptr != null)
                {
                    count += clptr.TypeCount;
                }
                if (ftptr != null)
                {
                    count += ftptr.TypeCount;
                }
                return count;
            }
        }
        /// <summary>
        /// TypeQty is nullable, so a null quantity adds zero; e.g. a null CL qty and an A FACTURER
        /// qty of 4 give 4.
        /// </summary>
        public int Total_CL_AFacturerQty
        {
            get
            {
                int qty = 0;
                PaymentTypeResumee clptr = this.CLPaymentTypeResumee;
                PaymentTypeResumee ftptr = this.AFacturerPaymentTypeResumee;
                if (clptr != null)
                {
                    qty += clptr.TypeQty ?? 0;
                }
                if (ftptr != null)
                {
                    qty += ftptr.TypeQty ?? 0;
                }
                return qty;
            }
        }
        /// <summary>
        /// Sums TypeTotal over all entries, CL types included; a null or empty array yields 0.
        /// </summary>
        public decimal Total
        {
            get
            {
                decimal total = 0;
                if (PaymentTypeResumees != null && PaymentTypeResumees.Length > 0)
                {
                    foreach (var ptr in PaymentTypeResumees)
                    {
                        total += ptr.TypeTotal;
                    }
                }
                return total;
            }
        }
        /// <summary>
        /// Same summation, over TypeTotalTip.
        /// </summary>
        public decimal TotalTip
        {
            get
            {
                decimal total = 0;
                if (PaymentTypeResumees != null && PaymentTypeResumees.Length > 0)
                {
                    foreach (var ptr in PaymentTypeResumees)
                    {
                        total += ptr.TypeTotalTip;
                    }
                }
                return total;
            }
        }
        /// <summary>
        /// Same pattern over TypeTotalCashIn, giving 0 when there are no entries.
        /// </summary>
        public decimal TotalCashIn
        {
            get
            {
                decimal total = 0;
                if (PaymentTypeResumees != null && PaymentTypeResumees.Length > 0)
                {
                    foreach (var ptr in PaymentTypeResumees)
                    {
                        total += ptr.TypeTotalCashIn;
                    }
                }
                return total;
            }
        }
        /// <summary>
        /// Same pattern over TypeTotalMoneyBack.
        /// </summary>
        public decimal TotalMoneyBack
        {
            get
            {
                decimal total = 0;
                if (PaymentTypeResumees != null && PaymentTypeResumees.Length > 0)
                {
                    foreach (var ptr in PaymentTypeResumees)
                    {
                        total += ptr.TypeTotalMoneyBack;
                    }
                }
                return total;
            }
        }
        #endregion
    }
}
