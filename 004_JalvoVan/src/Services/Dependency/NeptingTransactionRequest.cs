namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// Card transaction asked of the Nepting app. Amounts are in cents, as text; MessageType is the
    /// transaction kind chosen by the caller.
    /// </summary>
    public class NeptingTransactionRequest
    {
        public string MessageName { get; set; } = "PosRequest";
        public string MessageType { get; set; }
        public string SubMessageType { get; set; }
        public string MessageId { get; set; }
        public string Token { get; set; }
        public string Amount { get; set; }
        public string LunchVoucherEligibleAmount { get; set; }
        public string TipsAmount { get; set; }
        public string CurrencyCode { get; set; }
        public string CurrencyAlpha { get; set; }
        public string CurrencyFraction { get; set; }
        public string IsForcedCall { get; set; }
        public string IsOfflineForced { get; set; }
        public string MerchantTrsId { get; set; }
        public string MerchantPrivateData { get; set; }
        public string PosCapabilities { get; set; }
        public string PosNumber { get; set; }
    }
}
