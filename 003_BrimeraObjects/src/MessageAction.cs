/*
 * String constants naming message actions, matched with exact, case-sensitive string equality.
 * Changing a value changes which Action texts match it. MessageActionLabel, MessageActionValidity
 * and Message.IsRequired each match against part of this set.
 */
namespace Brimera.Objects
{
    public class MessageAction
    {
        /// <summary>
        /// A value is not always the constant's name: SendRollingLogsMessage holds
        /// "SendRollingLogs" and RefreshConnectedServicesMessage holds "RefreshConnectedServices",
        /// so match on the constant, not on its name.
        /// </summary>
        public const string SendRollingLogsMessage = "SendRollingLogs";
        public const string RefreshConnectedServicesMessage = "RefreshConnectedServices";
        public const string SuspensionMessage = "SuspensionMessage";

        public const string NotifyMessage = "NotifyMessage";

        /// <summary>
        /// Both have labels in MessageActionLabel; SimpleMessage also has a validity of 15 in
        /// MessageActionValidity, while AlertMessage gets 0 there.
        /// </summary>
        public const string SimpleMessage = "SimpleMessage";
        public const string AlertMessage = "AlertMessage";

        /// <summary>
        /// Shares its label text with SimpleMessage, so the label alone does not tell the two
        /// apart; its validity is 15.
        /// </summary>
        public const string SoundMessage = "SoundMessage";

        /// <summary>
        /// Each of these three has its own label and a validity of 15.
        /// </summary>
        public const string CustomerDisplay_Ordering = "CustomerDisplay_Ordering";
        public const string CustomerDisplay_Welcome = "CustomerDisplay_Welcome";
        public const string CustomerDisplay_MoneyBack = "CustomerDisplay_MoneyBack";

        public const string CallingUser = "CallingUser";

        /// <summary>
        /// One of the two actions that Message.IsRequired reports as not required.
        /// </summary>
        public const string SendToPreparation = "SendToPreparation";
        public const string RequestSalesOrderDetailsToPreparation = "RequestSalesOrderDetailsToPreparation";

        public const string SendSalesToArchiveServer = "SendSalesToArchiveServer";
        public const string SendSalesOrderToArchiveServer = "SendSalesOrderToArchiveServer";
        public const string SendSalesToServer = "SendSalesToServer";

        public const string UpdateLicence = "UpdateLicence";
        public const string CheckExeUpdate = "CheckExeUpdate";
        public const string CheckTpePayment = "CheckTpePayment";


        public const string CheckPurge = "CheckPurge";
        public const string CheckTrunk = "CheckTrunk";
        public const string SendMultiCashDrawerReportByMail = "SendMultiCashDrawerReportByMail";
        /// <summary>
        /// The other action that Message.IsRequired reports as not required; it has no label, so
        /// ActionLabel shows the raw text.
        /// </summary>
        public const string SendRealTimeData = "SendRealTimeData";
        public const string SendArchiveStatData = "SendArchiveStatData";

        public const string AutoZClose = "AutoZClose";

        public const string CloseDayPeriod = "CloseDayPeriod";
        public const string CloseMonthPeriod = "CloseMonthPeriod";
        public const string CloseFinancialPeriod = "CloseFinancialPeriod";

        public const string BuildServicePeriodArchive = "BuildServicePeriodArchive";

        public const string CheckFtpBackup = "CheckFtpBackup";
        public const string VerifyFtpBackup = "VerifyFtpBackup";

        public const string BuildDayPeriodArchive = "BuildDayPeriodArchive";
        public const string BuildMonthPeriodArchive = "BuildMonthPeriodArchive";
        public const string BuildFinancialPeriodArchive = "BuildFinancialPeriodArchive";

        public const string SendAccountingExport1Month = "SendAccountingExport1Month";
        public const string SendAccountingExport2Month = "SendAccountingExport2Month";
        public const string AutoSendAccountingExportV4Month = "AutoSendAccountingExportV4Month";

        public const string SyncFromArchiveServer = "SyncFromArchiveServer";


        #region Messages internes

        public const string RestartApp = "RestartApp";
        public const string ShutDownMachine = "ShutDownMachine";
        public const string ClearCacheAndDisconnect = "ClearCacheAndDisconnect";

        #endregion
        /// <summary>
        /// The Advanced variants also get labels: PrintNoteAdvanced reuses the PrintNote label, and
        /// PrintPosAdvanced gets a label of its own.
        /// </summary>
        public const string PrintNote = "PrintNote";
        public const string PrintNoteAdvanced = "PrintNoteAdvanced";

        public const string PrintPos = "PrintPos";

        public const string PrintPosAdvanced = "PrintPosAdvanced";

        public const string EasyLunchPdfReceipt = "EasyLunchPdfReceipt";

        #region External Payment

        public const string ExternalPayment = "ExternalPayment";

        #endregion

        #region API


        public const string PromptedRestart = "PromptedRestart";
        public const string ScheduledFtpBackup = "ScheduledFtpBackup";

        public const string ScheduledSplit = "ScheduledSplit";
        public const string StopCarreCloud = "StopCarreCloud";
        public const string StopCloudApi = "StopCloudApi";

        public const string ActiveCarreCloud = "ActiveCarreCloud";
        public const string ActiveCloudApi = "ActiveCloudApi";
        public const string ActiveFtpCloud = "ActiveFtpCloud";
        public const string ActiveFtp1 = "ActiveFtp1";
        public const string ActiveWebPost = "ActiveWebPost";
        #endregion

        #region External Edition
        public const string ExternalEditionStart = "ExternalEditionStart";
        public const string ExternalEditionEnded = "ExternalEditionEnded";
        #endregion

    }
}
