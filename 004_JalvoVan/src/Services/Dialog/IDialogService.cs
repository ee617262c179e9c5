using System.Threading.Tasks;

namespace JalvoVan.Services.Dialog
{
    public interface IDialogService
    {
        Task ShowAlertAsync(string message, string title, string buttonLabel);
        Task ShowNotificationAsync(string message);
        /// <summary>
        /// Returns void, unlike the alert and confirm methods, so it cannot be awaited.
        /// </summary>
        void ShowToastAsync(string message, int dismissInSecond);

        Task<bool> ShowConfirmAsync(string message, string title, string okText, string cancelText);
        void ShowLoading(string title);
        void HideLoading();
    }
}
