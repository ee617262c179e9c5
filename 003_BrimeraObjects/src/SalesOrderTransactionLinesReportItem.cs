/*
 * Customer account statement for a date range: transaction lines with business entity, customer
 * and stored balances, plus derived period totals and balances. Debits are the negative
 * transaction values and credits the positive ones, so the period balance is their sum. Balances
 * before and after the period come from the earliest and latest lines by date, or from
 * LastTransactionLineBeforePeriod when the period has none. The first and last lines are cached on
 * first read.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Brimera.Common;

namespace Brimera.Objects
{
    [DataContract]
    public class SalesOrderTransactionLinesReportItem : ReportItem
    {
        public SalesOrderTransactionLinesReportItem() { }

        [DataMember]
        public BusinessEntityReportItem BusinessEntityReportItem { get; set; }

        [DataMember]
        public CustomerReportItem CustomerReportItem { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public DateTime BeginDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public decimal BeforeAccountBalance { get; set; }

        [DataMember]
        public decimal AfterAccountBalance { get; set; }

        [DataMember]
        public SalesOrderTransactionLine[] SalesOrderTransactionLines { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Sums only negative values, so the result is zero or negative; DefaultIfEmpty makes it
        /// zero when no line is negative. Lines of +50, -20 and -10 give -30.
        /// </summary>
        public decimal TotalPeriodDebit
        {
            get
            {
                if (SalesOrderTransactionLines == null || SalesOrderTransactionLines.Length == 0)
                    return decimal.Zero;
                else
                    return SalesOrderTransactionLines.Where(it => it.TransactionValue < decimal.Zero).
                        Select(it => it.TransactionValue).DefaultIfEmpty().Sum();
            }
        }

        /// <summary>
        /// The same lines give a credit of 50; zero values count as neither debit nor credit.
        /// </summary>
        public decimal TotalPeriodCredit
        {
            get
            {
                if (SalesOrderTransactionLines == null || SalesOrderTransactionLines.Length == 0)
                    return decimal.Zero;
                else
                    return SalesOrderTransactionLines.Where(it => it.TransactionValue > decimal.Zero).
                        Select(it => it.TransactionValue).DefaultIfEmpty().Sum();
            }
        }

        /// <summary>
        /// Credit plus the negative debit: 50 + (-30) = 20.
        /// </summary>
        public decimal TotalPeriodBalance { get { return TotalPeriodCredit + TotalPeriodDebit; } }

        /// <summary>
        /// Set by the caller; having no DataMember it is not part of the serialized contract.
        /// </summary>
        public SalesOrderTransactionLine LastTransactionLineBeforePeriod { get; set; }

        private SalesOrderTransactionLine _FirstTransactionLine;
        /// <summary>
        /// Earliest line by TransactionDate; OrderBy is stable, so among equal dates the first in
        /// array order wins. Stays null and is searched again while the array is null or empty.
        /// </summary>
        public SalesOrderTransactionLine FirstTransactionLine
        {
            get
            {
                if (_FirstTransactionLine == null)
                {
                    if(SalesOrderTransactionLines != null && SalesOrderTransactionLines.Length > 0)
                        _FirstTransactionLine = SalesOrderTransactionLines.
                            OrderBy(line => line.TransactionDate).FirstOrDefault();                    
                }
                return _FirstTransactionLine;
            }
        }

        private SalesOrderTransactionLine _LastTransactionLine;
        /// <summary>
        /// Latest line by TransactionDate; the descending sort is stable too, so among equal dates
        /// the first in array order wins.
        /// </summary>
        public SalesOrderTransactionLine LastTransactionLine
        {
            get
            {
                if (_LastTransactionLine == null)
                {
                    if (SalesOrderTransactionLines != null && SalesOrderTransactionLines.Length > 0)
                        _LastTransactionLine = SalesOrderTransactionLines.
                            OrderByDescending(line => line.TransactionDate).FirstOrDefault();
                }
                return _LastTransactionLine;
            }
        }

        /// <summary>
        /// Balance before the first line of the period; with no lines in the period, the balance
        /// after the last earlier line; null when neither exists. It does not read the stored
        /// BeforeAccountBalance.
        /// </summary>
        public decimal? AccountBalanceBeforePeriod
        {
            get
            {
                if (FirstTransactionLine == null)
                {
                    if (LastTransactionLineBeforePeriod != null)
                    {
                        return LastTransactionLineBeforePeriod.CustomerAccountBalanceAfterOperation;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                    return FirstTransactionLine.CustomerAccountBalanceBeforeOperation;
            }
        }

        /// <summary>
        /// With no lines in the period it returns the same value as AccountBalanceBeforePeriod.
        /// </summary>
        public decimal? AccountBalanceAfterPeriod
        {
            get
            {
                if (LastTransactionLine == null)
                {
                    if (LastTransactionLineBeforePeriod != null)
                    {
                        return LastTransactionLineBeforePeriod.CustomerAccountBalanceAfterOperation;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                    return LastTransactionLine.CustomerAccountBalanceAfterOperation;
            }
        }

        /// <summary>
        /// Keeps the time of day of BeginDate.
        /// </summary>
        public DateTime BeforeBeginDate
        {
            get { return BeginDate.AddDays(-1); }
        }

        /// <summary>
        /// Clamps EndDate to today's local date at midnight: an EndDate later today, such as today
        /// at 15:00, also compares greater and becomes today at 00:00.
        /// </summary>
        public DateTime RealEndDate
        {
            get
            {
                if (EndDate > DateTime.Now.Date)
                    return DateTime.Now.Date;
                else
                    return EndDate;
            }
        }
    }
}
