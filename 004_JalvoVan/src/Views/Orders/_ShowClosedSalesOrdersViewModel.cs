/*
 * Shows the dialog of closed sales orders once the machine licence is found valid, and reports the
 * outcome through a callback rather than a returned task.
 */
using Brimera.Services;
using JalvoVan.Models;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using Plugin.Permissions;
using System;

namespace JalvoVan.Views.Orders
{
    public class _ShowClosedSalesOrdersViewModel : ViewModelBase
    {
        public _ShowClosedSalesOrdersViewModel()
        {

        }

        /// <summary>
        /// On an invalid licence, the callback receives false after the notification has been
        /// shown.
        /// </summary>
        public void RunWorkFlow(Action<bool> callback)
        {
            if (!ASPosMachineManager.IsValid())
            {
                CancelStep(callback, "Licence invalide");
            }
            else
            {
                ShowSalesOrders(callback);
            }
        }

        private void ShowSalesOrders(Action<bool> callback)
        {
            // The dialog is closed first. With either dialog result, the callback is then called
            // with false.
            NavigationService.ShowDialogAsync<ClosedSalesOrdersDialogViewModel>(new ClosedSalesOrdersDialogConfig(), async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync();
                if (dialogResult == true)
                {
                    CancelStep(callback);
                }
                else
                {
                    CancelStep(callback);
                }
            });
        }

        private void FinalStep(Action<bool> callback)
        {
            callback(true);
        }

        /// <summary>
        /// Being async void, this cannot be awaited by callers. The callback runs after the
        /// optional notification completes.
        /// </summary>
        private async void CancelStep(Action<bool> callback, string message = null)
        {
            if (!string.IsNullOrEmpty(message))
            {
                await DialogService.ShowNotificationAsync(message);
            }
            callback(false);
        }
    }
}
