/*
 * Holds the payment lines of one report section and derives views and totals from them. Three
 * lookups find the first line coded "CL", "A FACTURER" or "AJUST CL", and OverallCLPaymentLine
 * merges those into one line; CommonPaymentLines keeps the lines whose code is not in
 * PaymentType.CLPaymentTypes. The four totals each sum one field over every line. All derived
 * members are computed on every read and give zero, an empty list or null when PaymentLines is
 * null.
 */
using Brimera.Common;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class PaymentReportItem : ReportItem
    {
        public PaymentReportItem() { }

        public PaymentReportItem(string title, string description)
        {
            _Title = title;
            _Description = description;
        }

        private string _Description;
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _Title;
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        [DataMember]
        public PaymentLine[] PaymentLines { get; set; }

        /// <summary>
        /// Builds a new line, not one taken from PaymentLines, whenever at least one of the three
        /// source lines exists, and returns null when none does. Apart from the fixed Code,
        /// PaymentType and Qty, only PaymentValue is carried over; tip, money back and cash in
        /// fields of the sources are not summed. For example, with CL at 100, A FACTURER at 40 and
        /// no AJUST CL line, 100 and 40 are added onto the new line's PaymentValue.
        /// </summary>
        public PaymentLine OverallCLPaymentLine
        {
            get
            {
                // There are different PaymentLines to take into account - not only the "CL" one
                PaymentLine clPaymentLine = CLPaymentLine;
                PaymentLine aFacturerPaymentLine = AFacturerPaymentLine;
                PaymentLine adjustCLPaymentLine = AJUST_CLPaymentLine;
                if (clPaymentLine != null || aFacturerPaymentLine != null || adjustCLPaymentLine != null)
                {
                    PaymentLine paymentLine = new PaymentLine();
                    paymentLine.Code = "CL";
                    paymentLine.PaymentType = "OPERATIONS COMPTES CLIENTS";
                    paymentLine.Qty = 1;

                    if (clPaymentLine != null)
                        paymentLine.PaymentValue += clPaymentLine.PaymentValue;
                    if (aFacturerPaymentLine != null)
                        paymentLine.PaymentValue += aFacturerPaymentLine.PaymentValue;
                    if (adjustCLPaymentLine != null)
                        paymentLine.PaymentValue += adjustCLPaymentLine.PaymentValue;
                    return paymentLine;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first line whose Code is exactly "AJUST CL" (case and spaces must match), or
        /// null; later duplicates are ignored.
        /// </summary>
        public PaymentLine AJUST_CLPaymentLine
        {
            get
            {
                PaymentLine found = null;
                // Like CommonPaymentLines, this loop treats a null PaymentLines as empty.
                foreach (PaymentLine paymentLine in PaymentLines ?? new PaymentLine[0])
                {
                    if (paymentLine.Code == "AJUST CL")
                    {
                        found = paymentLine;
                        break;
                    }
                }
                return found;
            }
        }

        /// <summary>
        /// Same first-match search as AJUST_CLPaymentLine, for the code "CL".
        /// </summary>
        public PaymentLine CLPaymentLine
        {
            get
            {
                PaymentLine found = null;
                foreach (PaymentLine paymentLine in PaymentLines ?? new PaymentLine[0])
                {
                    if (paymentLine.Code == "CL")
                    {
                        found = paymentLine;
                        break;
                    }
                }
                return found;
            }
        }

        /// <summary>
        /// Same first-match search, for the code "A FACTURER".
        /// </summary>
        public PaymentLine AFacturerPaymentLine
        {
            get
            {
                PaymentLine found = null;
                foreach (PaymentLine paymentLine in PaymentLines ?? new PaymentLine[0])
                {
                    if (paymentLine.Code == "A FACTURER")
                    {
                        found = paymentLine;
                        break;
                    }
                }
                return found;
            }
        }

        /// <summary>
        /// Returns a fresh list each time, so adding to it does not change PaymentLines. Codes are
        /// compared with Contains on a string array, which is an exact ordinal match.
        /// </summary>
        public List<PaymentLine> CommonPaymentLines
        {
            get
            {
                List<PaymentLine> commonPaymentLines = new List<PaymentLine>();
                if(PaymentLines != null)
                {
                    string[] clPaymentTypes = PaymentType.CLPaymentTypes;
                    commonPaymentLines = PaymentLines.Where(it => !clPaymentTypes.Contains(it.Code)).ToList();
                }
                return commonPaymentLines;
            }
        }

        /// <summary>
        /// Sums PaymentValue over every line, including those whose code is in
        /// PaymentType.CLPaymentTypes and which CommonPaymentLines leaves out; an empty or null
        /// array gives zero.
        /// </summary>
        public decimal Total
        {
            get
            {
                if (PaymentLines != null && PaymentLines.Length > 0)
                    return PaymentLines.Sum(it => it.PaymentValue);
                else
                    return decimal.Zero;
            }
        }

        /// <summary>
        /// The tip, money back and cash in totals follow the same pattern over ValueTip,
        /// ValueMonneyBack and ValueCashIn.
        /// </summary>
        public decimal TotalTip
        {
            get
            {
                if (PaymentLines != null && PaymentLines.Length > 0)
                    return PaymentLines.Sum(it => it.ValueTip);
                else
                    return decimal.Zero;
            }
        }

        public decimal TotalMoneyBack
        {
            get
            {
                if (PaymentLines != null && PaymentLines.Length > 0)
                    return PaymentLines.Sum(it => it.ValueMonneyBack);
                else
                    return decimal.Zero;
            }
        }

        public decimal TotalCashIn
        {
            get
            {
                if (PaymentLines != null && PaymentLines.Length > 0)
                    return PaymentLines.Sum(it => it.ValueCashIn);
                else
                    return decimal.Zero;
            }
        }
    }
}
