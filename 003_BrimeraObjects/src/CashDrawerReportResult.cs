/*
 * Gathers the sales totals, tax lines and counted cash items for one cash drawer report, and
 * derives from the control items how the counted money compares with the expected money. The
 * Total* properties walk CashDrawerControlItems on every read and treat a null array as zero. The
 * balance and comparison properties build on TotalUserValue and TotalReportValue. Only the
 * CashDrawerReport property raises a change notice.
 */
namespace Brimera.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    // Export Résultat Caisse

    [DataContract]
    public class CashDrawerReportResult : BaseObject
    {
        private CashDrawerReport _CashDrawerReport;

        [DataMember]
        public int SalesOrderCount
        {
            get;
            set;
        }

        [DataMember]
        public int SalesOrderGuestCount
        {
            get;
            set;
        }

        [DataMember]
        public decimal SalesOrdersTotalDueWithTax
        {
            get;
            set;
        }

        [DataMember]
        public decimal SalesOrdersTotalDue
        {
            get;
            set;
        }

        [DataMember]
        public decimal SalesOrdersTotalExcludingTax
        {
            get;
            set;
        }

        [DataMember]
        public decimal SalesOrdersTotalTaxAmount
        {
            get;
            set;
        }

        [DataMember]
        public decimal SalesOrdersTotalPaymentReceived
        {
            get;
            set;
        }

        public decimal TotalUserValue
        {
            get {
                decimal val = 0;

                // A null array yields 0. Items whose UserValue is unset add nothing, so a drawer
                // where nothing has been counted totals 0.
                if(this.CashDrawerControlItems != null)
                {
                    foreach(CashDrawerControlItem cashDrawerControlItem in this.CashDrawerControlItems)
                    {
                        if (cashDrawerControlItem.UserValue.HasValue)
                        {
                            val += cashDrawerControlItem.UserValue.Value;
                        }
                    }
                }

                return val;
            }
        }

        public decimal TotalUserValueExceptEcart
        {
            get
            {
                decimal val = 0;

                if (this.CashDrawerControlItems != null)
                {
                    foreach (CashDrawerControlItem cashDrawerControlItem in this.CashDrawerControlItems)
                    {
                        // Same sum as TotalUserValue, leaving out items whose Type is exactly
                        // "PERTE"; the string match is case-sensitive, so "perte" would still be
                        // counted.
                        if (
                            cashDrawerControlItem.UserValue.HasValue
                            && cashDrawerControlItem.Type != "PERTE"
                        )
                        {
                            val += cashDrawerControlItem.UserValue.Value;
                        }
                    }
                }

                return val;
            }
        }

        public decimal TotalOriginalValue
        {
            get
            {
                decimal val = 0;

                if (this.CashDrawerControlItems != null)
                {
                    foreach (CashDrawerControlItem cashDrawerControlItem in this.CashDrawerControlItems)
                    {
                        // OriginalValue is added for every item, whether or not a user value was
                        // entered.
                        val += cashDrawerControlItem.OriginalValue;
                    }
                }

                return val;
            }
        }

        public decimal TotalReportValue
        {
            get
            {
                decimal val = 0;

                if (this.CashDrawerControlItems != null)
                {
                    foreach (CashDrawerControlItem cashDrawerControlItem in this.CashDrawerControlItems)
                    {
                        val += cashDrawerControlItem.ReportValue;
                    }
                }

                return val;
            }
        }

        [DataMember]
        public TaxLine[] TaxLines
        {
            get;
            set;
        }

        [DataMember]
        public CashDrawerReport CashDrawerReport
        {
            get { return _CashDrawerReport; }
            set
            {
                if (_CashDrawerReport != value)
                {
                    _CashDrawerReport = value;
                    this.NotifyPropertyChanged("CashDrawerReport");
                }
            }
        }

        [DataMember]
        public CashDrawerControlItem[] CashDrawerControlItems
        {
            get;
            set;
        }

        public decimal ReportAndUserValuesBalance
        {
            get
            {
                // Counted minus expected: a user total of 105.00 against a report total of 100.00
                // gives 5.00, and a negative result means money is short.
                return this.TotalUserValue - this.TotalReportValue;
            }
        }

        public bool IsCashDrawerChecked
        {
            get
            {
                if(this.CashDrawerControlItems == null)
                {
                    return false;
                }

                decimal userValue = 0;
                decimal reportValue = 0;

                foreach(CashDrawerControlItem cashDrawerControlItem in this.CashDrawerControlItems)
                {
                    userValue += cashDrawerControlItem.UserValue.GetValueOrDefault();
                    reportValue += cashDrawerControlItem.ReportValue;
                }

                // Both sums are formatted to two decimals and compared as text, so sub-cent
                // differences that round away count as a match: 100.004 and 100.001 both give
                // "100.00". A null array returns false, but an empty one returns true because both
                // sides are "0.00".
                return reportValue.ToString("0.00") == userValue.ToString("0.00");
            }
        }

        /// <summary>
        /// These three compare the exact totals. With a sub-cent difference, IsCashDrawerChecked
        /// can be true while IsReportAndUserValuesEqual is false. Exactly one of the three holds
        /// for any item set, and a null array makes the totals equal.
        /// </summary>
        public bool HasCashExcedent
        {
            get
            {
                return this.TotalReportValue < this.TotalUserValue;   
            }
        }

        public bool IsCashMissing
        {
            get
            {
                return this.TotalReportValue > this.TotalUserValue;
            }
        }

        public bool IsReportAndUserValuesEqual
        {
            get
            {
                return this.TotalReportValue == this.TotalUserValue;
            }
        }
    }
}
