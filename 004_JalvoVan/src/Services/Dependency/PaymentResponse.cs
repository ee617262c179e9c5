namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// Answer of the Yavin payment app. StatusCode is the activity result (Ok) or 0; amounts are in
    /// cents.
    /// </summary>
    public class PaymentResponse
    {
        public int StatusCode { get; set; }
        public string Status { get; set; }
        public int Amount { get; set; }
        public int TotalAmount { get; set; }
        public int GiftAmount { get; set; }
        public string Reference { get; set; }
        public string CardToken { get; set; }
        public string ClientTicket { get; set; }
        public string TransactionId { get; set; }
        public string SignatureRequired { get; set; }
        public string CartId { get; set; }
    }
}
