// Stand-in for Acr.UserDialogs (loading overlay, toasts, alert and confirm dialogs), headless.
// What is shown is kept (Shown, LastToast, LastAlert, IsLoading) so a test can read it. A confirm's
// answer comes from whoever drives the host (the Answer hook), else the dialog's default button (OK).
// Alerts have only their OK button.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum ToastPosition
    {
        Bottom,
        Top
    }

    /// <summary>One dialog, toast or loading overlay as it was shown.</summary>
    public class ShownDialog
    {
        public string Kind { get; internal set; }      // "Loading", "Toast", "Alert", "Confirm"
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public string OkText { get; internal set; }
        public string CancelText { get; internal set; }
        public TimeSpan Duration { get; internal set; }
        /// <summary>Confirm: the button pressed (true for OK).</summary>
        public bool Result { get; internal set; }
    }

    public interface IUserDialogs
    {
        void ShowLoading(string title = null);
        void HideLoading();
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();

        /// <summary>The activity given by the Android head (Init(Activity) on the device).</summary>
        public static object Activity { get; private set; }

        public static void Init(object activity) { Activity = activity; }

        // ---- hooks for whoever drives the host (tests) ----

        /// <summary>Answers a confirm: true presses OK, false presses Cancel. Null: the default button (OK).</summary>
        public static Func<ShownDialog, bool> Answer { get; set; }

        static readonly List<ShownDialog> shown = new List<ShownDialog>();

        /// <summary>Everything shown since the start or the last ClearShown(), oldest first.</summary>
        public static IReadOnlyList<ShownDialog> Shown { get { lock (shown) return shown.ToArray(); } }
        public static ShownDialog LastToast { get; private set; }
        public static ShownDialog LastAlert { get; private set; }
        public static ShownDialog LastConfirm { get; private set; }
        public static bool IsLoading { get; internal set; }
        public static string LoadingTitle { get; internal set; }

        public static void ClearShown() {
            lock (shown) shown.Clear();
            LastToast = LastAlert = LastConfirm = null;
        }

        internal static ShownDialog Record(ShownDialog d) {
            lock (shown) shown.Add(d);
            if (d.Kind == "Toast") LastToast = d;
            else if (d.Kind == "Alert") LastAlert = d;
            else if (d.Kind == "Confirm") LastConfirm = d;
            return d;
        }
    }

    public class UserDialogsImpl : IUserDialogs
    {
        public void ShowLoading(string title = null) {
            UserDialogs.IsLoading = true;
            UserDialogs.LoadingTitle = title;
            UserDialogs.Record(new ShownDialog { Kind = "Loading", Title = title });
        }

        public void HideLoading() {
            UserDialogs.IsLoading = false;
            UserDialogs.LoadingTitle = null;
        }

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null) {
            UserDialogs.Record(new ShownDialog { Kind = "Toast", Message = title, Duration = dismissTimer ?? TimeSpan.FromSeconds(2.5) });
            return new Dismiss();
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null) {
            UserDialogs.Record(new ShownDialog { Kind = "Alert", Message = message, Title = title, OkText = okText ?? "Ok", Result = true });
            return Task.CompletedTask;
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null) {
            var d = new ShownDialog { Kind = "Confirm", Message = message, Title = title, OkText = okText ?? "Ok", CancelText = cancelText ?? "Cancel" };
            var answer = UserDialogs.Answer;
            d.Result = answer == null || answer(d);
            UserDialogs.Record(d);
            return Task.FromResult(d.Result);
        }

        class Dismiss : IDisposable
        {
            public void Dispose() { }
        }
    }
}
