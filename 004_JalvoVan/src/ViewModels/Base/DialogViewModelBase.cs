using System;

namespace JalvoVan.ViewModels.Base
{
    /// <summary>
    /// Base of the view models shown through INavigationService.ShowDialogAsync. The dialog
    /// answers through Callback (true = ok, false = cancel, null = no answer); the opener closes
    /// the dialog in its callback.
    /// </summary>
    public abstract class DialogViewModelBase<T> : ViewModelBase where T : DialogViewModelBase<T>
    {
        public Action<bool?, T> Callback { get; set; }

        /// <summary>
        /// Called by the dialog page when the device back button is pressed; the page stays open
        /// and the dialog answers as a cancel unless the view model overrides this.
        /// </summary>
        public virtual void OnBackButtonPressed()
        {
            Callback?.Invoke(false, (T)this);
        }
    }
}
