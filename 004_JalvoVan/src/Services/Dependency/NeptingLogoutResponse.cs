namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// Answer of the Nepting app to a logout; GlobalStatus "1" is a success.
    /// </summary>
    public class NeptingLogoutResponse
    {
        public string GlobalStatus { get; set; }
        public string ExtendedResultText { get; set; }
        public string MessageId { get; set; }
        public string MessageName { get; set; }
        public string MessageType { get; set; }
        public string OfflineTrsCount { get; set; }
    }
}
