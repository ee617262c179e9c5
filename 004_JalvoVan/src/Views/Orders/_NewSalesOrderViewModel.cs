/*
 * Runs a chain of dialog steps that either resumes a sales order already kept offline or builds a
 * new one, and reports the outcome only through the callback passed to RunWorkFlow. After the
 * licence check and the resume-or-create choice, a new order passes through owner, sales type,
 * location, order name and guest count steps, then FinalNewSalesOrderStep. Each step fills one of
 * the shared properties, or skips when the value is already set, and then calls the next step. A
 * dialog that is dismissed calls CancelStep, which reports false with no order. A caller can
 * preset SalesType before RunWorkFlow to filter resumable orders and skip the default type lookup.
 */
using Acr.UserDialogs;
using Brimera.Objects;
using JalvoVan.Models;
using Xamarin.Forms;
using static JalvoVan.Models.Appx;
using static JalvoVan.Models.Appx.OpData;
using JalvoVan.ViewModels.Base;
using JalvoVan.Services.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvoVan;
using JalvoVan.ViewModels;
using Brimera.Common;
using JalvoVan.Helpers;
using JalvoVan.Services.Settings;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;

namespace JalvoVan.Views.Orders
{
    public class _NewSalesOrderViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for OwnerUser; it stays null unless the owner dialog picks a user, and it
        /// is passed as-is to NewSalesOrderOffline.
        /// </summary>
        private User _OwnerUser;


        public _NewSalesOrderViewModel()
        {
           
        }

        /// <summary>
        /// When this is already set, the location dialog is skipped and the item's Name becomes the
        /// order name.
        /// </summary>
        private SalesLocationItem SalesLocationItem { get; set; }
        public SalesType SalesType { get; set; }
        /// <summary>
        /// Null or empty means the name step either computes a default or prompts for a table
        /// number.
        /// </summary>
        private string SalesOrderName { get; set; }
        /// <summary>
        /// Stays null unless the guest count dialog is confirmed; null is turned into 0 when shown
        /// and when the order is created.
        /// </summary>
        private int? GuestCount { get; set; }

        /// <summary>
        /// Entry point; being async void, it returns to the caller at the first await, so the
        /// result arrives only through the callback.
        /// </summary>
        public async void RunWorkFlow(Action<bool, OpSalesOrder> callback)
        {
            // Checked against Appx.MobileVersionDate; on failure the alert is shown and the flow
            // ends as a cancellation.
            if (!ASPosMachineManager.IsExtendedLicenceValid(Appx.MobileVersionDate))
            {
                await DialogService.ShowAlertAsync("Votre licence ne permet pas d'utiliser cette version de Carré PAD", "Attention", "Fermer");
                CancelStep(callback);
                return;
            }
            SelectOpSalesOrder(callback);
        }

        /// <summary>
        /// The step after the licence check: resume an order kept on the terminal, or create one.
        /// </summary>
        public async void SelectOpSalesOrder(Action<bool, OpSalesOrder> callback)
        {
            var opSalesOrders = ASSalesOrderManager.GetOpSalesOrdersOffline();

            // With a preset SalesType, only orders whose SalesTypeName equals its Name are offered
            // for resuming.
            if (SalesType != null)
                 opSalesOrders = opSalesOrders.Where(it => it.SalesOrder.SalesTypeName == SalesType.Name).ToArray();

            // With no matching orders, no choice dialog is shown and the flow goes straight to
            // creating a new order.
            if (opSalesOrders.Length > 0)
            {
                var choices = new List<ChoiceItem>();
                foreach (var opSalesOrder in opSalesOrders)
                {
                    // Tag carries the whole OpSalesOrder so the selection handler can hand it on
                    // without a lookup.
                    var choice = new ChoiceItem
                    {
                        Value = opSalesOrder.SalesOrder.Name,
                        Name = $"{opSalesOrder.SalesOrder.CreateDate:yy/MM/dd HH:mm:ss} : {opSalesOrder.SalesOrder.SalesTypeName} :{opSalesOrder.SalesOrder.GuestCount.GetValueOrDefault()} Cv : {opSalesOrder.SalesOrder.TotalDue:c} : {opSalesOrder.SalesOrder.DisplayName}",
                        Tag = opSalesOrder,
                    };
                    choices.Add(choice);
                }
                // This extra entry is the only one with a null Tag, which is how the handler tells
                // "create new" apart from a resume.
                var newChoice = new ChoiceItem()
                {
                    Value = string.Empty,
                    Name = "CREER NOUVELLE COMMANDE",
                    BackColor = "LightBlue",
                    Tag = null,
                };
                choices.Add(newChoice);
                await NavigationService.ShowChoiceDialogAsync("NOUVELLE COMMANDE", "Choisir une commande",
                    choices,
                    null,
                    async (dialogResult, choice) =>
                    {
                        // The dialog is closed before branching, so later steps open their own
                        // dialogs on a clean stack.
                        await NavigationService.CloseDialogAsync(false);
                        if (dialogResult == true)
                        {
                            if (choice.Tag == null)
                            {
                                SelectOwner(callback);
                            }
                            else
                            {
                                // A resumed order goes to the callback unchanged and is not added
                                // to Appx.Op.SalesOrders again.
                                FinalOpenSalesOrderStep(callback, choice.Tag as OpSalesOrder);
                            }
                        }
                        else
                        {
                            CancelStep(callback);
                        }
                    }, true);
            }
            else
            {
                SelectOwner(callback);
            }
        }        

        public User OwnerUser
        {
            get => _OwnerUser;
            set => _OwnerUser = value;
        }

        private void SelectOwner(Action<bool, OpSalesOrder> callback)
        {
            // Only when the current user cannot sell is an owner chosen from the users who can,
            // sorted by login; otherwise OwnerUser keeps its current value.
            if (Appx.Instance.CurrentUser.Options.CanSale == false)
            {
                var choices = ASUserManager.GetCanSaleUsers().Select(it => new ChoiceItem { Value = it.Login, Name = it.Login, ImageSource = it.ImageSource, Tag = it }).OrderBy(it => it.Name);
                NavigationService.ShowChoiceDialogAsync("Sélection", "Choisir le propriétaire",
                    choices,
                    null,
                    async (dialogResult, choice) =>
                    {
                        await NavigationService.CloseDialogAsync(false);
                        if (dialogResult == true)
                        {
                            // The chosen entry's Tag is the User built for it in the Select above.
                            OwnerUser = (User) choice.Tag;
                            DefineSalesType(callback);
                        }
                        else
                        {
                            CancelStep(callback);
                        }
                    }, true);
            }
            else
            {
                DefineSalesType(callback);
            }
        }

        private void DefineSalesType(Action<bool, OpSalesOrder> callback)
        {
            // A preset type is kept; otherwise the settings default is used, and an empty default
            // falls back to the name "DIR".
            if (SalesType == null)
            {
                var name = SettingsService.DefaultSalesTypeName;
                if (string.IsNullOrEmpty(name)) name = "DIR";

                
                SalesType = Appx.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(name);
            }

            DefineSalesOrderLocationItem(callback);
        }

        private void DefineSalesOrderLocationItem(Action<bool, OpSalesOrder> callback)
        {
            // The location map is shown only when no item is preset, OrderMode is 0 and the type
            // is neither "DIR" nor "LIM"; every other case moves straight to the name step.
            if (SalesLocationItem == null)
            {
                if (SettingsService.OrderMode == 0)
                {
                    if (SalesType.Name == "DIR")
                    {
                        DefineSalesOrderName(callback);
                    }
                    else if (SalesType.Name == "LIM")
                    {
                        DefineSalesOrderName(callback);

                    }

                    else
                    {                       
                        NavigationService.ShowDialogAsync<SalesOrderMapDrawingDialogViewModel>(
                            async (dialogResult, vm) =>
                        {
                            await NavigationService.CloseDialogAsync(false);
                            if (dialogResult == true)
                            {
                                // Any selection that is not a SalesLocationItemResult, including
                                // none, ends the flow as a cancellation.
                                if (vm.SelectedSalesLocationObject is SalesLocationItemResult salesLocationItemResult)
                                {
                                    // The location item is set only when its id is in the cache;
                                    // otherwise it stays null, but the type and name are still
                                    // taken from the result.
                                    if (Appx.Ref.SalesLocationItems.SalesLocationItemCache.Contains(salesLocationItemResult.SalesLocationObjectId))
                                    {
                                        SalesLocationItem =
                                            Appx.Ref.SalesLocationItems.SalesLocationItemCache.GetInstance(
                                                salesLocationItemResult.SalesLocationObjectId);
                                    }
                                    // The type attached to the chosen location replaces whatever
                                    // type was set before.
                                    SalesType = Appx.Ref.SalesTypes.SalesTypeCacheByName.GetInstance(salesLocationItemResult
                                        .SalesTypeName);
                                    SalesOrderName = salesLocationItemResult.Name;
                                    DefineSalesOrderName(callback);
                                }
                                else
                                {
                                    CancelStep(callback);
                                }
                            }
                            else
                            {
                                CancelStep(callback);
                            }

                        }
                            , false);
                    }
                }
                else DefineSalesOrderName(callback);
            }
            else
            {
                // A preset location item overrides any order name that was already set.
                SalesOrderName = SalesLocationItem.Name;
                DefineSalesOrderName(callback);
            }
        }

        private void DefineSalesOrderName(Action<bool, OpSalesOrder> callback)
        {
            // A name already supplied by a location or preset skips both the default and the
            // prompt.
            if(string.IsNullOrEmpty(SalesOrderName))
            {
                // "DIR" and "LIM" types without PromptSalesLocationItemName get a computed default
                // name; every other case asks for a table number.
                if (SalesType.Name == "DIR" && SalesType.PromptSalesLocationItemName == false)
                {
                    SalesOrderName = ASPosMachineManager.ComputeDefaultSalesOrderName(SalesType);
                    DefineGuestCount(callback);
                }
                else if (SalesType.Name == "LIM" && SalesType.PromptSalesLocationItemName == false)
                {
                    SalesOrderName = ASPosMachineManager.ComputeDefaultSalesOrderName(SalesType);
                    DefineGuestCount(callback);
                }
                else
                {
                    NavigationService.ShowNumberDialogAsync("No TABLE", "Entrer un No de table", SalesOrderName,
                        async (dialogResult, value) =>
                        {
                            // Unlike the earlier choice dialogs, this one is closed with true.
                            await NavigationService.CloseDialogAsync(true);
                            if (dialogResult == true)
                            {
                                // The numeric entry is stored as text; for example 12 becomes the
                                // order name "12".
                                SalesOrderName = value.ToString();
                                DefineGuestCount(callback);
                            }
                            else
                            {
                                CancelStep(callback);
                            }
                        }, false);
                }
            }
            else DefineGuestCount(callback);
        }

        private void DefineGuestCount(Action<bool, OpSalesOrder> callback)
        {
            // Without PromptGuestCount no dialog is shown and GuestCount stays as it was, null by
            // default.
            if (SalesType.PromptGuestCount)
            {
                NavigationService.ShowGuestCountInputDialogAsync("Table " + SalesOrderName, "Entrer le nombre de couvert", GuestCount ?? 0,
                    SalesType,
                 async (dialogResult, value, isLimSelected) =>
                    {
                        await NavigationService.CloseDialogAsync(true);
                        if (dialogResult == true)
                        {
                            GuestCount = value;
                            // Ticking the LIM option swaps the type for the one found by LIM_Id;
                            // this happens after the name step, so a default name was computed
                            // under the earlier type.
                            if (isLimSelected)
                                SalesType = Appx.Ref.SalesTypes.SalesTypeCacheById.GetInstance(SalesType.LIM_Id);
                            FinalNewSalesOrderStep(callback);
                        }
                        else
                        {
                            CancelStep(callback);
                        }

                    }, false);
            }
            else
            {
                FinalNewSalesOrderStep(callback);
            }
        }



        /// <summary>
        /// Single cancellation signal used by every branch that stops the flow: failure flag and no
        /// order.
        /// </summary>
        private void CancelStep(Action<bool, OpSalesOrder> callback)
        {
            callback(false, null);
        }

        private void FinalNewSalesOrderStep(Action<bool, OpSalesOrder> callback)
        {
            // Builds the order from the gathered values; a missing guest count is sent as 0 and a
            // missing owner or location as null.
            var salesOrder = ASSalesOrderManager.NewSalesOrderOffline(SalesType, OwnerUser, GuestCount ?? 0, SalesLocationItem, SalesOrderName);
            var opSalesOrder = new OpSalesOrder()
            {
                SalesOrder = salesOrder,
                MergeMode = EMergeMode.New,
            };
            // The new order is registered in Appx.Op.SalesOrders under its SalesOrderId before the
            // callback, so the receiver already finds it there.
            Appx.Op.SalesOrders.Add(opSalesOrder.SalesOrder.SalesOrderId, opSalesOrder);
            callback(true, opSalesOrder);
        }

        /// <summary>
        /// Resume path: the picked order is reported as a success with no further steps.
        /// </summary>
        private void FinalOpenSalesOrderStep(Action<bool, OpSalesOrder> callback, OpSalesOrder opSalesOrder)
        {
            callback(true, opSalesOrder);
        }
    }
}
