/*
 * Represents one cash book entry whose journal, operation and scope are packed into the single
 * integer xFlags. Each of the three Set methods clears one four-bit field with a mask and ORs in
 * the new value, and the Is properties test bits of that same integer. Value drives ValueString,
 * AlphanumericValueString and DebitValue, and FullComment builds a display label from Category and
 * Comment. Nested classes hold category string constants and the journal bit values.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public sealed class CashBookItem : BaseObject
    {
        #region constructors
        public CashBookItem()
        {
        }
        /// <summary>
        /// Starting from xFlags 0, the three calls each write their own field, so their order does
        /// not change the result.
        /// </summary>
        public CashBookItem(int journalNumber, ECashBookItemOperationFlag operation, ECashBookItemScopeFlag scope)
        {
            SetJournalNumber(journalNumber);
            SetOperationFlag(operation);
            SetScopeFlag(scope);
        }
        #endregion constructors

        #region public methods
        /// <summary>
        /// ANDing with 0xFFF0 clears bits 0–3 and also every bit above 15, because the mask is a
        /// 16-bit value. journalNumber is then ORed in without masking, so only 0–15 stays inside
        /// the low four bits. Example: xFlags 0x0123 with journal 2 becomes 0x0120 | 2 = 0x0122.
        /// </summary>
        public void SetJournalNumber(int journalNumber)
        {
            xFlags &= JournalNumbers.ResetMask;
            xFlags |= journalNumber;
        }

        /// <summary>
        /// 0xFF0F clears bits 4–7 and every bit above 15. The operation value is ORed in as is, so
        /// a later call replaces it cleanly only if it lies within bits 4–7.
        /// </summary>
        public void SetOperationFlag(ECashBookItemOperationFlag flag)
        {
            xFlags &= 0xFF0F;
            xFlags |= (int)flag;
        }

        /// <summary>
        /// 0xF0FF clears bits 8–11 and every bit above 15 before the scope value is ORed in.
        /// </summary>
        public void SetScopeFlag(ECashBookItemScopeFlag flag)
        {
            xFlags &= 0xF0FF;
            xFlags |= (int)flag;
        }
        #endregion

        #region Description

        #region CashBookItemId

        private Guid _CashBookItemId;
        [DataMember]
        public Guid CashBookItemId
        {
            get { return _CashBookItemId; }
            set
            {
                if (_CashBookItemId != value)
                {
                    _CashBookItemId = value;
                    NotifyPropertyChanged(nameof(CashBookItemId));
                }
            }
        }

        #endregion

        #region CashDrawerCode
        private string _CashDrawerCode;
        [DataMember]
        public string CashDrawerCode
        {
            get { return _CashDrawerCode; }
            set
            {
                if (_CashDrawerCode != value)
                {
                    _CashDrawerCode = value;
                    NotifyPropertyChanged(nameof(CashDrawerCode));
                }
            }
        }

        #endregion

        #region Category
        private string _Category;
        [DataMember]
        public string Category
        {
            get { return _Category; }
            set
            {
                if (_Category != value)
                {
                    _Category = value;
                    NotifyPropertyChanged(nameof(Category));
                }
            }
        }

        #endregion

        /// <summary>
        /// The constant names differ from the stored text in one case: DepotBanque stores "REMISE".
        /// Comparisons must use the strings themselves.
        /// </summary>
        public class OutCategories
        {
            public const string AchatFournisseur = "ACHAT FOURNISSEUR";
            public const string AvanceSalaire = "AVANCE SALAIRE";
            public const string DepotBanque = "REMISE";
            public const string Remboursement = "REMBOURSEMENT";
            public const string RepriseApport = "REPRISE APPORT";
        }

        public class InCategories
        {
            public const string Apport = "APPORT";
        }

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

        #region Type
        private string _Type;
        [DataMember]
        public string Type
        {
            get { return _Type; }
            set
            {
                if (_Type != value)
                {
                    _Type = value;
                    NotifyPropertyChanged(nameof(Type));
                }
            }
        }
        #endregion

        #region xModifiedDate
        [DataMember]
        public DateTime xModifiedDate { get; set; }
        #endregion

        #region Value
        private decimal _Value;
        [DataMember]
        public decimal Value
        {
            get { return _Value; }
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    NotifyPropertyChanged(nameof(Value));
                    NotifyPropertyChanged(nameof(DebitValue));
                    NotifyPropertyChanged(nameof(ValueString));
                }
            }
        }

        /// <summary>
        /// The "c" format follows the current culture. Only positive amounts get an explicit "+";
        /// zero and negatives use the culture's own format.
        /// </summary>
        public string ValueString
        {
            get
            {
                if (_Value > 0m)
                {
                    return "+" + _Value.ToString("c");
                }
                else
                {
                    return _Value.ToString("c");
                }
            }
        }

        /// <summary>
        /// Indique le montant dans un format alphanumérique (PLUS/MOINS ... ET ...CTS).
        /// </summary>
        public string AlphanumericValueString
        {
            // The absolute amount is written with two invariant decimals, and the point is
            // replaced by the currency symbol and " ET ". With symbol S, 12.50 gives "PLUS 12 S ET
            // 50CTS". Zero takes the MOINS branch and gives "MOINS 0 S ET 00CTS".
            get
            {
                if (_Value > 0m)
                {
                    return "PLUS " + _Value.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", " " + Brimera.ApplicationObjects.SystemConfig.CurrencySymbol + " ET ") + "CTS";
                }
                else
                {
                    return "MOINS " + Math.Abs(_Value).ToString("0.00", CultureInfo.InvariantCulture).Replace(".", " " + Brimera.ApplicationObjects.SystemConfig.CurrencySymbol + " ET ") + "CTS";
                }
            }
        }

        /// <summary>
        /// This is the negated amount and is not a data member: setting 30 stores Value -30 and
        /// raises Value's notifications through its setter.
        /// </summary>
        public decimal DebitValue
        {
            get { return -Value; }
            set { Value = -value; }
        }

        #endregion

        #region xFlags
        private int _xFlags;
        [DataMember]
        public int xFlags
        {
            get { return _xFlags; }
            set
            {
                if (_xFlags != value)
                {
                    _xFlags = value;
                    // The name is a literal string, so it must be kept equal to the property name
                    // for bindings to react.
                    NotifyPropertyChanged("xFlags");
                }
            }
        }
        #endregion

        #region xModifiedUserLogin
        [DataMember]
        public string xModifiedUserLogin { get; set; }
        #endregion

        #region xModifiedPosMachineName
        [DataMember]
        public string xModifiedPosMachineName { get; set; }
        #endregion


        #region CreateDate

        private DateTime _CreateDate;
        [DataMember]
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set
            {
                if (_CreateDate != value)
                {
                    _CreateDate = value;
                    NotifyPropertyChanged(nameof(CreateDate));
                }
            }
        }

        #endregion

        #region CreateUserLogin

        [DataMember]
        public string CreateUserLogin { get; set; }

        #endregion

        #region CreatePosMachineName

        [DataMember]
        public string CreatePosMachineName { get; set; }

        #endregion

        #region ExtraI1

        private int? _ExtraI1;
        [DataMember]
        public int? ExtraI1
        {
            get { return _ExtraI1; }
            set
            {
                if (_ExtraI1 != value)
                {
                    _ExtraI1 = value;
                    NotifyPropertyChanged(nameof(ExtraI1));
                }
            }
        }
        #endregion ExtraI1

        #region ExtraI2

        private int? _ExtraI2;
        [DataMember]
        public int? ExtraI2
        {
            get { return _ExtraI2; }
            set
            {
                if (_ExtraI2 != value)
                {
                    _ExtraI2 = value;
                    NotifyPropertyChanged(nameof(ExtraI2));
                }
            }
        }
        #endregion ExtraI2

        #region ExtraS1
        private string _ExtraS1;
        [DataMember]
        public string ExtraS1
        {
            get { return _ExtraS1; }
            set
            {
                if (_ExtraS1 != value)
                {
                    _ExtraS1 = value;
                    NotifyPropertyChanged(nameof(ExtraS1));
                }
            }
        }
        #endregion

        #region ExtraS2
        private string _ExtraS2;
        [DataMember]
        public string ExtraS2
        {
            get { return _ExtraS2; }
            set
            {
                if (_ExtraS2 != value)
                {
                    _ExtraS2 = value;
                    NotifyPropertyChanged(nameof(ExtraS2));
                }
            }
        }
        #endregion

        /// <summary>Imprime directement le libellé tel que Category + "(" + Comment + ")".
        /// Exception pour Comment contenant RAPPORT qui est remplacé par auto</summary>
        public string FullComment 
        { 
            // The "RAPPORT" test is case-sensitive, and a null or blank comment leaves Category
            // alone. Example: Category "APPORT" with Comment "RAPPORT 12" gives "APPORT(auto)"; a
            // null Category contributes nothing.
            get
            {
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                result.Append(Category);
                string comment = Comment;
                if (comment != null && comment.Contains("RAPPORT"))
                    comment = "auto";
                if (!string.IsNullOrWhiteSpace(comment))
                {
                    result.Append("(").Append(comment).Append(")");
                }
                return result.ToString();
            }
        }

        private string _IsCanceled;
        [DataMember]
        public string IsCanceled
        {
            get { return _IsCanceled; }
            set
            {
                // IsCanceled is held as a string and compared with ordinal string equality before
                // notifying.
                if (value == _IsCanceled)
                    return;
                _IsCanceled = value;
                NotifyPropertyChanged(nameof(IsCanceled));
            }
        }

        private string _ReportNumber;
        [DataMember]
        public string ReportNumber
        {
            get { return _ReportNumber; }
            set
            {
                if (value == _ReportNumber)
                    return;
                _ReportNumber = value;
                NotifyPropertyChanged(nameof(ReportNumber));
            }
        }

        #endregion

        #region BusinessLogic
        public bool IsCashFundScope
        {
            // A scope counts as present only when all bits of its enum value are set in xFlags, so
            // the result depends on how the enum values overlap.
            get { return (xFlags & (int)(ECashBookItemScopeFlag.CashFund)) == (int)(ECashBookItemScopeFlag.CashFund); }
        }

        public bool IsCashBookScope
        {
            get { return (xFlags & (int)(ECashBookItemScopeFlag.CashBook)) == (int)(ECashBookItemScopeFlag.CashBook); }
        }

        public bool IsTransferScope
        {
            get { return (xFlags & (int)(ECashBookItemScopeFlag.Transfer)) == (int)(ECashBookItemScopeFlag.Transfer); }
        }

        public bool IsOutOperation
        {
            get { return (xFlags & (int)(ECashBookItemOperationFlag.Out)) == (int)(ECashBookItemOperationFlag.Out); }
        }

        public bool IsInOperation
        {
            get { return (xFlags & (int)(ECashBookItemOperationFlag.In)) == (int)(ECashBookItemOperationFlag.In); }
        }

        public bool IsCashBookJournal
        {
            // Journal values are separate bits, so the tests are not exclusive: a low nibble of 6
            // makes both IsCashBookJournal and IsCashFundJournal true.
            get { return (xFlags & (JournalNumbers.CashBookJournal)) == (JournalNumbers.CashBookJournal); }
        }

        public bool IsCashFundJournal
        {
            get { return (xFlags & (JournalNumbers.CashFundJournal)) == (JournalNumbers.CashFundJournal); }
        }

        /// <summary>
        /// These fields are mutable statics, so an assignment anywhere changes the bits that every
        /// instance sets and tests.
        /// </summary>
        public class JournalNumbers
        {
            public JournalNumbers()
            {
            }
            public static int CashOutJournal = 1;
            public static int CashBookJournal = 2;
            public static int CashFundJournal = 4;

            //efface les 4 bits du numéro de journal et garde les 12 bits suivants
            public static int ResetMask = 0xFFF0;
        }
        #endregion
    }
}
