/*
 * Picks the receipt printer according to the receipt-printer selection setting and reports it
 * through SharedPrinterId. The fixed mode copies the default printer id, the prompt mode shows
 * shared printers that have an Ip (plus an integrated entry when the embedded printer is enabled),
 * and any other mode succeeds with no change. The caller reads SharedPrinterId once its callback
 * receives true.
 */
using System;
using System.Linq;
using JalvoVan.Models;
using JalvoVan.Services;
using JalvoVan.Services.Navigation;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Views.Orders
{
    public class _SelectReceiptPrinterViewModel : ViewModelBase
    {
        #region Initialization

        public _SelectReceiptPrinterViewModel()
            : base()
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Null after the prompt means the integrated printer; in modes other than the two handled
        /// it keeps whatever value the caller set.
        /// </summary>
        public string SharedPrinterId { get; set; }
        #endregion

        #region Workflow

        public void RunWorkFlow(Action<bool> callback)
        {
            SelectReceiptPrinter(callback);
        }

        private async void SelectReceiptPrinter(Action<bool> callback)
        {
            // The integer setting is cast to the enum; only SelectedSharedPrinter and Prompt are
            // handled explicitly.
            EReceiptPrinterSelectionMode mode = (EReceiptPrinterSelectionMode)SettingsService.ReceiptPrinterSelectionMode;
            if (mode == EReceiptPrinterSelectionMode.SelectedSharedPrinter)
            {
                SharedPrinterId = SettingsService.DefaultPrinterId;
                FinalStep(callback);
            }
            else if (mode == EReceiptPrinterSelectionMode.Prompt)
            {
                var choices = ASPrimarySystemConfigurationStateManager.GetSharedPrintersManager().SharedPrinters.AllPrinters.Where(it => !string.IsNullOrEmpty(it.Ip)).Select(it =>
                    new ChoiceItem()
                    {
                        Value = it.Id,
                        Name = it.Id + " " + it.Name + " (" + it.Ip + ")",
                        Tag = it
                    }).ToList();

                // The integrated entry is matched by reference, not by its Value, when the choice
                // comes back.
                ChoiceItem integratedPrinter = new ChoiceItem() { Value = "Intégrée", Name = "Intégrée" };
                if (SettingsService.UseEmbeddedPrinter)
                {
                    choices.Insert(0, integratedPrinter);
                }
                await NavigationService.ShowChoiceDialogAsync("Impression", "Choisir une imprimante ticket", choices, null,
                    async (choiceResult, choice) =>
                    {
                        // The dialog is closed before the result is examined.
                        await NavigationService.CloseDialogAsync(true);
                        // A false or null result cancels with no message, so CancelStep calls back
                        // false without a notification.
                        if (choiceResult == true)
                        {
                            if (choice == integratedPrinter)
                            {
                                SharedPrinterId = null;
                            }
                            else
                            {
                                SharedPrinterId = choice.Value;
                            }
                            FinalStep(callback);
                        }
                        else
                        {
                            CancelStep(callback, null);
                        }
                    });
            }
            else FinalStep(callback);
        }

        private void FinalStep(Action<bool> callback)
        {
            callback(true);
        }

        private async void CancelStep(Action<bool> callback, string message = null)
        {
            if (!string.IsNullOrEmpty(message))
            {
                await DialogService.ShowNotificationAsync(message);
            }
            callback(false);
        }

        #endregion
    }
}
