/*
 * JSON-serialized options for document titles and mailing. Several recipient strings are each
 * paired with a boolean auto-send flag, covering multi-drawer cash reports, cash drawer reports
 * and their results, financial archives, accounting exports and issue reports.
 * GDriveConfigurationStateManager keeps an instance in OpeConfig, loads it lazily and writes it
 * back on Synchronize. Each setter stores and notifies only when the value changes.
 */
using Brimera.ApplicationObjects;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brimera.Objects
{
    [DataContract]
    public class GDataOptions : BaseObject
    {
        /// <summary>
        /// A null or empty string returns a new instance, so callers never get null from this
        /// branch. Malformed JSON makes JsonConvert throw.
        /// </summary>
        public static GDataOptions Deserialize(string optionsInJson)
        {
            if (!string.IsNullOrEmpty(optionsInJson))
                return JsonConvert.DeserializeObject<GDataOptions>(optionsInJson);
            else
                return new GDataOptions();
        }

        /// <summary>
        /// Writes only DataMember properties because the class carries DataContract. ToString calls
        /// this, so ToString output is the stored form.
        /// </summary>
        public static string Serialize(GDataOptions options)
        {
            return JsonConvert.SerializeObject(options);
        }

        /// <summary>
        /// All strings start null and all flags start false. Properties absent from stored JSON
        /// keep these values.
        /// </summary>
        public GDataOptions()
        {
            
        }

        /// <summary>
        /// Title strings are stored as given; nothing here checks for null or emptiness.
        /// </summary>
        private string _ProductDocumentTitle;
        [DataMember]
        public string ProductDocumentTitle
        {
            get { return _ProductDocumentTitle; }
            set
            {
                if (_ProductDocumentTitle != value)
                {
                    _ProductDocumentTitle = value;
                    NotifyPropertyChanged("ProductDocumentTitle");
                }
            }
        }

        private string _CustomerDocumentTitle;
        [DataMember]
        public string CustomerDocumentTitle
        {
            get { return _CustomerDocumentTitle; }
            set
            {
                if (_CustomerDocumentTitle != value)
                {
                    _CustomerDocumentTitle = value;
                    NotifyPropertyChanged("CustomerDocumentTitle");
                }
            }
        }



        /// <summary>
        /// Recipient for the multi-drawer report. It pairs with IsAutoSendMultiCashDrawerReport
        /// below, but this class keeps the two independent, so either can be set without the other.
        /// </summary>
        private string _MultiCashDrawerReportMailTo;
        [DataMember]
        public string MultiCashDrawerReportMailTo
        {
            get { return _MultiCashDrawerReportMailTo; }
            set
            {
                if (_MultiCashDrawerReportMailTo != value)
                {
                    _MultiCashDrawerReportMailTo = value;
                    NotifyPropertyChanged("MultiCashDrawerReportMailTo");
                }
            }
        }

        /// <summary>
        /// Raises a notification only when the value flips, so setting an already true flag to true
        /// is silent.
        /// </summary>
        private bool _IsAutoSendMultiCashDrawerReport;
        [DataMember]
        public bool IsAutoSendMultiCashDrawerReport
        {
            get { return _IsAutoSendMultiCashDrawerReport; }
            set
            {
                if (_IsAutoSendMultiCashDrawerReport != value)
                {
                    _IsAutoSendMultiCashDrawerReport = value;
                    NotifyPropertyChanged("IsAutoSendMultiCashDrawerReport");
                }
            }
        }


        /// <summary>
        /// Recipient for cash drawer reports. Its matching flag is named
        /// IsAutoSendCashDrawerReportMailTo, not IsAutoSendCashDrawerReport, and that exact name is
        /// its JSON key.
        /// </summary>
        private string _CashDrawerReportMailTo;
        [DataMember]
        public string CashDrawerReportMailTo
        {
            get { return _CashDrawerReportMailTo; }
            set
            {
                if (_CashDrawerReportMailTo != value)
                {
                    _CashDrawerReportMailTo = value;
                    NotifyPropertyChanged("CashDrawerReportMailTo");
                }
            }
        }

        /// <summary>
        /// Renaming this property changes its JSON key, and values saved under the old key would be
        /// ignored on load.
        /// </summary>
        private bool _IsAutoSendCashDrawerReportMailTo;
        [DataMember]
        public bool IsAutoSendCashDrawerReportMailTo
        {
            get { return _IsAutoSendCashDrawerReportMailTo; }
            set
            {
                if (_IsAutoSendCashDrawerReportMailTo != value)
                {
                    _IsAutoSendCashDrawerReportMailTo = value;
                    NotifyPropertyChanged("IsAutoSendCashDrawerReportMailTo");
                }
            }
        }

        /// <summary>
        /// Flag for the report result, declared before its recipient CashDrawerReportResultMailTo.
        /// Properties are matched by JSON key, so declaration order does not affect loading.
        /// </summary>
        private bool _IsAutoSendCashDrawerReportResult;
        [DataMember]
        public bool IsAutoSendCashDrawerReportResult
        {
            get { return _IsAutoSendCashDrawerReportResult; }
            set
            {
                if (_IsAutoSendCashDrawerReportResult != value)
                {
                    _IsAutoSendCashDrawerReportResult = value;
                    NotifyPropertyChanged("IsAutoSendCashDrawerReportResult");
                }
            }
        }

        private string _CashDrawerReportResultMailTo;
        [DataMember]
        public string CashDrawerReportResultMailTo
        {
            get { return _CashDrawerReportResultMailTo; }
            set
            {
                if (_CashDrawerReportResultMailTo != value)
                {
                    _CashDrawerReportResultMailTo = value;
                    NotifyPropertyChanged("CashDrawerReportResultMailTo");
                }
            }
        }

        /// <summary>
        /// Recipient string for the financial archive. Any text is kept as given, including several
        /// addresses or none, since nothing here parses it.
        /// </summary>
        private string _FinancialArchiveMailTo;
        [DataMember]
        public string FinancialArchiveMailTo
        {
            get { return _FinancialArchiveMailTo; }
            set
            {
                if (_FinancialArchiveMailTo != value)
                {
                    _FinancialArchiveMailTo = value;
                    NotifyPropertyChanged("FinancialArchiveMailTo");
                }
            }
        }

        private bool _IsAutoSendFinancialArchive;
        [DataMember]
        public bool IsAutoSendFinancialArchive
        {
            get { return _IsAutoSendFinancialArchive; }
            set
            {
                if (_IsAutoSendFinancialArchive != value)
                {
                    _IsAutoSendFinancialArchive = value;
                    NotifyPropertyChanged("IsAutoSendFinancialArchive");
                }
            }
        }

        /// <summary>
        /// The accounting export recipient and IsAutoSendAccountingExport follow the same
        /// store-and-notify pattern as the other pairs.
        /// </summary>
        private string _AccountingExportMailTo;
        [DataMember]
        public string AccountingExportMailTo
        {
            get { return _AccountingExportMailTo; }
            set
            {
                if (_AccountingExportMailTo != value)
                {
                    _AccountingExportMailTo = value;
                    NotifyPropertyChanged("AccountingExportMailTo");
                }
            }
        }

        private bool _IsAutoSendAccountingExport;
        [DataMember]
        public bool IsAutoSendAccountingExport
        {
            get { return _IsAutoSendAccountingExport; }
            set
            {
                if (_IsAutoSendAccountingExport != value)
                {
                    _IsAutoSendAccountingExport = value;
                    NotifyPropertyChanged("IsAutoSendAccountingExport");
                }
            }
        }



        /// <summary>
        /// Issue report recipient; together with the flag below it completes the set of recipient
        /// and flag pairs.
        /// </summary>
        private string _AutoSendIssueReportMailTo;
        [DataMember]
        public string AutoSendIssueReportMailTo
        {
            get { return _AutoSendIssueReportMailTo; }
            set
            {
                if (_AutoSendIssueReportMailTo != value)
                {
                    _AutoSendIssueReportMailTo = value;
                    NotifyPropertyChanged("AutoSendIssueReportMailTo");
                }
            }
        }

        private bool _IsAutoSendIssueReport;
        [DataMember]
        public bool IsAutoSendIssueReport
        {
            get { return _IsAutoSendIssueReport; }
            set
            {
                if (_IsAutoSendIssueReport != value)
                {
                    _IsAutoSendIssueReport = value;
                    NotifyPropertyChanged("IsAutoSendIssueReport");
                }
            }
        }

        /// <summary>
        /// Returns JSON rather than display text, so Synchronize can store it directly.
        /// </summary>
        public override string ToString()
        {
            return Serialize(this);
        }
    }
}
