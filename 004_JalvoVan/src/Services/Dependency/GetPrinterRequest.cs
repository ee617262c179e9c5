namespace JalvoVan.Services.Dependency
{
    /// <summary>
    /// Bluetooth printer to open: by Address first, else by PrinterName.
    /// </summary>
    public class GetPrinterRequest
    {
        public string Address { get; set; }
        public string PrinterName { get; set; }
    }
}
