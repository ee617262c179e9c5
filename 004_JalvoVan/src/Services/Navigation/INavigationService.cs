/*
 * Moves between view models and their pages and shows modal dialogs. Navigation takes a
 * ViewModelBase type, optionally with a parameter, and PreviousPageViewModel exposes the prior
 * page's view model. Dialogs take a DialogViewModelBase type and report through a callback given a
 * bool? result and the dialog's view model. Dedicated dialogs collect text, pass codes, numbers,
 * prices, guest counts and choices. The back stack can be trimmed or cleared, or pages popped to
 * root.
 */
using Brimera.Objects;
using JalvoVan.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoVan.Services.Navigation
{
    public interface INavigationService
    {
        ViewModelBase PreviousPageViewModel { get; }
        Task InitializeAsync();
        Task ClearNavigationStackAsync();
        Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase;
        Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase;
        /// <summary>
        /// The DialogViewModelBase&lt;TViewModel&gt; constraint ties each dialog view model to its
        /// own type, so the callback receives that concrete view model.
        /// </summary>
        Task ShowDialogAsync<TViewModel>(Action<bool?, TViewModel> callback, bool animated = true) where TViewModel : DialogViewModelBase<TViewModel>;
        Task ShowDialogAsync<TViewModel>(object parameter,Action<bool?, TViewModel> callback, bool animated=true) where TViewModel : DialogViewModelBase<TViewModel>;
        /// <summary>
        /// Text input clears its text by default, while the pass code dialog below defaults
        /// isClearedText to false.
        /// </summary>
        Task ShowTextInputDialogAsync(string title, string message, string defaultValue, Action<bool?, string> callback, bool animated = true, bool isClearedText = true);
        Task ShowPassCodeDialogAsync(string title, string message, string defaultValue, Action<bool?, string> callback, bool animated = true, bool isClearedText = false);
        /// <summary>
        /// defaultValue is object here and for prices, yet the callbacks return a typed int or
        /// decimal.
        /// </summary>
        Task ShowNumberDialogAsync(string title, string message, object defaultValue, Action<bool?, int> callback, bool animated = true);
        Task ShowPriceDialogAsync(string title, string message, object defaultValue, Action<bool?, decimal> callback, bool animated = true);
        /// <summary>
        /// The callback receives the int count plus an extra bool, and a SalesType is passed in
        /// with the default.
        /// </summary>
        Task ShowGuestCountInputDialogAsync(string title, string message, object defaultValue, SalesType salesType, Action<bool?, int, bool> callback, bool animated = true);
        Task ShowChoiceDialogAsync(string title, string message, IEnumerable<ChoiceItem> choices, object defaultChoice, Action<bool?, ChoiceItem> callback, bool animated = true);
        /// <summary>
        /// Unlike the other dialogs, this one returns its bool through the Task instead of a
        /// callback, starting from startDecountTimeSpan.
        /// </summary>
        Task<bool> ShowDecountDialogAsync(string title, string message, TimeSpan startDecountTimeSpan, bool animated = true);
        Task CloseDialogAsync(bool tags = true);
        Task RemoveLastFromBackStackAsync();
        Task RemoveBackStackAsync();
        Task PopToRootAsync(bool animated = true);
        Task PopAsync(bool animated=true);
    }
}
