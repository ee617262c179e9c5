/*
 * Declares the application's enumerations for billing, cash drawers, cash machines, customers,
 * control data and cash book entries. Most carry DataContract and EnumMember attributes, so
 * DataContractSerializer writes them under the contract name, which drops the leading E, and uses
 * the member names as values. Renaming a member therefore changes what is written. Several are bit
 * fields that are meant to be combined and masked.
 */
using System;
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract(Name = "BillGroupComputeMethod")]
    public enum EBillGroupComputeMethod
    {
        [EnumMember] Default,
        [EnumMember] GroupByDay,
        [EnumMember] GroupByName,
    }

    /// <summary>
    /// None and DoNothing are distinct values (0 and 9), so a test for one never matches the other.
    /// </summary>
    [DataContract(Name = "CommonAction")]
    public enum ECommonAction
    {
        [EnumMember] None,
        [EnumMember] Open,
        [EnumMember] Print,
        [EnumMember] Send,
        [EnumMember] Save,
        [EnumMember] Delete,
        [EnumMember] Close,
        [EnumMember] Copy,
        [EnumMember] OpenFolder,
        [EnumMember] DoNothing,
    }

    [DataContract(Name = "CashAutomateMode")]
    public enum ECashAutomateMode
    {
        [EnumMember] None,
        [EnumMember] OxhooLink,
        [EnumMember] SaimaPayCSLink,
    }

    [DataContract(Name = "CashAutomateSystem")]
    public enum ECashAutomateSystem
    {
        [EnumMember] None,
        [EnumMember] OxhooLink,
        [EnumMember] SaimaPayCS,
        [EnumMember] CashDro,
        [EnumMember] Alice,
        [EnumMember] CashProtect,
        [EnumMember] Glory,
    }

    [DataContract(Name = "CashAutomateSystemPaymentType")]
    public enum ECashAutomateSystemPaymentType
    {
        [EnumMember] None,
        [EnumMember] Cash,
        [EnumMember] EMV,
    }

    [DataContract(Name = "CashDrawerReportPrintType")]
    public enum ECashDrawerReportPrintType
    {
        /// <summary>
        /// X starts at 1, so the zero default of this type has no name. Z through ZCustomer take 2
        /// to 8, then the numbering jumps to 28 and 29, and then to 32 through 35.
        /// </summary>
        [EnumMember] X = 1,
        [EnumMember] Z,
        [EnumMember] XDashBoard,
        [EnumMember] XUserSales,
        [EnumMember] Sales,
        [EnumMember] SalesOrderPreparation,
        [EnumMember] MultiZ,
        [EnumMember] ZCustomer,
        [EnumMember] XUserCashIn = 28,
        [EnumMember] ArchiveUserSalesDateToDate = 29,
        [EnumMember] XMachine = 32,
        [EnumMember] ZMachine = 33,
        [EnumMember] ZUserSales = 34,
        [EnumMember] ZFlash = 35,
    }

    [DataContract(Name = "AfterCashInBehaviour")]
    public enum EAfterCashInBehaviour
    {
        [EnumMember] Nothing,
        [EnumMember] Close,
        [EnumMember] New,
        [EnumMember] Disconnect,
    }

    /// <summary>
    /// Same names and ordinals as ECustomerOptionStatus, New = 0 through Canceled = 7, but a
    /// separate type, so converting between the two goes through the underlying int.
    /// </summary>
    [DataContract(Name = "CustomerStatus")]
    public enum ECustomerStatus
    {
        [EnumMember] New,
        [EnumMember] Validated,
        [EnumMember] Processing,
        [EnumMember] Started,
        [EnumMember] Suspended,
        [EnumMember] Obsolete,
        [EnumMember] Closed,
        [EnumMember] Canceled,
    }

    [DataContract(Name = "CustomerOptionStatus")]
    public enum ECustomerOptionStatus
    {
        [EnumMember] New,
        [EnumMember] Validated,
        [EnumMember] Processing,
        [EnumMember] Started,
        [EnumMember] Suspended,
        [EnumMember] Obsolete,
        [EnumMember] Closed,
        [EnumMember] Canceled,
    }

    [DataContract(Name = "CashInStatus")]
    public enum ECashInStatus
    {
        [EnumMember] NotPaid,
        [EnumMember] OnHold,
        [EnumMember] Partial,
        [EnumMember] Paid,
        [EnumMember] ClientAccount,
        [EnumMember] Free,
        [EnumMember] ToBill,
        [EnumMember] ToCashIn,
        [EnumMember] Archived,
        /// <summary>
        /// App states: NONE sits below every status (the app moves any order "not below NONE" to
        /// IN_PROGRESS while it is being edited).
        /// </summary>
        [EnumMember] NONE = -1,
        /// <summary>
        /// The explicit 9 follows Archived (8). A member inserted before Archived without an
        /// explicit value would push Archived to 9 and collide with this one.
        /// </summary>
        [EnumMember] IN_PROGRESS = 9,
    }

    /// <summary>
    /// Both checks have passed when the value is 3 (IsPmsOK | IsCashFundInitOK); test each bit on
    /// its own with HasFlag or a mask.
    /// </summary>
    [DataContract(Name = "CashDrawerReportFlags")]
    [Flags]
    public enum ECashDrawerReportFlags
    {
        [EnumMember] None = 0,
        [EnumMember] IsPmsOK = 1 << 0,
        [EnumMember] IsCashFundInitOK = 1 << 1,
    }

    [DataContract(Name = "ControlDataType")]
    [Flags]
    public enum EControlDataType
    {
        /// <summary>
        /// Bits 0 to 14 hold ticket, grand total, audit and journal data, bits 16 to 18 hold note
        /// data, and bits 20 to 25 hold justification and archive data. Bits 15 and 19 are
        /// unassigned, and there is no zero member.
        /// </summary>
        [EnumMember] EnteteTicket = 1 << 0,
        [EnumMember] LigneTicket = 1 << 1,
        [EnumMember] TotalTicket = 1 << 2,
        [EnumMember] MontantTotalTicket = 1 << 3,
        [EnumMember] CompteClientTicket = 1 << 4,
        [EnumMember] ComplementFactureTicket = 1 << 5,
        [EnumMember] ReglementTicket = 1 << 6,
        [EnumMember] Duplicata = 1 << 7,
        [EnumMember] GrandTotalTicket = 1 << 8,
        [EnumMember] GrandTotalService = 1 << 9,
        [EnumMember] GrandTotalPeriode = 1 << 10,
        [EnumMember] GrandTotalMensuel = 1 << 11,
        [EnumMember] GrandTotalExercice = 1 << 12,
        [EnumMember] PisteAudit = 1 << 13,
        [EnumMember] JournalTechnique = 1 << 14,
        [EnumMember] EnteteNote = 1 << 16,
        [EnumMember] LigneNote = 1 << 17,
        [EnumMember] MontantTotalNote = 1 << 18,
        [EnumMember] EnteteJustif = 1 << 20,
        [EnumMember] LigneJustif = 1 << 21,
        [EnumMember] TotalJustif = 1 << 22,
        [EnumMember] MontantTotalJustif = 1 << 23,
        [EnumMember] ReglementJustif = 1 << 24,
        [EnumMember] ArchiveProperty = 1 << 25,
        /// <summary>
        /// Equals int.MaxValue with bits 16 to 19 cleared (2147483647 - 983040). It keeps every
        /// ticket, justification and archive bit but none of EnteteNote, LigneNote or
        /// MontantTotalNote.
        /// </summary>
        [EnumMember] AllExceptNote = 2146500607,
        /// <summary>
        /// Sets bits 0 to 30, so it includes every member plus the unassigned bits 15, 19 and 26 to
        /// 30.
        /// </summary>
        [EnumMember] All = int.MaxValue,
    }

    /// <summary>
    /// Flags without a DataContract attribute; Sms | Mail = 3 selects both channels.
    /// </summary>
    [Flags]
    public enum ECustomerAdvertisingOption
    {
        [EnumMember] None = 0,
        [EnumMember] Sms = 1 << 0,
        [EnumMember] Mail = 1 << 1,
    }

    [DataContract(Name = "CustomerFlag")]
    [Flags]
    public enum ECustomerFlag
    {
        [EnumMember] None = 0,
        [EnumMember] HasStartedCustomerOptions = 1 << 0,
    }

    [DataContract(Name = "CustomerOptionAction")]
    public enum ECustomerOptionAction
    {
        [EnumMember] Nothing = 0,
        [EnumMember] Print = 1,
        [EnumMember] Valid = 2,
        [EnumMember] Cancel = 3,
        [EnumMember] Closed = 4,
        [EnumMember] Show = 5,
    }

    public enum ECharType
    {
        Numeric,
        AlphaNumeric,
    }

    [Flags]
    public enum EDbSplitFlags
    {
        [EnumMember] None = 0,
        [EnumMember] IsToProcess = 1 << 0,
        [EnumMember] IsMoved = 1 << 1,
    }

    public enum EAfterPrintSalesOrderAction
    {
        Nothing,
        CashIn,
        Quit,
        OnHold,
    }

    public enum EApiVersion
    {
        /// <summary>
        /// Numbering starts at 1, so default(EApiVersion) is 0 and matches neither member.
        /// </summary>
        Local = 1,
        Web = 2,
    }

    public enum EAuthenticationType
    {
        Nothing = 0,
        BasicAuth = 1,
        Jwt = 2,
    }

    [DataContract(Name = "AccountingExportType")]
    public enum EAccountingExportType
    {
        [EnumMember] Sales,
        [EnumMember] Cash,
    }

    public enum EAccountingExportPeriodType
    {
        Month,
        Day,
    }

    public enum EAdjectiveMode
    {
        Individual,
        Grouped,
        // App names for the same two modes.
        ShortCut = Individual,
        /// <summary>
        /// Because ShortCut equals Individual (0) and FullScreen equals Grouped (1), each pair
        /// compares equal, and a switch cannot have case labels for both names of a pair.
        /// </summary>
        FullScreen = Grouped
    }

    /// <summary>
    /// Same names and bit values as ECartBehaviourFlags in Brimera.Dtos, but a separate type, so
    /// moving a value between the two needs a cast.
    /// </summary>
    [Flags]
    public enum ECartBehaviourFlag
    {
        None = 0,
        SetOnHold = 1 << 0,
        ViewOnly = 1 << 1,
    }

    [DataContract(Name = "CustomerAccountReportPrintType")]
    public enum ECustomerAccountReportPrintType
    {
        [EnumMember] CurrentStatus,
        [EnumMember] PeriodTransactionLines,
    }

    public enum ECustomerTransactionType
    {
        Credit,
        Debit,
        ReglementTicket,
        TicketPaye,
        RemiseEnCompte,
        TicketAEncaisser,
    }

    /// <summary>
    /// Scope bits sit at 8 to 11 (CashFund 256, CashBook 512, Transfer 1024). ANDing with ResetMask
    /// 0xF0FF clears bits 8 to 11 and every bit above 15, so a new scope can be ORed in while the
    /// operation bits stay. With no [Flags] attribute, ToString of a combined value prints the
    /// number.
    /// </summary>
    public enum ECashBookItemScopeFlag
    {
        None = 0,
        CashFund = 1 << 8,
        CashBook = 1 << 9,
        Transfer = 1 << 10,
        ResetMask = 0xF0FF,
    }

    /// <summary>
    /// Operation bits sit at 4 and 5 (Out 16, In 32), and ResetMask 0xFF0F clears bits 4 to 7. Both
    /// enums share one int: CashBook | In gives 0x220, and masking that with the scope ResetMask
    /// leaves 0x020.
    /// </summary>
    public enum ECashBookItemOperationFlag
    {
        Out = 1 << 4,
        In = 1 << 5,
        ResetMask = 0xFF0F,
    }

    public enum EAfterSendOption
    {
        [EnumMember] Nothing,
        [EnumMember] Note,
        [EnumMember] Prompt = 99,
    }
}
