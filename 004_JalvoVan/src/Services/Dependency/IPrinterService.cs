/*
 * Lists Bluetooth device names and returns an IEmbeddedPrinter, either the default one or one
 * chosen by a request.
 */
namespace JalvoVan.Services.Dependency
{
    public interface IPrinterService
    {
        string[] GetBlueToothDevices();

        IEmbeddedPrinter GetPrinter();

        IEmbeddedPrinter GetPrinter(GetPrinterRequest getPrinterRequest);
    }
}
