/*
 * Finds a view model's page type by reflection, creates the page, attaches the view model, and
 * hooks the page's appearing and disappearing events to it. Plain pages are pushed onto
 * Application.Current.MainPage, while dialogs go on the modal stack. Each dialog's callback is
 * wrapped so the returned task completes when the view model answers. The class has no fields, so
 * all state lives in MainPage and its stacks. InitializeAsync should run first; until it does,
 * dialog methods fail and most stack methods do nothing.
 */
using Brimera.Objects;
using JalvoVan.ViewModels;
using JalvoVan.ViewModels.Base;
using JalvoVan.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace JalvoVan.Services.Navigation
{
    /// <summary>
    /// Navigation by view model type. The view of JalvoVan.ViewModels[.Sub].XViewModel is
    /// JalvoVan.Views[.Sub].XView (or JalvoVan.Views[.Sub].X when no XView exists, e.g.
    /// GuestCountInputDialog). Pages go on the main NavigationPage; dialogs are modal pages,
    /// each in its own NavigationPage so its title shows, and are closed by CloseDialogAsync.
    /// </summary>
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// The page is looked up by this full name in this class's assembly, so renaming or moving
        /// that view makes InitializeAsync throw.
        /// </summary>
        private const string MainViewTypeName = "JalvoVan.Views.SalesOrderMainView";

        private static Application CurrentApplication => Application.Current;

        /// <summary>
        /// MainPage is read each time; dialog methods throw if MainPage is not set yet.
        /// </summary>
        private static INavigation Navigation => CurrentApplication.MainPage.Navigation;

        public ViewModelBase PreviousPageViewModel
        {
            get
            {
                // Null is also returned when the page's BindingContext is not a ViewModelBase. For
                // a stack of Main and Cart, the answer is Main's view model.
                if (!(CurrentApplication.MainPage is NavigationPage mainPage))
                    return null;
                var stack = mainPage.Navigation.NavigationStack;
                if (stack.Count < 2)
                    return null;
                return stack[stack.Count - 2].BindingContext as ViewModelBase;
            }
        }

        /// <summary>
        /// Shows the order-taking page (SalesOrderMainView) as the root of the main NavigationPage.
        /// </summary>
        public async Task InitializeAsync()
        {
            var mainViewType = typeof(NavigationService).GetTypeInfo().Assembly.GetType(MainViewTypeName);
            if (mainViewType == null)
                throw new InvalidOperationException(MainViewTypeName + " is not in the build");

            var page = (Page)Activator.CreateInstance(mainViewType);
            // The page is hooked before it becomes MainPage, so its first Appearing already
            // reaches the view model.
            HookPage(page);
            CurrentApplication.MainPage = new NavigationPage(page);
            // The main view model gets a null parameter. If the view wired no ViewModelBase,
            // nothing is initialized.
            if (page.BindingContext is ViewModelBase viewModel)
                await viewModel.InitializeAsync(null);
        }

        public Task ClearNavigationStackAsync()
        {
            // Only the top page is kept; every page below it is removed without animation.
            return RemoveBackStackAsync();
        }

        public Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase
        {
            return NavigateToAsync<TViewModel>(null);
        }

        public async Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase
        {
            // The parameter is not used to build the page; it goes only to InitializeAsync after
            // the page is shown.
            var page = CreatePage<TViewModel>(null);
            if (CurrentApplication.MainPage is NavigationPage navigationPage)
                await navigationPage.PushAsync(page);
            else
                CurrentApplication.MainPage = new NavigationPage(page);
            // CreatePage has left a TViewModel as binding context, so this cast holds as long as
            // the container returned one.
            await ((ViewModelBase)page.BindingContext).InitializeAsync(parameter);
        }

        public Task ShowDialogAsync<TViewModel>(Action<bool?, TViewModel> callback, bool animated = true) where TViewModel : DialogViewModelBase<TViewModel>
        {
            // A null view model lets CreatePage take the view's own view model or resolve one.
            return ShowDialogAsync(null, null, callback, animated);
        }

        public Task ShowDialogAsync<TViewModel>(object parameter, Action<bool?, TViewModel> callback, bool animated = true) where TViewModel : DialogViewModelBase<TViewModel>
        {
            return ShowDialogAsync(null, parameter, callback, animated);
        }

        /// <summary>
        /// Builds the view (and its view model, unless one is given), initializes the view model
        /// with the parameter, shows the view as a modal page and completes once the view model
        /// has answered through its Callback. The callback given here receives that answer; it is
        /// the caller's callback that closes the dialog.
        /// </summary>
        private async Task ShowDialogAsync<TViewModel>(TViewModel viewModel, object parameter, Action<bool?, TViewModel> callback, bool animated) where TViewModel : DialogViewModelBase<TViewModel>
        {
            var page = CreatePage<TViewModel>(viewModel);
            // The view model is read back from the page because CreatePage may have used the
            // view's own.
            viewModel = (TViewModel)page.BindingContext;

            // Continuations run asynchronously, so the caller's callback below runs before the
            // awaiting code resumes instead of being overtaken inside TrySetResult. A second
            // answer is ignored by TrySetResult, but the caller's callback still runs each time.
            var answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            viewModel.Callback = (dialogResult, vm) =>
            {
                answered.TrySetResult(true);
                callback?.Invoke(dialogResult, vm);
            };

            // The view model is initialized before the push, so the page opens with its data in
            // place.
            await viewModel.InitializeAsync(parameter);
            await Navigation.PushModalAsync(new NavigationPage(page), animated);
            // The task ends when the view model answers, not when the page closes; a view model
            // that never calls Callback leaves the caller waiting.
            await answered.Task;
        }

        public Task ShowTextInputDialogAsync(string title, string message, string defaultValue, Action<bool?, string> callback, bool animated = true, bool isClearedText = true)
        {
            var viewModel = CreateInputDialogViewModel(title, message, defaultValue, EDialogInputType.String, false, isClearedText);
            return ShowDialogAsync(viewModel, null, (dialogResult, vm) => callback?.Invoke(dialogResult, vm.Value), animated);
        }

        public Task ShowPassCodeDialogAsync(string title, string message, string defaultValue, Action<bool?, string> callback, bool animated = true, bool isClearedText = false)
        {
            // This is the same dialog as text input, except that IsPassword is true and the text
            // is kept by default.
            var viewModel = CreateInputDialogViewModel(title, message, defaultValue, EDialogInputType.String, true, isClearedText);
            return ShowDialogAsync(viewModel, null, (dialogResult, vm) => callback?.Invoke(dialogResult, vm.Value), animated);
        }

        public Task ShowNumberDialogAsync(string title, string message, object defaultValue, Action<bool?, int> callback, bool animated = true)
        {
            // An integral default such as 12.0m is shown as "12".
            var viewModel = CreateInputDialogViewModel(title, message, FormatDefaultValue(defaultValue, EDialogInputType.Int), EDialogInputType.Int, false, true);
            return ShowDialogAsync(viewModel, null, (dialogResult, vm) => callback?.Invoke(dialogResult, vm.IntValue), animated);
        }

        public Task ShowPriceDialogAsync(string title, string message, object defaultValue, Action<bool?, decimal> callback, bool animated = true)
        {
            var viewModel = CreateInputDialogViewModel(title, message, FormatDefaultValue(defaultValue, EDialogInputType.Decimal), EDialogInputType.Decimal, false, true);
            return ShowDialogAsync(viewModel, null, (dialogResult, vm) => callback?.Invoke(dialogResult, vm.DecimalValue), animated);
        }

        public Task ShowGuestCountInputDialogAsync(string title, string message, object defaultValue, SalesType salesType, Action<bool?, int, bool> callback, bool animated = true)
        {
            var viewModel = ViewModelLocator.Resolve<GuestCountInputDialogViewModel>();
            viewModel.Title = title;
            viewModel.Message = message;
            viewModel.SalesType = salesType;
            viewModel.Value = FormatDefaultValue(defaultValue, EDialogInputType.Int);
            // A default of 0 or 0.0 formats to "0" and is shown as an empty entry.
            if (viewModel.Value == "0")
                viewModel.Value = string.Empty;
            return ShowDialogAsync(viewModel, null, (dialogResult, vm) => callback?.Invoke(dialogResult, vm.GuestCount, vm.IsLimSelected), animated);
        }

        public Task ShowChoiceDialogAsync(string title, string message, IEnumerable<ChoiceItem> choices, object defaultChoice, Action<bool?, ChoiceItem> callback, bool animated = true)
        {
            var viewModel = ViewModelLocator.Resolve<ChoiceDialogViewModel>();
            viewModel.Title = title;
            viewModel.Message = message;
            viewModel.Choices = choices?.ToList() ?? new List<ChoiceItem>();
            // The default choice is either one of the items or the Value of one of them.
            viewModel.SelectedChoice = viewModel.Choices.FirstOrDefault(it => defaultChoice != null && (ReferenceEquals(it, defaultChoice) || Equals(it.Value, defaultChoice)));
            return ShowDialogAsync(viewModel, null, (dialogResult, vm) => callback?.Invoke(dialogResult, vm.SelectedChoice), animated);
        }

        /// <summary>
        /// Asks a yes/no question that answers yes by itself when the countdown ends. The dialog
        /// closes itself before the answer is returned.
        /// </summary>
        public async Task<bool> ShowDecountDialogAsync(string title, string message, TimeSpan startDecountTimeSpan, bool animated = true)
        {
            var viewModel = ViewModelLocator.Resolve<DecountDialogViewModel>();
            viewModel.Title = title;
            viewModel.Message = message;
            viewModel.RemainingTime = startDecountTimeSpan;

            bool result = false;
            // A null answer counts as no, and result stays false unless the callback runs.
            await ShowDialogAsync(viewModel, null, (dialogResult, vm) => result = dialogResult ?? false, animated);
            // This pops whichever modal is on top once the answer has arrived.
            await CloseDialogAsync(animated);
            return result;
        }

        public async Task CloseDialogAsync(bool animated = true)
        {
            // Only the topmost modal is closed; with no modal open, nothing happens.
            if (Navigation.ModalStack.Count > 0)
                await Navigation.PopModalAsync(animated);
        }

        public Task RemoveLastFromBackStackAsync()
        {
            // This removes the page just under the top one, so a stack of A, B and C becomes A and
            // C. With fewer than two pages, nothing happens.
            if (CurrentApplication.MainPage is NavigationPage mainPage && mainPage.Navigation.NavigationStack.Count >= 2)
            {
                var stack = mainPage.Navigation.NavigationStack;
                mainPage.Navigation.RemovePage(stack[stack.Count - 2]);
            }
            return Task.FromResult(true);
        }

        public Task RemoveBackStackAsync()
        {
            if (CurrentApplication.MainPage is NavigationPage mainPage)
            {
                var stack = mainPage.Navigation.NavigationStack;
                // Going down from the page under the top to index 0 keeps every index valid while
                // pages are removed: for A, B and C, it removes B, then A, leaving C.
                for (int i = stack.Count - 2; i >= 0; i--)
                    mainPage.Navigation.RemovePage(stack[i]);
            }
            return Task.FromResult(true);
        }

        public async Task PopToRootAsync(bool animated = true)
        {
            if (CurrentApplication.MainPage is NavigationPage mainPage)
                await mainPage.PopToRootAsync(animated);
        }

        public async Task PopAsync(bool animated = true)
        {
            // The root page is never popped.
            if (CurrentApplication.MainPage is NavigationPage mainPage && mainPage.Navigation.NavigationStack.Count > 1)
                await mainPage.PopAsync(animated);
        }

        #region Pages

        private static InputDialogViewModel CreateInputDialogViewModel(string title, string message, string defaultValue, EDialogInputType inputType, bool isPassword, bool isClearedText)
        {
            var viewModel = ViewModelLocator.Resolve<InputDialogViewModel>();
            viewModel.Title = title;
            viewModel.Message = message;
            viewModel.InputType = inputType;
            viewModel.IsPassword = isPassword;
            viewModel.IsClearedText = isClearedText;
            viewModel.Value = defaultValue;
            return viewModel;
        }

        /// <summary>
        /// Text shown at first in a number or price entry: an integral number drops its decimals
        /// for an int entry.
        /// </summary>
        private static string FormatDefaultValue(object defaultValue, EDialogInputType inputType)
        {
            if (defaultValue == null)
                return string.Empty;
            // Only non-string convertible values are reduced: 3.0 becomes "3", and 2.5 falls
            // through. A double outside decimal's range, or an integral value beyond long, throws
            // OverflowException.
            if (inputType == EDialogInputType.Int && defaultValue is IConvertible && !(defaultValue is string))
            {
                decimal number = Convert.ToDecimal(defaultValue, CultureInfo.InvariantCulture);
                if (number == decimal.Truncate(number))
                    return ((long)number).ToString(CultureInfo.InvariantCulture);
            }
            // The invariant culture always writes the decimal point as ".", so 2.5m becomes "2.5"
            // whatever the device's language.
            return Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds the view of TViewModel. Its view model is the one given, else the one the view
        /// wired itself (AutoWireViewModel or XAML BindingContext), else one from the container.
        /// </summary>
        private static Page CreatePage<TViewModel>(TViewModel viewModel) where TViewModel : ViewModelBase
        {
            var viewType = GetPageTypeForViewModel(typeof(TViewModel));
            if (viewType == null)
                throw new InvalidOperationException("No view for " + typeof(TViewModel).FullName);

            // The view needs a public parameterless constructor, and that constructor may set its
            // own BindingContext.
            var page = (Page)Activator.CreateInstance(viewType);
            if (viewModel != null)
                page.BindingContext = viewModel;
            else if (!(page.BindingContext is TViewModel))
                page.BindingContext = ViewModelLocator.Resolve<TViewModel>();

            HookPage(page);
            return page;
        }

        private static Type GetPageTypeForViewModel(Type viewModelType)
        {
            var assembly = viewModelType.GetTypeInfo().Assembly;
            // For example, JalvoVan.ViewModels.Dialogs.InputDialogViewModel becomes
            // JalvoVan.Views.Dialogs.InputDialogView, with JalvoVan.Views.Dialogs.InputDialog as
            // the fallback. Views are searched only in the view model's assembly.
            var viewName = viewModelType.FullName.Replace(".ViewModels.", ".Views.");
            if (viewName.EndsWith("ViewModel", StringComparison.Ordinal))
                viewName = viewName.Substring(0, viewName.Length - "Model".Length);

            return assembly.GetType(viewName)
                ?? assembly.GetType(viewName.Substring(0, viewName.Length - "View".Length));
        }

        /// <summary>
        /// Passes the page's appearing/disappearing on to its view model.
        /// </summary>
        private static void HookPage(Page page)
        {
            // The handlers read BindingContext when the event fires, so a view model attached
            // after hooking still gets the calls. The handlers are never removed.
            page.Appearing += (sender, e) => ((page.BindingContext) as ViewModelBase)?.OnAppearing();
            page.Disappearing += (sender, e) => ((page.BindingContext) as ViewModelBase)?.OnDisappearing();
        }

        #endregion
    }
}
