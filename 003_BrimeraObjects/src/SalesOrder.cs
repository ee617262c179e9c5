/*
 * Holds a sales order's header data for serialization and data binding, and derives from that data
 * the display strings, totals and status flags that other code reads. Most serialized properties
 * keep a private backing field and call NotifyPropertyChanged only when the value actually
 * changes. Some setters also announce computed properties that depend on them, such as
 * TotalRemainDue, DisplayName, Self, AreSetCompleted and TotalOffSales. Computed properties read
 * the stored values each time they are called and hold no state of their own. Static helpers
 * convert order and receipt numbers to and from numeric barcodes, build a date-stamped alternate
 * id, and pick a display prefix from the global business profile. They also read and write
 * per-level request times, which are stored as newline-separated second offsets in ExtraS1.
 */
using Brimera.ApplicationObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Brimera.Objects
{
    /// <summary>
    /// The DataContract serializer writes only the members marked [DataMember]. Computed properties
    /// such as TotalDueWithTax, DisplayName or StatusDate are not stored and are rebuilt from the
    /// stored values after loading. Properties that have backing fields are serialized through
    /// their setters, so reading an object back runs the same comparison and notification code as a
    /// normal assignment.
    /// </summary>
    [DataContract]
    public class SalesOrder : BaseObject
    {
        public static readonly string FilePrefix = "SO__";

        /// <summary>
        /// Backing fields for the notifying properties below. Each setter returns early when the
        /// value is equal, so no event is raised for a no-op assignment. Writing a field directly
        /// instead of through its property skips that notification.
        /// </summary>
        private string _Group;
        private ObservableCollection<object> _SalesOrderDetails;
        private string _Name;
        private string _AdditionalInfo;
        private string _Information;
        private string _PaymentDetails;
        private string _DataOrigin;
        private string _SalesOrderNumber;
        private string _QuotationNumber;
        private string _ReceiptNumber;
        private string _ProofNumber;
        private string _ReportNumber;
        private string _PM_ReportNumber;
        private string _PU_ReportNumber;
        private ESalesStatus _Status;
        private int? _GuestCount;
        private DateTime? _OrderDate;
        private DateTime? _ReservedDate;
        private int? _ReservationDuration;
        private DateTime? _PlanificationDate;
        private int _OverallSalesOrderSendStatus;
        private DateTime? _SendToPreparationDate;
        private DateTime? _SalesOrderPrintDate;
        private DateTime? _ClosedDate;
        private DateTime? _ArchivedDate;
        private DateTime? _PaymentReceivedDate;
        private decimal _SubTotal;
        private double? _SalesOrderDiscountPercentInfo;
        private decimal _TotalDiscount;
        private decimal _TaxAmount;
        private decimal _TotalDue;
        private decimal _TotalDueWoTax;
        private decimal? _TotalGiftCard;
        private decimal? _TotalOffSale;
        private string _CreateUserLogin;
        private string _ClosedUserLogin;
        private string _ClosedPosMachineName;
        private string _CreatePosMachineName;
        private string _CustomerLogin;
        private Guid? _SalesLocationItemId;
        private string _EditPosMachineName;
        private SalesOrderPayment[] _SalesOrderPayments;
        private TaxLine[] _TaxLines;
        private decimal _TotalPaymentReceived;
        private double _SalesOrderDetailCount;
        private double _SalesOrderDetailCountToSend;
        private string _NegativeReason;
        private int? _ExtraI1;
        private int? _ExtraI2;
        private string _ExtraS1;
        private string _ExtraS2;
        private string _PosMachineReportNumber;
        private string _ExternalFidBalance;
        private int? _SalesOrderNoteCount;
        private string _BillGroupNumber;
        private string _Location;
        private string _SourceOrigin;
        private string _CustomerComment;
        private string _SpecialOfferCode;
        private decimal? _ExtraD1;
        private decimal? _ExtraD2;
        private int? _SetCompletedCount;
        private int? _SetCount;
        private ECartBehaviourFlag _CartBehavioursFlags;

        #region BarCode

        /// <summary>
        /// Turns a three-part order number into a numeric code behind the leading digit 3. The
        /// first part loses its first character and is padded to 2 digits, the second part is
        /// padded to 2 and the third to 7. For example, "C12-3-45" gives the parts "12", "03" and
        /// "0000045", which produce "312030000045". A part already wider than its width is kept
        /// whole, not cut. Null or empty input throws ArgumentNullException, and a number that does
        /// not split into exactly three parts returns null. An empty first part makes Substring
        /// throw.
        /// </summary>
        public static string ComputeNoteBarCode(string salesOrderNumber)
        {
            if (string.IsNullOrEmpty(salesOrderNumber)) throw new ArgumentNullException("salesOrderNumber");
            string[] s = salesOrderNumber.Split('-');
            if (s.Length != 3) return null;
            string num1 = s[0].Substring(1, s[0].Length - 1).PadLeft(2, '0');
            string num2 = s[1].PadLeft(2, '0');
            string num3 = s[2].PadLeft(7, '0');
            string format = string.Empty;
            return string.Format("{0}{1}{2}{3}{4}", "3", num1, num2, num3, format);
        }

        /// <summary>
        /// Accepts only a string of exactly 13 characters that begins with 3, and returns null for
        /// anything else. Characters 2–3, 4–5 and 6–12 are read as the three parts, leading zeros
        /// are trimmed, and the result is rebuilt as "C"+a+"-"+b+"-"+c. The 13th character is not
        /// read. For example, "3120300000450" gives "C12-3-45". An all-zero field trims to an empty
        /// string, so "00" in the first field yields "C-…". The characters are not checked for
        /// being digits.
        /// </summary>
        public static string ParseNoteBarCode(string barcode)
        {
            string result = null;
            if (string.IsNullOrEmpty(barcode)) return result;
            if (barcode.Length != 13) return result;
            string code = barcode.Substring(0, 1);
            if (code != "3") return result;
            string num1 = barcode.Substring(1, 2).TrimStart('0');
            string num2 = barcode.Substring(3, 2).TrimStart('0');
            string num3 = barcode.Substring(5, 7).TrimStart('0');
            result = "C" + num1 + "-" + num2 + "-" + num3;
            return result;
        }

        /// <summary>
        /// Uses the same layout as ComputeNoteBarCode but with the leading digit 6. For example,
        /// "T7-1-300" becomes "07", "01" and "0000300", giving "607010000300". Unlike the note
        /// version, a number that does not split into exactly three parts throws ArgumentException
        /// instead of returning null. Null or empty input throws ArgumentNullException.
        /// </summary>
        public static string ComputeReceiptBarCode(string receiptNumber)
        {
            if (string.IsNullOrEmpty(receiptNumber)) throw new ArgumentNullException("receiptNumber");
            string[] splitNumbers = receiptNumber.Split('-');
            if (splitNumbers.Length != 3) throw new ArgumentException("N° TICKET INCORRECT");
            string num1 = splitNumbers[0].Substring(1, splitNumbers[0].Length - 1).PadLeft(2, '0');
            string num2 = splitNumbers[1].PadLeft(2, '0');
            string num3 = splitNumbers[2].PadLeft(7, '0');
            string format = string.Empty;
            return string.Format("{0}{1}{2}{3}{4}", "6", num1, num2, num3, format);
        }

        /// <summary>
        /// Receipt counterpart of ParseNoteBarCode. It needs 13 characters beginning with 6 and
        /// reads the same fixed positions with leading zeros trimmed. It prefixes "T" instead of
        /// "C" and returns null for any other length or leading character.
        /// </summary>
        public static string ParseReceiptBarCode(string barcode)
        {
            string result = null;
            if (string.IsNullOrEmpty(barcode)) return result;
            if (barcode.Length != 13) return result;
            string code = barcode.Substring(0, 1);
            if (code != "6") return result;
            string num1 = barcode.Substring(1, 2).TrimStart('0');
            string num2 = barcode.Substring(3, 2).TrimStart('0');
            string num3 = barcode.Substring(5, 7).TrimStart('0');
            result = "T" + num1 + "-" + num2 + "-" + num3;
            return result;
        }

        #endregion

        public string Group
        {
            get { return _Group; }
            set
            {
                if (_Group == value) return;
                _Group = value;
                this.NotifyPropertyChanged("Group");
            }
        }

        /// <summary>
        /// Passes CreateDate and Name to the overload below. A null order throws
        /// NullReferenceException before anything is built.
        /// </summary>
        public static string GetSalesOrderAltId(SalesOrder salesOrder)
        {
            return GetSalesOrderAltId(salesOrder.CreateDate, salesOrder.Name);
        }

        /// <summary>
        /// Builds "yyMMddHHmmss-NNN" from the given time and the last three characters of the name
        /// after left-padding it with zeros. Name "7" gives the suffix "007", "1234" gives "234",
        /// and a null or empty name gives "000". Characters are kept as they are, so a non-numeric
        /// name appears unchanged in the suffix. The time is formatted as passed, with no time-zone
        /// conversion.
        /// </summary>
        public static string GetSalesOrderAltId(DateTime createDateTime, string name)
        {
            var tmp = "";
            if (string.IsNullOrEmpty(name))
            {
                tmp = "000";
            }
            else
            {
                tmp = name.PadLeft(3, '0');
                if (tmp.Length > 3)
                {
                    tmp = tmp.Substring(tmp.Length - 3, 3);
                }
            }
            return string.Format("{0:yyMMddHHmmss}-{1}", createDateTime, tmp);
        }

        public bool HasCanceledStatus
        {
            get { return Status == ESalesStatus.Canceled; }
        }

        public bool HasClosedDate
        {
            get { return ClosedDate.HasValue; }
        }

        public bool HasClosedStatus
        {
            get { return Status == ESalesStatus.Closed; }
        }

        public bool IsPaid
        {
            get { return CashInStatus == ECashInStatus.Paid; }
        }

        public bool IsNotPaid
        {
            get { return CashInStatus == ECashInStatus.NotPaid; }
        }

        /// <summary>
        /// True for the Paid, ToCashIn and Archived cash-in states, so it is true whenever IsPaid
        /// is true.
        /// </summary>
        public bool IsCashInStatusArchived
        {
            get
            {
                return CashInStatus == ECashInStatus.Paid || CashInStatus == ECashInStatus.ToCashIn ||
                       CashInStatus == ECashInStatus.Archived;
            }
        }

        /// <summary>
        /// Joins creator and editor as "creator-editor" only when an editor is set and differs from
        /// the creator. For example, "u1" edited by "u2" gives "u1-u2", while an order edited by
        /// its own creator gives "u1". An empty but non-null EditUserLogin passes the null test and
        /// gives "u1-".
        /// </summary>
        public string CreateEditUserLogin
        {
            get
            {
                if (this.EditUserLogin != null && CreateUserLogin != EditUserLogin) return CreateUserLogin + "-" + EditUserLogin; else return CreateUserLogin;
            }
        }

        /// <summary>
        /// Applies the same rule as CreateEditUserLogin, but with the closing user in place of the
        /// editor.
        /// </summary>
        public string CreateCloseUserLogin
        {
            get
            {
                if (this.ClosedUserLogin != null && CreateUserLogin != ClosedUserLogin) return CreateUserLogin + "-" + ClosedUserLogin; else return CreateUserLogin;
            }
        }

        /// <summary>
        /// Divides TotalDue by the guest count as a decimal, so 90 shared by 3 guests shows as 30
        /// in the current culture's currency format. It uses TotalDue, not TotalDueWithTax, so the
        /// tax added when IsWoTax is set is not included. A null or zero count returns null, which
        /// also prevents a division by zero. Negative counts are divided as they are.
        /// </summary>
        public string TotalPerGuestString
        {
            get
            {
                if (GuestCount.HasValue && GuestCount.Value != 0)
                {
                    return string.Format("PAR COUVERT : {0:c}", TotalDue / GuestCount);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Payments received minus the taxed total. With 45.50 due and 50 received it gives 4.50.
        /// It is always the exact negative of TotalRemainDue and goes below zero while the order is
        /// underpaid.
        /// </summary>
        public decimal TotalMonneyBack
        {
            get { return TotalPaymentReceived - TotalDueWithTax; }
        }

        /// <summary>
        /// Taxed total minus payments received. The TotalDue and TotalPaymentReceived setters both
        /// raise a change for this name because it derives from them.
        /// </summary>
        public decimal TotalRemainDue
        {
            get { return TotalDueWithTax - TotalPaymentReceived; }
        }

        /// <summary>
        /// Returns the stored TotalDiscount as is; no sum over detail lines is computed here.
        /// </summary>
        public decimal TotalSalesOrderDetailDiscount
        {
            get { return TotalDiscount; }
        }

        /// <summary>
        /// Returns the date that matches the current status. Started uses OrderDate, falling back
        /// to CreateDate when OrderDate is null. Processing, PendingPayment, PaymentReceived,
        /// Closed and Archived return their own nullable date, which is null until that date has
        /// been set. Any other status, Canceled included, returns CreateDate.
        /// </summary>
        public DateTime? StatusDate
        {
            get
            {
                if (Status == ESalesStatus.Started)
                {
                    return OrderDate ?? CreateDate;
                }
                else if (Status == ESalesStatus.Processing)
                    return SendToPreparationDate;
                else if (Status == ESalesStatus.PendingPayment)
                    return SalesOrderPrintDate;
                else if (Status == ESalesStatus.PaymentReceived)
                    return PaymentReceivedDate;
                else if (Status == ESalesStatus.Closed)
                    return ClosedDate;
                else if (Status == ESalesStatus.Archived)
                    return ArchivedDate;
                else
                    return CreateDate;
            }
        }

        /// <summary>
        /// A positive TotalDiscount is labelled SUPPLEMENT, and zero or a negative value is
        /// labelled REMISE. When a percentage is known it is appended with the P format, which
        /// multiplies by 100, so 0.1 shows as ten percent with two decimals in the current culture.
        /// </summary>
        public string DiscountNameInfo
        {
            get
            {
                if (TotalDiscount > 0.0M)
                {
                    if (SalesOrderDiscountPercentInfo.HasValue)
                        return string.Format("SUPPLEMENT {0:P}", SalesOrderDiscountPercentInfo.Value);
                    else
                        return string.Format("SUPPLEMENT");
                }
                else
                {
                    if (SalesOrderDiscountPercentInfo.HasValue)
                        return string.Format("REMISE {0:P}", SalesOrderDiscountPercentInfo.Value);
                    else
                        return string.Format("REMISE");
                }
            }
        }

        /// <summary>
        /// The "0.00" custom format always shows two decimals in the current culture, so 3.5
        /// becomes "3.50".
        /// </summary>
        public string SubTotalString
        {
            get
            {
                return string.Format("{0:0.00}", this.SubTotal);
            }
        }

        public string TotalDueString
        {
            get
            {
                return string.Format("{0:0.00}", this.TotalDue);
            }
        }

        /// <summary>
        /// When IsWoTax is set, TaxAmount is added to TotalDue; otherwise TotalDue is returned
        /// unchanged. For example, a TotalDue of 100 with a TaxAmount of 20 gives 120 only when
        /// IsWoTax is true. TotalMonneyBack, TotalRemainDue and TotalDueWithTaxString all build on
        /// this value.
        /// </summary>
        public decimal TotalDueWithTax
        {
            get
            {
                if (IsWoTax)
                {
                    return TotalDue + TaxAmount;
                }
                else
                {
                    return TotalDue;
                }
            }
        }

        public string TotalDueWithTaxString
        {
            get
            {
                return string.Format("{0:0.00}", this.TotalDueWithTax);
            }
        }

        /// <summary>
        /// Picks the most recent actor first: the closing user, then the editor, then the creator.
        /// The ?? operator skips only null, so an empty string stops the chain.
        /// ActualPosMachineName below follows the same order.
        /// </summary>
        public string ActualUserLogin
        {
            get { return ClosedUserLogin ?? EditUserLogin ?? CreateUserLogin; }
        }

        public string ActualPosMachineName
        {
            get { return ClosedPosMachineName ?? EditPosMachineName ?? CreatePosMachineName; }
        }

        /// <summary>
        /// ClosedDate once it is set, otherwise CreateDate. Because CreateDate is not nullable, the
        /// result is never null.
        /// </summary>
        public DateTime ActualDate
        {
            get { return ClosedDate ?? CreateDate; }
        }

        public string ActualNumber
        {
            get
            {
                return GetActualNumber();
            }
        }

        /// <summary>
        /// Returns the first non-empty value among ReceiptNumber, SalesOrderNumber and
        /// CustomerAccountTransactionNumber, and otherwise falls back to Name, even if Name is
        /// null. Unlike ActualUserLogin, empty strings are skipped here, not only nulls.
        /// </summary>
        public string GetActualNumber()
        {
            if (!string.IsNullOrEmpty(ReceiptNumber)) return ReceiptNumber;
            else if (!string.IsNullOrEmpty(SalesOrderNumber)) return SalesOrderNumber;
            else if (!string.IsNullOrEmpty(CustomerAccountTransactionNumber)) return CustomerAccountTransactionNumber;
            return Name;
        }

        /// <summary>
        /// Concatenates PrefixName and Name. For example, sales type code "SP" with name "12" gives
        /// "Table 12". The Name setter raises a change for this property.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return PrefixName + Name;
            }
        }

        public string PrefixName
        {
            get
            {
                return GetPrefixName(SalesOrderType, SalesTypeCode, SalesTypeName);
            }
        }

        /// <summary>
        /// Reads the global SystemConfig.BusinessProfil on every call, so the same order can get a
        /// different prefix if the profile changes. Under BarQuick the sales type name plus a space
        /// is used, so a null name gives " ". Under other profiles each known code maps to a fixed
        /// prefix, and any other code, "LIM" included, gives "". SalesOrderType "Regroupement"
        /// yields "FACTURE " in both branches and takes precedence over the code.
        /// </summary>
        public static string GetPrefixName(string salesOrderType, string salesTypeCode, string salesTypeName)
        {
            if (SystemConfig.BusinessProfil == EBusinessProfil.BarQuick)
            {
                if (salesOrderType == "Regroupement") return "FACTURE ";
                else return salesTypeName + " ";
            }
            else
            {
                if (salesOrderType == "Regroupement") return "FACTURE ";
                else if (salesTypeCode == "SP") return "Table ";
                else if (salesTypeCode == "EMP") return "EMP ";
                else if (salesTypeCode == "BAR") return "BAR ";
                else if (salesTypeCode == "LIV") return "LIV ";
                else if (salesTypeCode == "DIR") return "CMD ";
                else if (salesTypeCode == "TER") return "TER ";
                else if (salesTypeCode == "WEB") return "WEB ";
                else return "";
            }
        }

        public string DisplayOrderableName
        {
            get { return PrefixName + OrderableName; }
        }

        /// <summary>
        /// Left-pads Name to 10 characters, so "12" becomes "0000000012". As a result, ordinal
        /// comparison of numeric names up to ten digits follows numeric order. Longer names are
        /// returned unchanged, and a null Name throws.
        /// </summary>
        public string OrderableName
        {
            get { return Name.PadLeft(10, '0'); }
        }

        /// <summary>
        /// Adds the receipt number in brackets only when it is not blank, for example "Table 12
        /// (T1-2-3)".
        /// </summary>
        public string DisplayNameReceiptNumber
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ReceiptNumber))
                {
                    return DisplayName;
                }
                else
                {
                    return string.Format("{0} ({1})", DisplayName, ReceiptNumber);
                }
            }
        }

        /// <summary>
        /// Shows the guest count only when it is positive, as in "Table 12 / 4 Cv". Zero, negative
        /// or null counts give DisplayName alone, unlike DisplayGuestCount, which also shows
        /// negative counts.
        /// </summary>
        public string NameGuestCountString
        {
            get
            {
                if (GuestCount.HasValue && GuestCount.Value > 0)
                {
                    return string.Format("{0} / {1} Cv", DisplayName, GuestCount.Value);
                }
                else
                {
                    return DisplayName;
                }
            }
        }

        /// <summary>
        /// True when either negative-order flag is set or a cancellation date exists. Status and
        /// IsCancelled are not consulted.
        /// </summary>
        public bool IsCanceledByNegative
        {
            get { return (IsNegativeSalesOrder || IsNegativeSalesOrderCreated) || CanceledDate.HasValue; }
        }

        /// <summary>
        /// Prefers the planned date and falls back to the send-to-preparation date.
        /// KitchenDisplayDate below uses the opposite order, so the two differ only when both dates
        /// are set.
        /// </summary>
        public DateTime? CurrentDate
        {
            get
            {
                return PlanificationDate ?? SendToPreparationDate;
            }
        }

        public DateTime? KitchenDisplayDate
        {
            get
            {
                return SendToPreparationDate ?? PlanificationDate;
            }
        }

        /// <summary>
        /// True when the order was sent to preparation without a planned date.
        /// </summary>
        public bool IsAsap
        {
            get
            {
                return SendToPreparationDate != null && PlanificationDate == null;
            }
        }

        /// <summary>
        /// Returns the instance itself. The OverallSalesOrderSendStatus setter raises a change for
        /// Self, so a binding to the whole object is re-evaluated when the send status changes.
        /// </summary>
        public SalesOrder Self { get { return this; } }

        /// <summary>
        /// Compares the stored int with ESalesOrderSendStatus.Done cast to int.
        /// </summary>
        public bool IsDone
        {
            get { return OverallSalesOrderSendStatus == (int)ESalesOrderSendStatus.Done; }
        }

        /// <summary>
        /// Adds "s" when the absolute count is above one, so 3 gives "/ 3 Cvs" and -2 gives "/ -2
        /// Cvs". Zero or null gives an empty string.
        /// </summary>
        public string DisplayGuestCount
        {
            get
            {
                if (GuestCount.HasValue && GuestCount.Value != 0)
                {
                    return string.Format("/ {0} Cv{1}", GuestCount.Value, Math.Abs(GuestCount.Value) > 1 ? "s" : "");
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Cancellation takes precedence over loss. Both show AdditionalInfo after their label;
        /// otherwise PaymentDetails is returned as stored.
        /// </summary>
        public string DisplayPaymentDetails
        {
            get
            {
                if (CanceledDate != null)
                {
                    return string.Format("ANNULE : {0}", AdditionalInfo);
                }
                else if (IsLost)
                {
                    return string.Format("PERTE : {0}", AdditionalInfo);
                }
                else
                {
                    return PaymentDetails;
                }
            }
        }

        /// <summary>
        /// True only when Name is exactly two integers joined by a single hyphen, such as "12-3".
        /// Names like "12-3-4" or "A-3" give false. A null Name throws on Split.
        /// </summary>
        public bool IsDefaultDirName
        {
            get
            {
                var tmps = Name.Split('-');
                var num1 = 0; 
                var num2 = 0;
                if (tmps.Length == 2 && int.TryParse(tmps[0], out num1) && int.TryParse(tmps[1], out num2))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Has no equality check, so every assignment raises a change, even reassigning the same
        /// collection. Items added to or removed from the collection are reported by the
        /// collection's own events, not by this property.
        /// </summary>
        public ObservableCollection<object> SalesOrderDetails
        {
            get { return _SalesOrderDetails; }
            set
            {
                _SalesOrderDetails = value;
                this.NotifyPropertyChanged("SalesOrderDetails");
            }
        }

        /// <summary>
        /// False only when there are details, none are left to send, and a send status other than
        /// None is recorded. For example, 5 details with 0 to send and status Done give false. With
        /// 0 details, or with nothing to send but status None, it gives true. Both counts are
        /// doubles compared to exactly zero.
        /// </summary>
        public bool HasItemToSend
        {
            get { return !(this.SalesOrderDetailCountToSend == 0 && SalesOrderDetailCount != 0) || OverallSalesOrderSendStatus == (int)ESalesOrderSendStatus.None; }
        }

        public bool IsProofCreated
        {
            get
            {
                return !string.IsNullOrEmpty(ProofNumber);
            }
        }

        /// <summary>
        /// Returns false when any one of IsCancelled, CanceledDate, IsLost or
        /// IsNegativeSalesOrderCreated marks the order; Status itself is not consulted.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                if (IsCancelled || CanceledDate != null || IsLost || IsNegativeSalesOrderCreated) return false;
                else return true;
            }
        }

        /// <summary>
        /// An empty or null SourceOrigin is shown as "Caisse". IsLocalOrigin and IsPlatformOrigin
        /// below use the same emptiness test and are exact complements.
        /// </summary>
        public string DisplaySourceOrigin
        {
            get
            {
                if (string.IsNullOrEmpty(SourceOrigin))
                {
                    return "Caisse";
                }
                else
                {
                    return SourceOrigin;
                }
            }
        }

        public bool IsLocalOrigin
        {
            get
            {
                return string.IsNullOrEmpty(SourceOrigin);
            }
        }

        public bool IsPlatformOrigin
        {
            get
            {
                return !string.IsNullOrEmpty(SourceOrigin);
            }
        }

        /// <summary>
        /// Reads xFlags, cast to ESalesOrderFlags, through SalesOrderFlagsHelper.Pms; no other
        /// field is involved.
        /// </summary>
        public bool HasPmsConnection
        {
            get
            {
                return SalesOrderFlagsHelper.Pms((ESalesOrderFlags)this.xFlags);
            }
        }

        /// <summary>
        /// Returns "Caisse" for an empty source. For any other source it returns the creating
        /// user's name, not the source string itself.
        /// </summary>
        public static string GetRealSourceOrigin(string sourceOrigin, string createUserName)
        {
            if (string.IsNullOrEmpty(sourceOrigin))
            {
                return "Caisse";
            }
            else
            {
                return createUserName;
            }
        }

        /// <summary>
        /// Level 0 is the send-to-preparation time itself. Higher levels read entry [level] of the
        /// newline-separated list and add it as seconds. For example, "\n120\n300" at level 2 gives
        /// the send time plus 300 seconds. The result is null when there is no send time, no list,
        /// the list is too short, or the entry is not an integer, for instance an empty
        /// placeholder.
        /// </summary>
        public static DateTime? GetRequestDate(DateTime? sendToPreparationDate, string requestLevelDates, int level)
        {
            if (sendToPreparationDate != null)
            {
                if (level == 0)
                {
                    return sendToPreparationDate;
                }
                else
                {
                    if (!string.IsNullOrEmpty(requestLevelDates))
                    {
                        var tmps = requestLevelDates.Split('\n');
                        if (tmps.Length > level)
                        {
                            int tmpval;
                            if (int.TryParse(tmps[level], out tmpval))
                            {
                                return sendToPreparationDate.Value.AddSeconds(tmpval);
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Records the request time for one level as whole seconds after the send time, truncated
        /// by the int cast. The list is padded with empty entries up to the level, and an entry is
        /// filled only while it is empty, so the first recorded time for a level is kept. For
        /// example, "\n120" at level 3 with a request 450.7 seconds after sending gives
        /// "\n120\n\n450". The method returns null when there is no send time.
        /// </summary>
        public static string ComputeRequestLevelDates(DateTime? sendToPreparationDate, string requestLevelDates, int level, DateTime requestDate)
        {
            if (sendToPreparationDate != null)
            {
                var tmps = new List<string>();
                if (!string.IsNullOrEmpty(requestLevelDates))
                {
                    var tmpss = requestLevelDates.Split('\n');
                    if (tmpss.Length > 0)
                    {
                        tmps.AddRange(tmpss);
                    }
                }
                int tmpval = (int)(requestDate - sendToPreparationDate.Value).TotalSeconds;
                if (tmps.Count <= level)
                {
                    do
                    {
                        tmps.Add(string.Empty);
                    } while (tmps.Count <= level);
                }
                if (string.IsNullOrEmpty(tmps[level])) tmps[level] = tmpval.ToString();
                return string.Join("\n", tmps.ToArray());

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Plain auto-properties like this one store the value without any change notification.
        /// </summary>
        [DataMember]
        public Guid SalesOrderId { get; set; }

        [DataMember]
        public int? ArchiveYear { get; set; }

        [DataMember]
        public int? ArchiveMonth { get; set; }

        /// <summary>
        /// Besides Name, the setter announces DisplayName, the only derived name it reports.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name == value) return;
                _Name = value;
                this.NotifyPropertyChanged("Name");
                this.NotifyPropertyChanged("DisplayName");
            }
        }

        [DataMember]
        public string AdditionalInfo
        {
            get { return _AdditionalInfo; }
            set
            {
                if (_AdditionalInfo == value) return;
                _AdditionalInfo = value;
                this.NotifyPropertyChanged("AdditionalInfo");
            }
        }

        [DataMember]
        public string Information
        {
            get { return _Information; }
            set
            {
                if (_Information == value) return;
                _Information = value;
                this.NotifyPropertyChanged("Information");
            }
        }

        /// <summary>
        /// Appends a newline before the customer comment even when Information is blank, so the
        /// result can start with a line break. Blank parts are skipped, and an empty string is
        /// returned when both are blank.
        /// </summary>
        public string InformationAndCustomerComment
        {
            get
            {
                var result = string.Empty;
                if (!string.IsNullOrWhiteSpace(Information)) result += Information;
                if (!string.IsNullOrWhiteSpace(CustomerComment))
                {
                    result += Environment.NewLine;
                    result += CustomerComment;
                }
                return result;
            }
        }

        [DataMember]
        public string CashInCashDrawerCode { get; set; }

        [DataMember]
        public Guid? CustomerId { get; set; }

        [DataMember]
        public int DayPart { get; set; }

        [DataMember]
        public string PaymentDetails
        {
            get { return _PaymentDetails; }
            set
            {
                if (_PaymentDetails == value) return;
                _PaymentDetails = value;
                this.NotifyPropertyChanged("PaymentDetails");
            }
        }

        [DataMember]
        public string DataOrigin
        {
            get { return _DataOrigin; }
            set
            {
                if (_DataOrigin == value) return;
                _DataOrigin = value;
                this.NotifyPropertyChanged("DataOrigin");
            }
        }

        [DataMember]
        public string SalesOrderNumber
        {
            get { return _SalesOrderNumber; }
            set
            {
                if (_SalesOrderNumber == value) return;
                _SalesOrderNumber = value;
                this.NotifyPropertyChanged("SalesOrderNumber");
            }
        }

        [DataMember]
        public string QuotationNumber
        {
            get { return _QuotationNumber; }
            set
            {
                if (_QuotationNumber == value) return;
                _QuotationNumber = value;
                this.NotifyPropertyChanged("QuotationNumber");
            }
        }

        [DataMember]
        public DateTime? QuotationDate { get; set; }

        [DataMember]
        public int? QuotationDurationInDays { get; set; }

        [DataMember]
        public string ReceiptNumber
        {
            get { return _ReceiptNumber; }
            set
            {
                if (_ReceiptNumber == value) return;
                _ReceiptNumber = value;
                this.NotifyPropertyChanged("ReceiptNumber");
            }
        }

        [DataMember]
        public string ProofNumber
        {
            get { return _ProofNumber; }
            set
            {
                if (_ProofNumber == value) return;
                _ProofNumber = value;
                this.NotifyPropertyChanged("ProofNumber");
            }
        }

        [DataMember]
        public string ReportNumber
        {
            get { return _ReportNumber; }
            set
            {
                if (_ReportNumber == value) return;
                _ReportNumber = value;
                this.NotifyPropertyChanged("ReportNumber");
            }
        }

        [DataMember]
        public string PM_ReportNumber
        {
            get { return _PM_ReportNumber; }
            set
            {
                if (_PM_ReportNumber == value) return;
                _PM_ReportNumber = value;
                this.NotifyPropertyChanged("PM_ReportNumber");
            }
        }

        [DataMember]
        public string PU_ReportNumber
        {
            get { return _PU_ReportNumber; }
            set
            {
                if (_PU_ReportNumber == value) return;
                _PU_ReportNumber = value;
                this.NotifyPropertyChanged("PU_ReportNumber");
            }
        }

        [DataMember]
        public bool IsBillPrinted { get; set; }

        [DataMember]
        public string FiscalPosMachineName { get; set; }

        [DataMember]
        public ESalesStatus Status
        {
            get { return _Status; }
            set
            {
                if (_Status == value) return;
                _Status = value;
                this.NotifyPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Integer view of Status. The enum cast accepts any int without a range check, and setting
        /// it goes through the Status setter, so a notification fires. CashInStatusValue works the
        /// same way, but CashInStatus itself raises no notification.
        /// </summary>
        public int StatusValue
        {
            get { return (int)Status; }
            set { Status = (ESalesStatus)value; }
        }

        [DataMember]
        public int? GuestCount
        {
            get { return _GuestCount; }
            set
            {
                if (_GuestCount == value) return;
                _GuestCount = value;
                this.NotifyPropertyChanged("GuestCount");
            }
        }

        [DataMember]
        public DateTime? OrderDate
        {
            get { return _OrderDate; }
            set
            {
                if (_OrderDate == value) return;
                _OrderDate = value;
                this.NotifyPropertyChanged("OrderDate");
            }
        }

        /// <summary>
        /// True once OrderDate is set, except for customer account transactions.
        /// </summary>
        public bool IsSalesOrderValidated
        {
            get { return OrderDate.HasValue && !IsCustomerAccountTransaction; }
        }

        [DataMember]
        public int xFlags { get; set; }

        [DataMember]
        public int OrderStatus { get; set; }

        [DataMember]
        public DateTime? ReservedDate
        {
            get { return _ReservedDate; }
            set
            {
                if (_ReservedDate == value) return;
                _ReservedDate = value;
                this.NotifyPropertyChanged("ReservedDate");
            }
        }

        [DataMember]
        public int? ReservationDuration
        {
            get { return _ReservationDuration; }
            set
            {
                if (_ReservationDuration == value) return;
                _ReservationDuration = value;
                this.NotifyPropertyChanged("ReservationDuration");
            }
        }

        [DataMember]
        public DateTime? PlanificationDate
        {
            get { return _PlanificationDate; }
            set
            {
                if (_PlanificationDate == value) return;
                _PlanificationDate = value;
                this.NotifyPropertyChanged("PlanificationDate");
            }
        }

        /// <summary>
        /// Also raises a change for Self, so bindings to the whole order refresh along with IsDone
        /// and HasItemToSend consumers.
        /// </summary>
        [DataMember]
        public int OverallSalesOrderSendStatus
        {
            get { return _OverallSalesOrderSendStatus; }
            set
            {
                if (_OverallSalesOrderSendStatus == value) return;
                _OverallSalesOrderSendStatus = value;
                this.NotifyPropertyChanged("OverallSalesOrderSendStatus");
                this.NotifyPropertyChanged("Self");
            }
        }

        [DataMember]
        public int CurrentLevelToSend { get; set; }

        /// <summary>
        /// Level 0 shows as "D", and any other level as "N" plus the number, so 3 gives "N3".
        /// </summary>
        public string LastRequesteLevelToString
        {
            get
            {
                if (CurrentLevelToSend == 0) return "D";
                else return string.Format("N{0}", CurrentLevelToSend);
            }
        }

        [DataMember]
        public int CurrentLevelSendStatus { get; set; }

        [DataMember]
        public int? NextLevelToSend { get; set; }

        [DataMember]
        public DateTime? ShippedDate { get; set; }

        [DataMember]
        public DateTime? SendToPreparationDate
        {
            get { return _SendToPreparationDate; }
            set
            {
                if (_SendToPreparationDate == value) return;
                _SendToPreparationDate = value;
                this.NotifyPropertyChanged("SendToPreparationDate");
            }
        }

        [DataMember]
        public DateTime? SalesOrderPrintDate
        {
            get { return _SalesOrderPrintDate; }
            set
            {
                if (_SalesOrderPrintDate == value) return;
                _SalesOrderPrintDate = value;
                this.NotifyPropertyChanged("SalesOrderPrintDate");
            }
        }

        [DataMember]
        public DateTime? ClosedDate
        {
            get { return _ClosedDate; }
            set
            {
                if (_ClosedDate == value) return;
                _ClosedDate = value;
                this.NotifyPropertyChanged("ClosedDate");
            }
        }

        [DataMember]
        public DateTime? ArchivedDate
        {
            get { return _ArchivedDate; }
            set
            {
                if (_ArchivedDate == value) return;
                _ArchivedDate = value;
                this.NotifyPropertyChanged("ArchivedDate");
            }
        }

        [DataMember]
        public DateTime? PaymentReceivedDate
        {
            get { return _PaymentReceivedDate; }
            set
            {
                if (_PaymentReceivedDate == value) return;
                _PaymentReceivedDate = value;
                this.NotifyPropertyChanged("PaymentReceivedDate");
            }
        }

        [DataMember]
        public decimal SubTotal
        {
            get { return _SubTotal; }
            set
            {
                if (_SubTotal == value) return;
                _SubTotal = value;
                this.NotifyPropertyChanged("SubTotal");
            }
        }

        [DataMember]
        public double? SalesOrderDiscountPercentInfo
        {
            get { return _SalesOrderDiscountPercentInfo; }
            set
            {
                if (_SalesOrderDiscountPercentInfo == value) return;
                _SalesOrderDiscountPercentInfo = value;
                this.NotifyPropertyChanged("SalesOrderDiscountPercentInfo");
            }
        }

        [DataMember]
        public decimal TotalDiscount
        {
            get { return _TotalDiscount; }
            set
            {
                if (_TotalDiscount == value) return;
                _TotalDiscount = value;
                this.NotifyPropertyChanged("TotalDiscount");
            }
        }

        [DataMember]
        public decimal TaxAmount
        {
            get { return _TaxAmount; }
            set
            {
                if (_TaxAmount == value) return;
                _TaxAmount = value;
                this.NotifyPropertyChanged("TaxAmount");
            }
        }

        /// <summary>
        /// Also raises TotalRemainDue, which is derived from this total through TotalDueWithTax.
        /// </summary>
        [DataMember]
        public decimal TotalDue
        {
            get { return _TotalDue; }
            set
            {
                if (_TotalDue == value) return;
                _TotalDue = value;
                this.NotifyPropertyChanged("TotalDue");
                this.NotifyPropertyChanged("TotalRemainDue");
            }
        }

        [DataMember]
        public decimal TotalDueWoTax
        {
            get { return _TotalDueWoTax; }
            set
            {
                if (_TotalDueWoTax == value) return;
                _TotalDueWoTax = value;
                this.NotifyPropertyChanged("TotalDueWoTax");
            }
        }

        [DataMember]
        public decimal? TotalGiftCard
        {
            get { return _TotalGiftCard; }
            set
            {
                if (_TotalGiftCard == value) return;
                _TotalGiftCard = value;
                this.NotifyPropertyChanged("TotalGiftCard");
            }
        }

        [DataMember]
        public decimal? TotalOffSale
        {
            get { return _TotalOffSale; }
            set
            {
                if (_TotalOffSale == value) return;
                _TotalOffSale = value;
                this.NotifyPropertyChanged("TotalOffSale");
            }
        }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public DateTime ModifiedDate { get; set; }

        [DataMember]
        public DateTime xModifiedDate { get; set; }

        [DataMember]
        public string CreateUserLogin
        {
            get { return _CreateUserLogin; }
            set
            {
                if (_CreateUserLogin == value) return;
                _CreateUserLogin = value;
                this.NotifyPropertyChanged("CreateUserLogin");
            }
        }

        [DataMember]
        public string ClosedUserLogin
        {
            get { return _ClosedUserLogin; }
            set
            {
                if (_ClosedUserLogin == value) return;
                _ClosedUserLogin = value;
                this.NotifyPropertyChanged("ClosedUserLogin");
            }
        }

        [DataMember]
        public string ClosedPosMachineName
        {
            get { return _ClosedPosMachineName; }
            set
            {
                if (_ClosedPosMachineName == value) return;
                _ClosedPosMachineName = value;
                this.NotifyPropertyChanged("ClosedPosMachineName");
            }
        }

        [DataMember]
        public string CreatePosMachineName
        {
            get { return _CreatePosMachineName; }
            set
            {
                if (_CreatePosMachineName == value) return;
                _CreatePosMachineName = value;
                this.NotifyPropertyChanged("CreatePosMachineName");
            }
        }

        [DataMember]
        public string CustomerLogin
        {
            get { return _CustomerLogin; }
            set
            {
                if (_CustomerLogin == value) return;
                _CustomerLogin = value;
                this.NotifyPropertyChanged("CustomerLogin");
            }
        }

        /// <summary>
        /// Joins login and information with a hyphen when both are non-empty, for example
        /// "u1-note". It returns whichever one is non-empty when only one is, and null when both
        /// are empty.
        /// </summary>
        public string CustomerLoginInformation
        {
            get
            {
                if (!string.IsNullOrEmpty(CustomerLogin) && !string.IsNullOrEmpty(Information))
                    return CustomerLogin + "-" + Information;
                else if (!string.IsNullOrEmpty(CustomerLogin))
                    return CustomerLogin;
                else if (!string.IsNullOrEmpty(Information))
                    return Information;
                else
                    return null;
            }
        }

        [DataMember]
        public Guid? SalesLocationItemId
        {
            get { return _SalesLocationItemId; }
            set
            {
                if (_SalesLocationItemId == value) return;
                _SalesLocationItemId = value;
                this.NotifyPropertyChanged("SalesLocationItemId");
            }
        }

        [DataMember]
        public DateTime? BeginEditDate { get; set; }

        [DataMember]
        public string EditPosMachineName
        {
            get { return _EditPosMachineName; }
            set
            {
                if (_EditPosMachineName == value) return;
                _EditPosMachineName = value;
                this.NotifyPropertyChanged("EditPosMachineName");
            }
        }

        [DataMember]
        public DateTime? CanceledDate { get; set; }

        [DataMember]
        public string CustomerAccountTransactionNumber { get; set; }

        [DataMember]
        public bool IsNegativeSalesOrderCreated { get; set; }

        [DataMember]
        public bool IsNegativeSalesOrder { get; set; }

        [DataMember]
        public string EditUserLogin { get; set; }

        [DataMember]
        public int LevelCount { get; set; }

        [DataMember]
        public int LevelMode { get; set; }

        /// <summary>
        /// Level mode 0 counts as level sales; every other value does not.
        /// </summary>
        public bool IsLevelSales
        {
            get { return this.LevelMode == 0; }
        }

        [DataMember]
        public string SalesTypeName { get; set; }

        [DataMember]
        public string SalesTypeCode { get; set; }

        /// <summary>
        /// Has no equality check, so every assignment notifies. The array's contents are not
        /// observed.
        /// </summary>
        [DataMember]
        public SalesOrderPayment[] SalesOrderPayments
        {
            get { return _SalesOrderPayments; }
            set
            {
                _SalesOrderPayments = value;
                this.NotifyPropertyChanged("SalesOrderPayments");
            }
        }

        /// <summary>
        /// Compares array references only, so a new array with the same lines still notifies.
        /// </summary>
        [DataMember]
        public TaxLine[] TaxLines
        {
            get { return _TaxLines; }
            set
            {
                if (_TaxLines == value) return;
                _TaxLines = value;
                this.NotifyPropertyChanged("TaxLines");
            }
        }

        /// <summary>
        /// Also raises TotalRemainDue, which subtracts this value from the taxed total.
        /// </summary>
        [DataMember]
        public decimal TotalPaymentReceived
        {
            get { return _TotalPaymentReceived; }
            set
            {
                if (_TotalPaymentReceived == value) return;
                _TotalPaymentReceived = value;
                this.NotifyPropertyChanged("TotalPaymentReceived");
                this.NotifyPropertyChanged("TotalRemainDue");
            }
        }

        [DataMember]
        public double SalesOrderDetailCount
        {
            get { return _SalesOrderDetailCount; }
            set
            {
                if (_SalesOrderDetailCount == value) return;
                _SalesOrderDetailCount = value;
                this.NotifyPropertyChanged("SalesOrderDetailCount");
            }
        }

        [DataMember]
        public bool IsProductGuestCount { get; set; }

        [DataMember]
        public double SalesOrderDetailCountToSend
        {
            get { return _SalesOrderDetailCountToSend; }
            set
            {
                if (_SalesOrderDetailCountToSend == value) return;
                _SalesOrderDetailCountToSend = value;
                this.NotifyPropertyChanged("SalesOrderDetailCountToSend");
            }
        }

        [DataMember]
        public bool IsCancelled { get; set; }

        [DataMember]
        public bool IsLost { get; set; }

        [DataMember]
        public ECashInStatus CashInStatus { get; set; }

        public int CashInStatusValue
        {
            get { return (int)CashInStatus; }
            set { CashInStatus = (ECashInStatus)value; }
        }

        [DataMember]
        public bool IsOffline { get; set; }

        [DataMember]
        public string BusinessEntityBrimeraCode { get; set; }

        [DataMember]
        public bool IsWoTax { get; set; }

        [DataMember]
        public string NegativeReason
        {
            get { return _NegativeReason; }
            set
            {
                if (_NegativeReason == value) return;
                _NegativeReason = value;
                this.NotifyPropertyChanged("NegativeReason");
            }
        }

        [DataMember]
        public string SoftwareIdentidy { get; set; }

        [DataMember]
        public string SoftwareVersion { get; set; }

        [DataMember]
        public Guid? BusinessEntityHeaderId { get; set; }

        [DataMember]
        public string AffectedUserLogin { get; set; }

        [DataMember]
        public string SalesOrderType { get; set; }

        [DataMember]
        public string DocumentType { get; set; }

        [DataMember]
        public int? SalesOrderReceiptPrintCount { get; set; }

        [DataMember]
        public int SalesOrderDetailLineCount { get; set; }

        [DataMember]
        public string DigitalSignature { get; set; }

        [DataMember]
        public bool IsFirstDigitalSignature { get; set; }

        [DataMember]
        public int ShippingStatus { get; set; }

        [DataMember]
        public int UserSalesOrderStatus { get; set; }

        [DataMember]
        public Guid? SalesOrderIdOrigin { get; set; }

        [DataMember]
        public string RefData { get; set; }

        [DataMember]
        public string TaxDetails { get; set; }

        [DataMember]
        public int? ProofPartCount { get; set; }

        [DataMember]
        public bool IsFlushed { get; set; }

        [DataMember]
        public bool IsCustomerAccountTransaction { get; set; }

        [DataMember]
        public int? ExtraI1
        {
            get { return _ExtraI1; }
            set
            {
                if (_ExtraI1 == value) return;
                _ExtraI1 = value;
                this.NotifyPropertyChanged("ExtraI1");
            }
        }

        [DataMember]
        public int? ExtraI2
        {
            get { return _ExtraI2; }
            set
            {
                if (_ExtraI2 == value) return;
                _ExtraI2 = value;
                this.NotifyPropertyChanged("ExtraI2");
            }
        }

        [DataMember]
        public string ExtraS1
        {
            get { return _ExtraS1; }
            set
            {
                if (_ExtraS1 == value) return;
                _ExtraS1 = value;
                this.NotifyPropertyChanged("ExtraS1");
            }
        }

        /// <summary>
        /// Alias for ExtraS1, which holds the newline-separated second offsets read by
        /// GetRequestDate and built by ComputeRequestLevelDates. Change events carry the name
        /// ExtraS1, not RequestLevelDates.
        /// </summary>
        public string RequestLevelDates
        {
            get { return ExtraS1; }
            set { ExtraS1 = value; }
        }

        /// <summary>
        /// Applies the static GetRequestDate to this order's SendToPreparationDate and
        /// RequestLevelDates.
        /// </summary>
        public DateTime? GetRequestDate(int level)
        {
            return GetRequestDate(SendToPreparationDate, RequestLevelDates, level);
        }

        [DataMember]
        public string ExtraS2
        {
            get { return _ExtraS2; }
            set
            {
                if (_ExtraS2 == value) return;
                _ExtraS2 = value;
                this.NotifyPropertyChanged("ExtraS2");
            }
        }

        [DataMember]
        public string PosMachineReportNumber
        {
            get { return _PosMachineReportNumber; }
            set
            {
                if (_PosMachineReportNumber == value) return;
                _PosMachineReportNumber = value;
                this.NotifyPropertyChanged("PosMachineReportNumber");
            }
        }

        [DataMember]
        public string ExternalFidBalance
        {
            get { return _ExternalFidBalance; }
            set
            {
                if (_ExternalFidBalance == value) return;
                _ExternalFidBalance = value;
                this.NotifyPropertyChanged("ExternalFidBalance");
            }
        }

        [DataMember]
        public int? SalesOrderNoteCount
        {
            get { return _SalesOrderNoteCount; }
            set
            {
                if (_SalesOrderNoteCount == value) return;
                _SalesOrderNoteCount = value;
                this.NotifyPropertyChanged("SalesOrderNoteCount");
            }
        }

        /// <summary>
        /// Treats both "DIR" and "LIM" codes as direct sales; IsLimonadeSales below matches only
        /// "LIM".
        /// </summary>
        public bool IsDirectSales
        {
            get { return SalesTypeCode == "DIR" || SalesTypeCode == "LIM"; }
        }

        public bool IsLimonadeSales
        {
            get { return SalesTypeCode == "LIM"; }
        }

        [DataMember]
        public string BillGroupNumber
        {
            get { return _BillGroupNumber; }
            set
            {
                if (_BillGroupNumber == value) return;
                _BillGroupNumber = value;
                this.NotifyPropertyChanged("BillGroupNumber");
            }
        }

        [DataMember]
        public string Location
        {
            get { return _Location; }
            set
            {
                if (_Location == value) return;
                _Location = value;
                this.NotifyPropertyChanged("Location");
            }
        }

        [DataMember]
        public string SourceOrigin
        {
            get { return _SourceOrigin; }
            set
            {
                if (_SourceOrigin == value) return;
                _SourceOrigin = value;
                this.NotifyPropertyChanged("SourceOrigin");
            }
        }

        /// <summary>
        /// For code "DIR" the result is Name alone. Any other code appends the creation time as
        /// HHmmss, so name "12" created at 14:05:09 gives "12-140509".
        /// </summary>
        public string CustomerOrderNumber
        {
            get
            {
                var sb = new StringBuilder();
                if (SalesTypeCode == "DIR") sb.Append(Name);
                else sb.Append(Name + "-").Append(CreateDate.ToString("HHmmss"));
                return sb.ToString();
            }
        }

        [DataMember]
        public string CustomerComment
        {
            get { return _CustomerComment; }
            set
            {
                if (_CustomerComment == value) return;
                _CustomerComment = value;
                this.NotifyPropertyChanged("CustomerComment");
            }
        }

        [DataMember]
        public string SpecialOfferCode
        {
            get { return _SpecialOfferCode; }
            set
            {
                if (_SpecialOfferCode == value) return;
                _SpecialOfferCode = value;
                this.NotifyPropertyChanged("SpecialOfferCode");
            }
        }

        [DataMember]
        public decimal? ExtraD1
        {
            get { return _ExtraD1; }
            set
            {
                if (_ExtraD1 == value) return;
                _ExtraD1 = value;
                this.NotifyPropertyChanged("ExtraD1");
            }
        }

        /// <summary>
        /// Also raises TotalOffSales, the alias below that reads and writes this same value.
        /// </summary>
        [DataMember]
        public decimal? ExtraD2
        {
            get { return _ExtraD2; }
            set
            {
                if (_ExtraD2 == value) return;
                _ExtraD2 = value;
                this.NotifyPropertyChanged("ExtraD2");
                this.NotifyPropertyChanged("TotalOffSales");
            }
        }

        /// <summary>
        /// Alias for ExtraD2. This is separate storage from TotalOffSale, which has its own backing
        /// field.
        /// </summary>
        public decimal? TotalOffSales
        {
            get { return ExtraD2; }
            set { ExtraD2 = value; }
        }

        /// <summary>
        /// TotalDue minus the gift-card total, with a null gift-card total counted as zero.
        /// </summary>
        public decimal TotalSales
        {
            get { return TotalDue - TotalGiftCard.GetValueOrDefault(); }
        }

        /// <summary>
        /// Also raises AreSetCompleted, which compares this count with SetCount.
        /// </summary>
        [DataMember]
        public int? SetCompletedCount
        {
            get { return _SetCompletedCount; }
            set
            {
                if (_SetCompletedCount == value) return;
                _SetCompletedCount = value;
                this.NotifyPropertyChanged("SetCompletedCount");
                this.NotifyPropertyChanged("AreSetCompleted");
            }
        }

        [DataMember]
        public int? SetCount
        {
            get { return _SetCount; }
            set
            {
                if (_SetCount == value) return;
                _SetCount = value;
                this.NotifyPropertyChanged("SetCount");
                this.NotifyPropertyChanged("AreSetCompleted");
            }
        }

        /// <summary>
        /// Uses lifted comparison on nullable ints, so a null in either count gives false. For
        /// example, 3 completed of 3 gives true.
        /// </summary>
        public bool AreSetCompleted
        {
            get { return SetCompletedCount >= SetCount; }
        }

        /// <summary>
        /// Reads the flags from ExtraI1 only when DocumentType is "Panier", treating a null ExtraI1
        /// as zero. For any other document type it reports None.
        /// </summary>
        public ECartBehaviourFlag CartBehavioursFlags
        {
            get
            {
                if (DocumentType == "Panier") return (ECartBehaviourFlag)ExtraI1.GetValueOrDefault();
                else return ECartBehaviourFlag.None;
            }
            // Writes through to ExtraI1 only when DocumentType is already "Panier". DocumentType
            // must therefore be set first, or the value does not reach ExtraI1 and the getter will
            // not return it.
            set
            {
                _CartBehavioursFlags = value;
                if (DocumentType == "Panier") ExtraI1 = (int)value;
            }
        }
    }
}
