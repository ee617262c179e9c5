namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// Payment asked of the Yavin payment app; each field is passed as the intent extra of the same
    /// name. Amount is in cents.
    /// </summary>
    public class PaymentRequest
    {
        public string VendorToken { get; set; }
        public int Amount { get; set; }
        public string Currency { get; set; }
        public string TransactionType { get; set; }
        public string Reference { get; set; }
        public string Client { get; set; }
        public string Medium { get; set; }
        public bool ForcePayment { get; set; }
        public string CartId { get; set; }
        public bool ShowPostpay { get; set; }
        public bool ShowPrepay { get; set; }
    }
}
