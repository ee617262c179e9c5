/*
 * Builds the customer-accounts report: a header item holding credit and debit totals, counts, last
 * dates and logins, plus one wrapped item per customer result. ToSingleReportItems flattens this
 * into a list of ReportItem in print order: the header itself first, then a centered "LISTE"
 * title, then the customer entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimera.Objects {
    [DataContract]
    public class CustomerAccountsReportItem : ReportItem {
        /// <summary>
        /// Default title. With DataContractSerializer the constructor does not run on
        /// deserialization, so the serialized Title is the value that remains.
        /// </summary>
        public CustomerAccountsReportItem() {
            _Title = "COMPTES CLIENTS";
        }

        private string _Title;
        [DataMember]
        public string Title {
            get { return _Title; }
            set { _Title = value; }
        }

        [DataMember]
        public DateTime LimitDate { get; set; }

        [DataMember]
        public CustomerAccountResult[] CustomerAccountResults { get; set; }

        [DataMember]
        public decimal AccountCredit { get; set; }

        [DataMember]
        public decimal AccountDebit { get; set; }

        [DataMember]
        public int AccountCreditCount { get; set; }

        [DataMember]
        public int AccountDebitCount { get; set; }

        [DataMember]
        public DateTime? LastAccountCreditDate { get; set; }

        [DataMember]
        public DateTime? LastAccountDebitDate { get; set; }

        [DataMember]
        public string LastAccountCreditLogin { get; set; }

        [DataMember]
        public string LastAccountDebitLogin { get; set; }

        /// <summary>
        /// Adds credit and debit rather than subtracting: credit 100 and debit -40 give 60. Not a
        /// data member, so it is recomputed after deserialization.
        /// </summary>
        public decimal AccountBalance { get { return AccountCredit + AccountDebit; } }

        public override IEnumerable<ReportItem> ToSingleReportItems() {
            var items = new List<ReportItem>();
            items.Add(this);
            items.Add(new SingleTextReportItem { Text = "LISTE", FontSize = EFontSize.Title, TextAlignment = ETextAlignment.Center });
            // A null or empty CustomerAccountResults still yields the header and the LISTE title,
            // so the list always has at least two items.
            if (CustomerAccountResults != null) {
                foreach (var customerAccountResult in CustomerAccountResults) {
                    items.Add(new CustomerAccountResultReportItem()
                    {
                        CustomerAccountResult = customerAccountResult
                    });
                }
            }
            return items;
        }
    }

    /// <summary>
    /// Wraps one CustomerAccountResult so it can sit in the flat ReportItem list.
    /// </summary>
    [DataContract]
    public class CustomerAccountResultReportItem : ReportItem {
        [DataMember]
        public CustomerAccountResult CustomerAccountResult { get; set; }
    }
}
