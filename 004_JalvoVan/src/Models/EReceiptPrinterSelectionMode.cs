/*
 * Three ways to pick a receipt printer: master machine, a selected shared printer, or a prompt.
 */
namespace JalvoVan.Models
{
    public enum EReceiptPrinterSelectionMode
    {
        MasterMachine,
        SelectedSharedPrinter,
        Prompt
    }
}
