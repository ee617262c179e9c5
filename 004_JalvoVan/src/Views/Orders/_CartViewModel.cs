/*
 * Lets the user pick a pending cart and opens it as the current sales order. RunWorkFlow loads the
 * carts, ShowSalesOrders shows them in a dialog, and BeginEditStep converts the chosen cart into
 * an OpSalesOrder. FinalOpenSalesOrderStep then registers that order and makes it current. Success
 * calls the callback with true and the order. A load failure, a cancelled dialog, an empty
 * selection or a failed conversion calls it with false and null through CancelStep.
 */
using Brimera.Objects;
using Brimera.Services;
using JalvoVan.Models;
using static JalvoVan.Models.Appx.OpData;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvoVan.Views.Orders
{
    public class _CartViewModel : ViewModelBase
    {
       

        public _CartViewModel()
        {
        }

        private SalesLocationItem SalesLocationItem { get; set; }
        private EMergeMode? MergeMode { get; set; }
        public SalesType SalesType { get; set; }
        private string SalesOrderName { get; set; }
        private int? GuestCount { get; set; }

        public async void RunWorkFlow(Action<bool, OpSalesOrder> callback)
        {
            try
            {
                // The filter also asks for cancelled, closed and started carts.
                var salesOrders = await ASCartManager.GetPendingCartSalesOrdersAsync(new CartFilter()
                {
                    WithCanceled = true,
                    WithClosed = true,
                    WithStarted = true
                });
                ShowSalesOrders(callback,salesOrders);
            }
            catch (Exception exc)
            {
                // The callback is told about the failure first; the toast task is not awaited, so
                // the method does not wait for it to finish.
                this.CancelStep(callback);
                var x = DialogService.ShowToastAsync("Impossible de charger la liste des demandes. " + exc.Message, 1);
            }
        }

        private void ShowSalesOrders(Action<bool, OpSalesOrder> callback,SalesOrder[] salesOrders)
        {
            NavigationService.ShowDialogAsync<PendingCartSalesOrdersDialogViewModel>(new PendingCartSalesOrdersDialogConfig() { CartSalesOrders = salesOrders }, async (dialogResult, vm) =>
            {
                // The dialog is closed before the result is acted on.
                await NavigationService.CloseDialogAsync(false);
                // A null dialog result counts as a cancel, and so does confirming with no order
                // selected.
                if (dialogResult.GetValueOrDefault())
                {
                    if (vm.OkSalesOrder != null)
                    {
                        this.BeginEditStep(callback, vm.OkSalesOrder);
                    }
                    else
                        this.CancelStep(callback);
                }
                else
                    this.CancelStep(callback);
            }, true);
        }

        private async void BeginEditStep(Action<bool, OpSalesOrder> callback, SalesOrder salesOrder)
        {
            try
            {
                SalesOrderMobileObject mobileObject = await ASCartManager.TransformCartToSalesOrderMobileObjectAsync(salesOrder.SalesOrderId);
                // A null object means the cart could not be turned into an order; the user is told
                // which cart it was.
                if (mobileObject == null)
                {
                    this.CancelStep(callback);
                    await DialogService.ShowNotificationAsync("Commande non reçu : " + salesOrder.DisplayName);
                }
                else
                {
                    // Carts open as new orders unless their flags equal exactly ViewOnly, in which
                    // case the order is read-only with maximum visibility. A value that combines
                    // ViewOnly with other flags does not pass this equality test.
                    OpSalesOrder os = new OpSalesOrder()
                    {
                        SalesOrder = mobileObject.SalesOrder,
                        MergeMode = EMergeMode.New,
                    };
                    if (salesOrder.CartBehavioursFlags==Brimera.Objects.ECartBehaviourFlag.ViewOnly)
                    {
                        os.MergeMode = EMergeMode.Read;
                        os.IsMaxVisibility = true;
                    }
                    if (mobileObject.SalesOrderDetails != null)
                    {
                        // Details are keyed by SalesOrderDetailId. A repeated id makes
                        // ToDictionary throw, which lands in the catch below and cancels.
                        os.SalesOrderDetails = mobileObject.SalesOrderDetails.ToDictionary(it => it.SalesOrderDetailId);
                    }
                    if (mobileObject.SalesOrderPayments != null)
                    {
                        os.SalesOrderPayments = mobileObject.SalesOrderPayments.ToList();
                    }
                    this.FinalOpenSalesOrderStep(callback, os);
                }
               
            }
            catch (Exception exc)
            {
                this.CancelStep(callback);
                await DialogService.ShowNotificationAsync("Impossible de récupérer " + salesOrder.DisplayName + ".\nMessage : " + exc.Message);
            }
        }

        private void CancelStep(Action<bool, OpSalesOrder> callback)
        {
            callback(false, null);
        }

        private void FinalOpenSalesOrderStep(Action<bool, OpSalesOrder> callback, OpSalesOrder opSalesOrder)
        {
            // The order is stored in the shared order list under its id and made current before
            // the caller is told of success.
            Appx.Op.SalesOrders.Refresh(opSalesOrder.SalesOrder.SalesOrderId, opSalesOrder);
            Appx.CurrentOpSalesOrder = opSalesOrder;
            callback(true, opSalesOrder);
        }
    }
}
