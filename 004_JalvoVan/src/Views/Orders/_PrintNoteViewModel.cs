/*
 * Drives a callback-chained workflow that prints the note of a pending sales order. It checks the
 * POS machine, lets the user pick an order from a dialog, and resolves a printer from the
 * receipt-printer settings. It then either posts a mobile order object to the sync manager, with a
 * retry prompt, or queues a background print task. The steps share SalesOrder, SharedPrinterId and
 * the LastExecutionResult/LastErrorMessage pair through properties. Every branch hands control on
 * by calling the next step, and ends in FinalStep (callback true) or CancelStep (callback false).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;

namespace JalvoVan.Views.Orders
{
    public class _PrintNoteViewModel : ViewModelBase
    {
        #region Initialization / Finalization

        /// <summary>
        /// The root view model is kept because the post step toggles its IsBusy and IsSync flags
        /// and hands it to the embedded print view model.
        /// </summary>
        public _PrintNoteViewModel
            (
                ViewModelBase rootViewModel
            )
            : base()
        {
            _RootViewModel = rootViewModel;
        }

        private ViewModelBase _RootViewModel;
        public ViewModelBase RootViewModel
        {
            get
            {
                return _RootViewModel;
            }
            private set
            {
                // Reassigning the same instance raises no PropertyChanged notification.
                if (_RootViewModel == value) return;
                _RootViewModel = value;
                OnPropertyChanged("RootViewModel");
            }
        }


        #endregion

        #region Properties

        private SalesLocationItem SalesLocationItem { get; set; }
        /// <summary>
        /// Only the background-task branch of PostStep reads ProfilId; the direct-sync branch
        /// computes its own profil id from the selected order.
        /// </summary>
        public string ProfilId { get; set; }
        /// <summary>
        /// A null value after the prompt means the integrated printer was chosen; PostStep treats
        /// null or empty plus UseEmbeddedPrinter as printing locally.
        /// </summary>
        public string SharedPrinterId { get; set; }

        #endregion

        #region Workflow

        public void RunWorkFlow(Action<bool> callback)
        {
            // Nothing else runs when the machine check fails; the caller gets false after the
            // notification.
            if (!Models.ASPosMachineManager.IsValid())
            {
                CancelStep(callback, "Licence invalide");
                return;
            }


            DefineSalesOrderLocationItem(callback);
        }

        private void DefineSalesOrderLocationItem(Action<bool> callback)
        {
            DefineSalesOrder(callback);
        }

        private void DefineSalesOrder(Action<bool> callback)
        {
            // The map option in the order dialog is offered only when OrderMode is 0.
            bool isMapEnabled = SettingsService.OrderMode == 0;
            NavigationService.ShowDialogAsync<PendingSalesOrdersDialogViewModel>(new PendingSalesOrdersDialogConfig { IsNewEnabled = false, IsMapEnabled = isMapEnabled },
                async (dialogResult, vm) =>
                {
                    // The dialog is closed before its result is inspected, on every outcome.
                    await NavigationService.CloseDialogAsync(false);
                    // dialogResult is a bool?, so both false and null fall through to a silent
                    // cancel with no message.
                    if (dialogResult == true)
                    {
                        if (vm.OkSalesOrder != null)
                        {
                            SalesOrder = vm.OkSalesOrder;
                            SelectSharedPrinterIdStep(callback);
                        }
                        else
                        {
                            CancelStep(callback, "Pas de commande sélectionnée");
                        }
                    }
                    else
                    {
                        CancelStep(callback, null);
                    }
                });
        }

        private async void SelectSharedPrinterIdStep(Action<bool> callback)
        {
            // The integer setting is cast to the enum. Any mode other than the two tested leaves
            // SharedPrinterId as it is and goes straight to PostStep.
            Models.EReceiptPrinterSelectionMode mode = (Models.EReceiptPrinterSelectionMode)SettingsService.ReceiptPrinterSelectionMode;
            if (mode == Models.EReceiptPrinterSelectionMode.SelectedSharedPrinter)
            {
                SharedPrinterId = SettingsService.DefaultPrinterId;
                PostStep(callback);
            }
            else if (mode == Models.EReceiptPrinterSelectionMode.Prompt)
            {
                var choices = Models.ASPrimarySystemConfigurationStateManager.GetSharedPrintersManager().SharedPrinters.AllPrinters.Where(it => !string.IsNullOrEmpty(it.Ip)).Select(it =>
                    new ChoiceItem()
                    {
                        Value = it.Id,
                        Name = it.Id + " " + it.Name + " (" + it.Ip + ")",
                        Tag = it
                    }).ToList();

                // This sentinel is matched by reference at the choice check, so a shared printer
                // whose Id happens to equal the same text is not taken for it.
                ChoiceItem integratedPrinter = new ChoiceItem() { Value = "Intégrée", Name = "Intégrée" };
                if (SettingsService.UseEmbeddedPrinter)
                {
                    // Inserting at index 0 puts the integrated printer first in the list.
                    choices.Insert(0, integratedPrinter);
                }
                await NavigationService.ShowChoiceDialogAsync("Impression", "Choisir une imprimante", choices, null,
                    async (dialogResult, choice) =>
                    {
                        await NavigationService.CloseDialogAsync(true);
                        if (dialogResult == true)
                        {
                            if (choice == integratedPrinter)
                            {
                                SharedPrinterId = null;
                            }
                            else
                            {
                                SharedPrinterId = choice.Value;
                            }
                            PostStep(callback);
                        }
                        else
                        {
                            CancelStep(callback, null);
                        }
                    });
            }
            else PostStep(callback);
        }

        
        /// <summary>
        /// After a successful post this holds the order returned by the server, not the one picked
        /// in the dialog.
        /// </summary>
        private SalesOrder SalesOrder { get; set; }
        public string LastErrorMessage { get; set; }
        /// <summary>
        /// Stays null until a post is attempted or the background branch runs; both PostStep
        /// branches read null as failure through "?? false".
        /// </summary>
        public bool? LastExecutionResult { get; set; }
        private SalesOrderMobileObject LocalSalesOrderMobileObject { get; set; }
        private SalesOrderMobileObject ServerSalesOrderMobileObject { get; set; }
        private async void PostStep(Action<bool> callback)
        {
            // The direct path is taken whenever the embedded printer is enabled, even with direct
            // sync off, because only that path receives note text items back for local printing.
            bool useDirectSyncMode = SettingsService.UseDirectSyncMode || SettingsService.UseEmbeddedPrinter;
            if (useDirectSyncMode)
            {
                try
                {
                    LocalSalesOrderMobileObject = new SalesOrderMobileObject();
                    LocalSalesOrderMobileObject.SalesOrder = SalesOrder;
                    LocalSalesOrderMobileObject.MasterPosMachineName = Models.ASPosMachineManager.GetMasterMachineName();
                    LocalSalesOrderMobileObject.SendToPreparation = true;
                    LocalSalesOrderMobileObject.UserLogin = Models.ASUserManager.GetCurrentUserLogin();
                    LocalSalesOrderMobileObject.PosMachineName = Models.ASPosMachineManager.GetCurrentPosMachineName();
                    LocalSalesOrderMobileObject.CloseSalesOrder = false;
                    LocalSalesOrderMobileObject.CashInCashDrawerCode = Models.ASPosMachineManager.GetCashInCashDrawerCode();
                    LocalSalesOrderMobileObject.IsMergeMode = false;
                    LocalSalesOrderMobileObject.ProfilId = Models.ASPosMachineManager.GetPreparationProfilId(SalesOrder);
                    // With the integrated printer selected, the server is asked not to print but
                    // to return note text items, which PostStepAsync then prints on the device.
                    if (SettingsService.UseEmbeddedPrinter && string.IsNullOrEmpty(SharedPrinterId))
                    {
                        LocalSalesOrderMobileObject.PrintNote = false;
                        LocalSalesOrderMobileObject.WithMobileNoteTextItems = true;
                    }
                    else
                    {
                        LocalSalesOrderMobileObject.PrintNote = true;
                    }
                    LocalSalesOrderMobileObject.PrintReceipt = false;
                    LocalSalesOrderMobileObject.SharedPrinterId = SharedPrinterId;


                    bool retry;
                    // Each failed attempt shows a 7-second countdown question that includes
                    // LastErrorMessage. The loop posts again only while that dialog returns true.
                    do
                    {
                        bool? result = await PostStepAsync();
                        if (result ?? false)
                            retry = false;
                        else
                            retry = await NavigationService.ShowDecountDialogAsync("Question", "Echec synchronisation.\nRé-essayer?\n" + LastErrorMessage, TimeSpan.FromSeconds(7), true);
                    }
                    while (retry);

                    // A declined retry leaves LastExecutionResult false, so the workflow cancels
                    // without a further message.
                    if (LastExecutionResult ?? false)
                        FinalStep(callback);
                    else
                        CancelStep(callback, null);
                }
                catch (Exception ex)
                {
                    LastErrorMessage = ex.Message;
                    LastExecutionResult = false;
                    // An exception while building the object or in the retry loop marks the root
                    // view model as not in sync before cancelling.
                    RootViewModel.IsSync = false;
                    CancelStep(callback, null);
                }
            }
            else
            {
                // Direct remote print order from background task                    
                BGTaskManager.Instance.AddTask(new BGTask_PrintNoteOrder(SalesOrder, ProfilId, SharedPrinterId));
                DialogService.ShowToastAsync("L'impression de la note est envoyée pour " + SalesOrder.DisplayName);
                LastExecutionResult = true;
                FinalStep(callback);
            }
        }

        /// <summary>
        /// Returns true after the post, embedded print and cache clear all succeed, and false if
        /// any of them throws. No path here returns null.
        /// </summary>
        private async Task<bool?> PostStepAsync()
        {
            try
            {
                RootViewModel.IsBusy = true;

                ServerSalesOrderMobileObject = await Models.ASSyncManager.PostSalesOrderMobileObjectAsync(LocalSalesOrderMobileObject);
                SalesOrder = ServerSalesOrderMobileObject.SalesOrder;
                LastExecutionResult = true;
                // IsBusy is cleared before the embedded print, so the busy state covers only the
                // server post.
                RootViewModel.IsBusy = false;
                // Local printing needs all three conditions: a non-null list, at least one item,
                // and the local object having asked for text items.
                if (ServerSalesOrderMobileObject.ResultNoteTextItems != null && ServerSalesOrderMobileObject.ResultNoteTextItems.Count > 0 && LocalSalesOrderMobileObject.WithMobileNoteTextItems)
                {
                    await EmbeddedPrint(ServerSalesOrderMobileObject.ResultNoteTextItems);
                }

                // The offline cache is cleared by the id of the locally sent order. If this or the
                // embedded print throws, the catch reports failure even though the server already
                // accepted the post, and a retry posts again.
                Models.ASSalesOrderManager.ClearCacheOffline(LocalSalesOrderMobileObject.SalesOrder.SalesOrderId);

                return LastExecutionResult;
            }
            catch (Exception ex)
            {
                LastErrorMessage = ex.Message;
                LastExecutionResult = false;
                RootViewModel.IsBusy = false;
                return false;
            }
        }


        Task EmbeddedPrint(List<TextItem> textItems)
        {
            // A new print view model is built for each call; the returned task completes when its
            // RunTask does.
            _EmbeddedPrintViewModel vm = new _EmbeddedPrintViewModel(textItems, RootViewModel);
            return vm.RunTask();
        }

        private void FinalStep(Action<bool> callback)
        {
            callback(true);
        }

        private async void CancelStep(Action<bool> callback, string message = null)
        {
            if (!string.IsNullOrEmpty(message))
            {
                // The notification is awaited before the caller is told of the cancel.
                await DialogService.ShowNotificationAsync(message);
            }
            callback(false);
        }

        #endregion
    }
}
