/*
 * Holds a payment app's transaction answer as plain strings, with no typed conversion. Amounts,
 * flags, counts and time stamps all arrive as text, so any caller that computes with them must
 * parse them first and deal with null or empty values.
 */
namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// Answer of the Nepting app to a transaction; every field is the text of the extra of the
    /// same name. GlobalStatus "1" is a success.
    /// </summary>
    public class NeptingTransactionResponse
    {
        /// <summary>
        /// These status and message fields share their names with NeptingLoginResponse and
        /// NeptingLogoutResponse, so the same success check on GlobalStatus serves all three.
        /// </summary>
        public string GlobalStatus { get; set; }
        public string ExtendedResultText { get; set; }
        public string MessageId { get; set; }
        public string MessageName { get; set; }
        public string MessageType { get; set; }

        // Printable data
        public string HandWrittenTicket { get; set; }
        /// <summary>
        /// Each ticket is a separate string, so printing the holder copy and the merchant copy
        /// means reading two fields.
        /// </summary>
        public string HolderTicket { get; set; }
        public string SmsTicket { get; set; }
        public string MerchantTicket { get; set; }

        // Payment capabilities
        public string LocalTimeStamp { get; set; }
        public string Scheme { get; set; }
        public string ApplicationName { get; set; }
        public string Aid { get; set; }
        public string EntryMode { get; set; }
        public string TestIndicator { get; set; }
        public string SignatureRequired { get; set; }

        // Other fields
        public string AuthorizationNumber { get; set; }
        public string AuthResponseCode { get; set; }
        /// <summary>
        /// The final amount is text; a caller must parse it before comparing it with the amount
        /// requested.
        /// </summary>
        public string PosFinalAmount { get; set; }
        public string TipsAmount { get; set; }
        public string MerchantTrsId { get; set; }
        public string MerchantPrivateData { get; set; }
        public string TrsAdviceIdentifier { get; set; }
        public string RefMerchantTrsId { get; set; }
        public string ReservationId { get; set; }
        public string MerchantLabel { get; set; }
        /// <summary>
        /// The casing here is OffLineTrsCount, whereas the login and logout responses use
        /// OfflineTrsCount, so code that matches these names must treat them as different.
        /// </summary>
        public string OffLineTrsCount { get; set; }

        // Payment data
        public string CardToken { get; set; }
        public string MaskedAccountIdentifier { get; set; }
        public string ExpirationDate { get; set; }
    }
}
