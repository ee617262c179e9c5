/*
 * Compares a user-entered amount against a reported amount for one payment type of a cash drawer.
 * A factory copies the shared fields from a CashInCashControlLine. UserResult subtracts
 * ReportValue from UserValue, and UserCashDrawerValue adds OriginalValue to it. The info strings
 * reverse the sign and change wording when Type is "PERTE". Setters announce the derived
 * properties that depend on them. ReportInOutValue, UserInOutValue and DisplayedReportValue are
 * not data members, so they are dropped on serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class CashDrawerControlItem : BaseObject
    {
        #region FilePrefix
        public static readonly string FilePrefix = "CCI_";
        #endregion

        #region constructors
        /// <summary>
        /// ArchivedDate fills both ArchivedDate and ClosedDate, the line's creator becomes
        /// ClosedUserLogin, its Value becomes UserValue and its PaymentType becomes Type. Status,
        /// Comment, counts, colors and the non-serialized values keep their defaults. A null
        /// argument throws on the first property read.
        /// </summary>
        public static CashDrawerControlItem GetPartialCashDrawerControlItemFrom(CashInCashControlLine cashInCashControlLine)
        {
            CashDrawerControlItem result = new CashDrawerControlItem();
            result.ArchivedDate = cashInCashControlLine.ArchivedDate;
            result.CashDrawerCode = cashInCashControlLine.CashDrawerCode;
            result.ClosedDate = cashInCashControlLine.ArchivedDate;
            result.ClosedUserLogin = cashInCashControlLine.CreateUserLogin;
            result.PosMachineName = cashInCashControlLine.CreatePosMachineName;
            result.OriginalValue = cashInCashControlLine.OriginalValue;
            result.ReportNumber = cashInCashControlLine.ReportNumber;
            result.ReportValue = cashInCashControlLine.ReportValue;
            result.UserValue = cashInCashControlLine.Value;
            result.Type = cashInCashControlLine.PaymentType;
            return result;
        }

        /// <summary>
        /// The key joins three fields with commas, and null parts become empty text; for example
        /// "12,C1,ESP".
        /// </summary>
        public string GetUniqueId() { return ReportNumber + "," + CashDrawerCode + "," + Type; }
        #endregion


        #region CashDrawerCode
        [DataMember]
        public string CashDrawerCode { get; set; }

        #endregion

        #region ReportNumber
        [DataMember]
        public string ReportNumber { get; set; }
        #endregion

        #region PaymentType
        [DataMember]
        public string Type { get; set; }
        #endregion

        #region Status
        [DataMember]
        public int Status { get; set; }
        #endregion Status

        #region ReportInOutValue

        /// <summary>
        /// This value is read only by ReportCashDrawerValueToCheck.
        /// </summary>
        private decimal _ReportInOutValue;
        /// <remarks>Ce champ théorique n'est pas transmis à l'U.I.</remarks>
        public decimal ReportInOutValue
        {
            get { return _ReportInOutValue; }
            set
            {
                if (_ReportInOutValue != value)
                {
                    _ReportInOutValue = value;
                    NotifyPropertyChanged(nameof(ReportInOutValue));
                    NotifyPropertyChanged(nameof(UserResult));
                }
            }
        }
        #endregion

        #region UserInOutValue
        /// <summary>
        /// Nullable and not a data member, so after serialization it comes back null.
        /// </summary>
        private decimal? _UserInOutValue;
        /// <remarks>Ce champ théorique n'est pas transmis à l'U.I.</remarks>
        public decimal? UserInOutValue
        {
            get { return _UserInOutValue; }
            set
            {
                if (_UserInOutValue != value)
                {
                    _UserInOutValue = value;
                    NotifyPropertyChanged(nameof(UserInOutValue));
                    NotifyPropertyChanged(nameof(UserResult));
                }
            }
        }
        #endregion

        #region xModifiedDate
        [DataMember]
        public DateTime xModifiedDate { get; set; }
        #endregion

        #region OriginalValue
        private decimal _OriginalValue;
        [DataMember]
        public decimal OriginalValue
        {
            get { return _OriginalValue; }
            set
            {
                if (_OriginalValue != value)
                {
                    _OriginalValue = value;
                    NotifyPropertyChanged(nameof(OriginalValue));
                    NotifyPropertyChanged(nameof(UserResult));
                }
            }
        }
        #endregion

        #region ReportValue
        private decimal _ReportValue;
        [DataMember]
        public decimal ReportValue
        {
            get { return _ReportValue; }
            set
            {
                if (_ReportValue != value)
                {
                    _ReportValue = value;
                    NotifyPropertyChanged(nameof(ReportValue));
                    NotifyPropertyChanged(nameof(UserResult));
                }
            }
        }
        #endregion

        #region DisplayedReportValue
        /// <summary>
        /// This value is separate from ReportValue, and no derived property in this class reads it.
        /// </summary>
        private decimal? _DisplayedReportValue;
        /// <remarks>
        /// Ce champ théorique n'est pas transmis à l'U.I.
        /// Pour ce champ on ne notifie pas la propriété UserResult. 
        /// </remarks>
        public decimal? DisplayedReportValue
        {
            get { return _DisplayedReportValue; }
            set
            {
                if (_DisplayedReportValue != value)
                {
                    _DisplayedReportValue = value;
                    NotifyPropertyChanged(nameof(DisplayedReportValue));
                }
            }
        }
        #endregion

        #region OverValue
        public decimal? UserResult
        {
            // The result is null while no user amount is entered; otherwise UserValue 95 with
            // ReportValue 100 gives -5.
            get { return UserValue == null ? (decimal?)null : UserValue.Value - ReportValue; }
        }
        #endregion

        #region UserResults
        public bool HasOriginalValue { get { return OriginalValue != 0m; } }

        /// <summary>
        /// Both the count and the amount must be non-zero; a report with a count of 3 and an amount
        /// of 0 gives false.
        /// </summary>
        public bool HasReportValue { get { return ReportCount != 0 && ReportValue != 0m; } }

        public bool HasReportCashDrawerValueToCheck { get { return ReportCashDrawerValueToCheck != 0m; } }
        #endregion

        #region UserValue
        private decimal? _UserValue;
        [DataMember]
        public decimal? UserValue
        {
            get { return _UserValue; }
            set
            {
                if (_UserValue != value)
                {
                    _UserValue = value;
                    NotifyPropertyChanged(nameof(UserValue));
                    NotifyPropertyChanged(nameof(UserResult));
                    NotifyPropertyChanged(nameof(UserCashDrawerValue));
                    NotifyPropertyChanged(nameof(UserCashDrawerValueInfo));
                }
            }
        }

        /// <summary>
        /// A null UserValue counts as 0 in the getter. The setter stores the difference, so it
        /// always leaves UserValue non-null. Example: with OriginalValue 50, setting 150 stores
        /// UserValue 100, and the getter then returns 150.
        /// </summary>
        public decimal UserCashDrawerValue
        {
            get { return UserValue.GetValueOrDefault() + OriginalValue; }
            set { UserValue = value - OriginalValue; }
        }

        /// <summary>
        /// For "PERTE" the sign is reversed: UserValue 20 gives "PERTE" followed by -20 in currency
        /// format, and -5 gives "EXCEDENT + " followed by 5. A zero amount, or any other type,
        /// falls through to the plain currency text.
        /// </summary>
        public string UserValueInfo
        {
            get
            {
                if (UserValue == null)
                    return null;
                if (Type == "PERTE")
                {
                    if (UserValue > 0m)
                        return string.Format("PERTE {0}", (-UserValue.Value).ToString("c"));
                    if (UserValue < 0m)
                        return string.Format("EXCEDENT + {0}", (-UserValue.Value).ToString("c"));
                }
                return UserValue.Value.ToString("c");
            }
        }

        /// <summary>
        /// The branch is chosen by the sign of UserValue, but the amount shown includes
        /// OriginalValue. Example: OriginalValue 50 with UserValue 10 gives "PERTE" followed by
        /// -60. The surplus wording here is "EXCD +".
        /// </summary>
        public string UserCashDrawerValueInfo
        {
            get
            {
                if (UserValue == null)
                    return null;
                if (Type == "PERTE")
                {
                    if (UserValue > 0m)
                        return string.Format("PERTE {0}", (-UserCashDrawerValue).ToString("c"));
                    if (UserValue < 0m)
                        return string.Format("EXCD +{0}", (-UserCashDrawerValue).ToString("c"));
                }
                return UserCashDrawerValue.ToString("c");
            }
        }

        /// <summary>Valeur théorique du report qui sera recontrôlée lors de la clôture de la caisse : ReportValue + (OriginalValue + ReportInOutValue)</summary>
        public decimal ReportCashDrawerValueToCheck { get { return ReportValue + (OriginalValue + ReportInOutValue); } }
        #endregion

        #region Comment
        private string _Comment;
        [DataMember]
        public string Comment
        {
            get { return _Comment; }
            set
            {
                if (_Comment != value)
                {
                    _Comment = value;
                    NotifyPropertyChanged(nameof(Comment));
                }
            }
        }
        #endregion

        #region ForeColor
        [DataMember]
        public string ForeColor { get; set; }
        #endregion

        #region BackColor
        [DataMember]
        public string BackColor { get; set; }
        #endregion

        #region UserCount
        private int? _UserCount;
        [DataMember]
        public int? UserCount
        {
            get { return _UserCount; }
            set
            {
                if (_UserCount != value)
                {
                    _UserCount = value;
                    NotifyPropertyChanged(nameof(UserCount));
                }
            }
        }
        #endregion

        #region ReportCount
        private int _ReportCount;
        [DataMember]
        public int ReportCount
        {
            get { return _ReportCount; }
            set
            {
                if (_ReportCount != value)
                {
                    _ReportCount = value;
                    NotifyPropertyChanged(nameof(ReportCount));
                }
            }
        }
        #endregion

        #region Description
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(Comment))
            {
                // Text is produced only when Comment is non-blank; otherwise the result is null.
                // The difference is nullable, so a missing UserValue leaves the third part empty.
                return string.Format("{0} : {1} : {2}", Type, Comment, UserValue - ReportValue);
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region PosMachineName
        [DataMember]
        public string PosMachineName { get; set; }
        #endregion

        #region ClosedDate
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        #endregion

        #region ClosedUserLogin
        [DataMember]
        public string ClosedUserLogin { get; set; }
        #endregion

        #region ArchivedDate
        [DataMember]
        public DateTime? ArchivedDate { get; set; }
        #endregion

        #region ErrorCode
        [DataMember]
        public int ErrorCode { get; set; }
        #endregion ErrorCode

        #region IsUserCashControl
        [DataMember]
        public bool IsUserCashControl { get; set; }
        #endregion IsUserCashControl

        #region HumanReadableData

        /// <summary>
        /// Libellé de type de paiement.
        /// </summary>
        public string PaymentTypeLabel
        {
            // The label is looked up from Type on each read and is not serialized.
            get{ return Brimera.Objects.PaymentType.GetPaymentTypeLabel(Type); }
        }

        #endregion HumanReadableData

    }
}
