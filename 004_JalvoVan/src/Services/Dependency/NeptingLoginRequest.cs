namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// Login of the cashier on the Nepting payment app.
    /// </summary>
    public class NeptingLoginRequest
    {
        public string MessageId { get; set; }
        public string WebServiceUrl { get; set; }
        public string MerchantCode { get; set; }
        public string StoreId { get; set; }
        public string PosNumber { get; set; }
        public string CashierId { get; set; }
    }
}
