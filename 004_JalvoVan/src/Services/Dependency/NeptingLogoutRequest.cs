namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// Logout from the Nepting app. The message name and type are those of a POS logout request.
    /// </summary>
    public class NeptingLogoutRequest
    {
        public string MessageName { get; set; } = "PosRequest";
        public string MessageType { get; set; } = "Logout";
        public string MessageId { get; set; }
    }
}
