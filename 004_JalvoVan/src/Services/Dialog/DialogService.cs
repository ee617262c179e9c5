/*
 * Wraps UserDialogs.Instance so view models can show messages without depending on Acr.UserDialogs
 * directly. Alerts and confirmations return the library's task, which ends when the user closes
 * the dialog. Toasts and the loading overlay complete at once and do not wait for anything on
 * screen.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Brimera.Objects;

namespace JalvoVan.Services.Dialog
{
    /// <summary>
    /// Alerts, confirmations, toasts and the loading overlay, through Acr.UserDialogs.
    /// </summary>
    public class DialogService : IDialogService
    {
        public Task ShowAlertAsync(string message, string title, string buttonLabel)
        {
            return UserDialogs.Instance.AlertAsync(message, title, buttonLabel);
        }

        /// <summary>
        /// A plain alert with no title, closed with "Ok".
        /// </summary>
        public Task ShowNotificationAsync(string message)
        {
            return UserDialogs.Instance.AlertAsync(message, null, "Ok");
        }

        /// <summary>
        /// toastLength is a number of seconds, so the default of 1 shows the toast for one second.
        /// </summary>
        public Task ShowToastAsync(string message, int toastLength = 1)
        {
            UserDialogs.Instance.Toast(message, TimeSpan.FromSeconds(toastLength));
            // The toast is not awaited: the task is already complete while the toast is still
            // showing.
            return Task.CompletedTask;
        }

        public Task ShowToastAsync(string message, EToastDuration toastDuration)
        {
            // The enum's integer value is taken as seconds, so a member worth 3 shows the toast
            // for three seconds.
            return ShowToastAsync(message, (int)toastDuration);
        }

        public Task<bool> ShowConfirmAsync(string message, string title, string okText, string cancelText)
        {
            return UserDialogs.Instance.ConfirmAsync(message, title, okText, cancelText);
        }

        /// <summary>
        /// The overlay stays up until HideLoading is called, so each ShowLoading needs a matching
        /// HideLoading on every path, failures included.
        /// </summary>
        public void ShowLoading(string title)
        {
            UserDialogs.Instance.ShowLoading(title);
        }

        public void HideLoading()
        {
            UserDialogs.Instance.HideLoading();
        }
    }
}
