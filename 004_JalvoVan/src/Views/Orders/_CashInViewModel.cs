/*
 * Starts a cash-in by chaining steps through a callback: licence checks, the user's sales right,
 * choosing a pending order, then opening that order for editing on this machine. Each path ends
 * with exactly one call to the callback, either with true and the prepared OpSalesOrder from
 * FinalStep, or with false and null from CancelStep. Before the success callback, the order is
 * stored in the app's operation data and made the current order.
 */
using System;
using System.Linq;
using System.Net.Http;
using Acr.UserDialogs;
using Brimera.Objects;
using JalvoVan.Models;
using static JalvoVan.Models.Appx.OpData;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using Xamarin.Essentials;

namespace JalvoVan.Views.Orders
{
    public class _CashInViewModel : ViewModelBase
    {
        public _CashInViewModel() : base()
        {

        }

        private SalesLocationItem SalesLocationItem { get; set; }

        /// <summary>
        /// Run Workflow
        /// </summary>
        /// 
        public async void RunWorkFlow(Action<bool, OpSalesOrder> callback)
        {
            // verifier la licence étendue
            if (!ASPosMachineManager.IsExtendedLicenceValid(Appx.MobileVersionDate))
            {
                // A failed extended licence check shows its own alert and then cancels without a
                // message, so the user sees only one dialog.
                await DialogService.ShowAlertAsync("Votre licence ne permet pas d'utiliser cette version de Carré PAD",
                    "Attention", "Fermer");
                this.CancelStep(callback);
                return;
            }


            if (!ASPosMachineManager.IsValid())
            {
                this.CancelStep(callback, ("Licence invalide"));
                return;
            }
            UserRightsStep(callback);
        }

        /// <summary>
        /// The step after the licence checks: the user's right to cash in, then the order.
        /// </summary>
        public void UserRightsStep(Action<bool, OpSalesOrder> callback)
        {
            // A null CurrentUser passes this check. Only a loaded user without SalesManagement is
            // refused.
            if (ASUserManager.CurrentUser != null && !ASUserManager.CurrentUser.SalesManagement)
            {
                this.CancelStep(callback, $"Vous n'avez pas le droit d'encaisser");
            }
            else
            {
                DefineSalesOrderLocationItem(callback);
            }
        }

        private void DefineSalesOrderLocationItem(Action<bool, OpSalesOrder> callback)
        {
            DefineSalesOrder(callback);
        }

        private void DefineSalesOrder(Action<bool, OpSalesOrder> callback)
        {
            // The map is offered only when OrderMode is 0.
            var isMapEnabled = SettingsService.OrderMode == 0;

            // Creating a new order is disabled in this dialog. The dialog is closed first, and the
            // flow goes on only when it returned true with an order selected; every other outcome
            // cancels.
            NavigationService.ShowDialogAsync<PendingSalesOrdersDialogViewModel>(new PendingSalesOrdersDialogConfig
            {
                IsNewEnabled = false,
                IsMapEnabled = isMapEnabled
            },
            async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(false);
                if (dialogResult == true)
                {
                    if (vm.OkSalesOrder != null)
                    {
                        BeginEditStep(callback, vm.OkSalesOrder);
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
            }, true);
        }

        private async void BeginEditStep(Action<bool, OpSalesOrder> callback, SalesOrder salesOrder)
        {
            // Asks for the order to be opened for editing by the current user and machine.
            // EditPosMachineName gives the outcome: empty means the request was not taken into
            // account, this machine's name means the order can be edited here, and any other name
            // means it is being edited on that machine.
            var salesOrderMobileObject = await ASSalesOrderManager.BeginEditSalesOrderAsync(salesOrder, ASUserManager.GetCurrentUserLogin(), ASPosMachineManager.GetCurrentPosMachineName());

            // cannot edit
            if (string.IsNullOrEmpty(salesOrderMobileObject.SalesOrder.EditPosMachineName))
            {
                await DialogService.ShowNotificationAsync($"La demande d'ouverture de {salesOrderMobileObject.SalesOrder.DisplayName} n'a pas été prise en compte");
                CancelStep(callback);
            }
            // can edit
            else if (salesOrderMobileObject.SalesOrder.EditPosMachineName == ASPosMachineManager.GetCurrentPosMachineName())
            {
                // Builds the working order in Merge mode, with details keyed by
                // SalesOrderDetailId. A null details or payments array leaves that collection as
                // OpSalesOrder creates it.
                var opSalesOrder = new OpSalesOrder();
                opSalesOrder.SalesOrder = salesOrderMobileObject.SalesOrder;
                opSalesOrder.MergeMode = EMergeMode.Merge;
                if (salesOrderMobileObject.SalesOrderDetails != null)
                {
                    opSalesOrder.SalesOrderDetails = salesOrderMobileObject.SalesOrderDetails.ToDictionary(it => it.SalesOrderDetailId);
                }
                if (salesOrderMobileObject.SalesOrderPayments != null)
                {
                    opSalesOrder.SalesOrderPayments = salesOrderMobileObject.SalesOrderPayments.ToList();
                }
                FinalStep(callback, opSalesOrder);
            }
            // alread in edit by an other user
            else
            {
                await DialogService.ShowNotificationAsync($"{salesOrderMobileObject.SalesOrder.DisplayName} est en cours de modification sur {salesOrderMobileObject.SalesOrder.EditPosMachineName}");
                CancelStep(callback);
            }
        }

        private void FinalStep(Action<bool, OpSalesOrder> callback, OpSalesOrder opSalesOrder)
        {
            // The operation data entry for this order id is refreshed and the order becomes
            // current before the callback runs, so the callback already sees the updated state.
            opSalesOrder.IsMaxVisibility = true;
            Appx.Op.SalesOrders.Refresh(opSalesOrder.SalesOrder.SalesOrderId, opSalesOrder);
            Appx.CurrentOpSalesOrder = opSalesOrder;
            callback(true, opSalesOrder);
        }

        /// <summary>
        /// Cancel Step
        /// </summary>
        /// 
        private async void CancelStep(Action<bool, OpSalesOrder> callback, string message = null)
        {
            // A message is shown only when it is non-empty. The callback runs only after the
            // notification has been awaited.
            if (!string.IsNullOrEmpty(message))
            {
                await DialogService.ShowNotificationAsync(message);
            }
            callback(false, null);
        }
    }
}
