/*
 * Shows messages to the user: alerts, notifications, toasts timed either in seconds or by an
 * EToastDuration, confirmations whose awaited bool gives the answer, and a loading indicator shown
 * and hidden synchronously.
 */
using System.Threading.Tasks;
using Brimera.Objects;

namespace JalvoVan.Services.Dialog
{
    public interface IDialogService
    {
        Task ShowAlertAsync(string message, string title, string buttonLabel);
        Task ShowNotificationAsync(string message);
        /// <summary>
        /// toastLength is the display time in seconds.
        /// </summary>
        Task ShowToastAsync(string message, int toastLength = 1);
        Task ShowToastAsync(string message, EToastDuration toastDuration);

        Task<bool> ShowConfirmAsync(string message, string title, string okText, string cancelText);
        void ShowLoading(string title);
        void HideLoading();
    }
}
