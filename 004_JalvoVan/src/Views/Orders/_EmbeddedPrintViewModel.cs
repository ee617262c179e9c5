using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimera.Objects;
using JalvoVan.Services.Dependency;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.Views.Orders
{
    /// <summary>
    /// Prints text items returned by the server (note, receipt, card slips, proof, vouchers) on the
    /// device's Bluetooth printer, named by the BluetoothPrinterName setting. The platform's
    /// IPrinterService is got from the DependencyService.
    /// </summary>
    public class _EmbeddedPrintViewModel : ViewModelBase
    {
        // Characters per line of the printer in normal and big (double width) font.
        private const int NormalLineWidth = 32;
        private const int BigLineWidth = 16;

        public _EmbeddedPrintViewModel(List<TextItem> textItems, ViewModelBase rootViewModel)
        {
            TextItems = textItems;
            RootViewModel = rootViewModel;
        }

        public List<TextItem> TextItems { get; private set; }

        public ViewModelBase RootViewModel { get; private set; }

        /// <summary>
        /// Prints every item, then feeds the paper. The root view model is busy meanwhile. A
        /// failure (no printer service, no connection) is thrown to the caller.
        /// </summary>
        public async Task RunTask()
        {
            var printerService = DependencyService.Get<IPrinterService>();
            if (printerService == null)
                throw new InvalidOperationException("Pas d'imprimante intégrée");

            var printerName = SettingsService.BluetoothPrinterName;
            if (RootViewModel != null)
                RootViewModel.IsBusy = true;
            try
            {
                // The Bluetooth connection blocks, so the print runs off the main thread.
                await Task.Run(() => Print(printerService.GetPrinter(new GetPrinterRequest { PrinterName = printerName })));
            }
            finally
            {
                if (RootViewModel != null)
                    RootViewModel.IsBusy = false;
            }
        }

        private void Print(IEmbeddedPrinter printer)
        {
            printer.Init();
            // Column where the current line stands, to align an item after others on the same line.
            int column = 0;
            foreach (var textItem in TextItems ?? new List<TextItem>())
            {
                var isBig = textItem.FontSize == EFontSize.Title;
                if (isBig)
                    printer.FontSetBig();
                else
                    printer.FontSetNormal();

                var lineWidth = isBig ? BigLineWidth : NormalLineWidth;
                var text = textItem.Text ?? string.Empty;
                if (textItem.TextAlignment != ETextAlignment.Left)
                    text = new TextItem(textItem) { Text = text }.Pad(Math.Max(lineWidth - column, 0), ' ');

                if (textItem.CrLf)
                {
                    text += "\n";
                    column = 0;
                }
                else
                    column += text.Length;

                printer.PrintStr(text, null);
            }
            printer.FontSetNormal();
            // Feeds 4 lines (24 dots each) so the end of the ticket can be torn off.
            printer.Step(96);
            printer.CutPaper(0);
        }
    }
}
