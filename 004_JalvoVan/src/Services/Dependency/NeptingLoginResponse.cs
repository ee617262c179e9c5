namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// Answer of the Nepting app to a login; GlobalStatus "1" is a success.
    /// </summary>
    public class NeptingLoginResponse
    {
        public string GlobalStatus { get; set; }
        public string ExtendedResultText { get; set; }
        public string MessageId { get; set; }
        public string MessageName { get; set; }
        public string MessageType { get; set; }
        public string Token { get; set; }
        public string CurrencyCode { get; set; }
        public string CurrencyFraction { get; set; }
        public string CurrencyAlpha { get; set; }
        public string OfflineTrsCount { get; set; }
        public string MerchantLabel { get; set; }
    }
}
