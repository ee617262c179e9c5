/*
 * Describes one cash drawer report: when and by whom it was begun, closed and archived, the rating
 * it got, and an int of status flags. Closure is derived from ClosedDate alone. IsPmsOK and
 * IsCashFundInitOK are read out of xFlags through CashDrawerReportFlagsHelper, so setting xFlags
 * also raises change notices for those two. Only properties with backing fields notify listeners;
 * the auto-properties change silently.
 */
namespace Brimera.Objects
{
    using System;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;

    [DataContract]
    public class CashDrawerReport : BaseObject
    {
        /// <summary>
        /// Static and readonly, so every caller sees the same prefix text.
        /// </summary>
        public static readonly string FilePrefix = "CDR_";

        [DataMember]
        public string ReportNumber
        {
            get;
            set;
        }

        [DataMember]
        public string CashDrawerCode
        {
            get;
            set;
        }

        [DataMember]
        public string PosMachineName
        {
            get;
            set;
        }

        /// <summary>
        /// Joins ReportNumber and CashDrawerCode with a comma: report "12" on drawer "C1" gives
        /// "12,C1". string.Format turns a null part into empty text, so a missing drawer code gives
        /// "12,".
        /// </summary>
        public string GetUniqueId()
        {
            return string.Format("{0},{1}", this.ReportNumber, this.CashDrawerCode);
        }

        [DataMember]
        public DateTime xModifiedDate
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? ServiceStartDateTime
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? ServiceEndDateTime
        {
            get;
            set;
        }

        private ReportStatus _ClosedStatus;
        [DataMember]
        public ReportStatus ClosedStatus {
            get { return _ClosedStatus; }
            set {
                // ReportStatus does not overload ==, so this compares references. A status rebuilt
                // by deserialization with the same Value counts as different and still raises a
                // notice; ReportStatus.GetByValue maps a number back to the shared instance.
                if (_ClosedStatus != value)
                {
                    _ClosedStatus = value;
                    this.NotifyPropertyChanged("ClosedStatus");
                }
            }
        }

        private string _Comment;
        [DataMember]
        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                if (_Comment != value)
                {
                    _Comment = value;
                    this.NotifyPropertyChanged("Comment");
                }
            }
        }

        private string _ReportNumberOrigin;
        [DataMember]
        public string ReportNumberOrigin
        {
            get
            {
                return _ReportNumberOrigin;
            }
            set
            {
                if (_ReportNumberOrigin != value)
                {
                    _ReportNumberOrigin = value;
                    this.NotifyPropertyChanged("ReportNumberOrigin");
                }
            }
        }

        private string _Information;
        [DataMember]
        public string Information
        {
            get
            {
                return _Information;
            }
            set
            {
                if (_Information != value)
                {
                    _Information = value;
                    this.NotifyPropertyChanged("Information");
                }
            }
        }

        private int _xFlags;
        [DataMember]
        public int xFlags
        {
            get
            {
                return _xFlags;
            }
            set
            {
                if (_xFlags != value)
                {
                    // The two derived flags read this field, so their notices are raised here too;
                    // setting the same number again raises none.
                    _xFlags = value;
                    this.NotifyPropertyChanged("xFlags");
                    this.NotifyPropertyChanged("IsPmsOK");
                    this.NotifyPropertyChanged("IsCashFundInitOK");
                }
            }
        }

        [DataMember]
        public DateTime? BeginDate
        {
            get;
            set;
        }

        [DataMember]
        public string BeginUserLogin
        {
            get;
            set;
        }

        [DataMember]
        public string CashDrawerReportType
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? ClosedDate
        {
            get;
            set;
        }

        [DataMember]
        public string ClosedUserLogin
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? ArchivedDate
        {
            get;
            set;
        }

        [DataMember]
        public string ArchivedUserLogin
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? FirstClosedDateTime
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? LastClosedDateTime
        {
            get;
            set;
        }

        [DataMember]
        public int Position
        {
            get;
            set;
        }

        [DataMember]
        public bool IsChecked
        {
            get;
            set;
        }

        /// <summary>
        /// True as soon as ClosedDate holds any value, whatever ClosedStatus says.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return (this.ClosedDate != null);
            }
        }

        /// <summary>
        /// Needs both a ClosedDate and IsChecked. Neither auto-property raises a notice, so nothing
        /// signals listeners when this value changes.
        /// </summary>
        public bool IsCheckedClosed
        {
            get
            {
                return this.IsClosed && this.IsChecked;
            }
        }

        public bool IsPmsOK {
            get
            {
                // The int is cast to the flag enum and only the IsPmsOK bit is tested, so other
                // bits set in xFlags do not affect the answer.
                return CashDrawerReportFlagsHelper.GetIsPmsOK((ECashDrawerReportFlags) this.xFlags);
            }
        }

        public bool IsCashFundInitOK
        {
            get
            {
                return CashDrawerReportFlagsHelper.GetIsCashFundInitOK((ECashDrawerReportFlags)this.xFlags);
            }
        }
    }
}
