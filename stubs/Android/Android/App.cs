// Stand-in for Android.App (Mono.Android): activities and the application context, pending intents,
// alarms, notifications and alert dialogs, headless. The activity's results, alarms and pending intents
// are delivered on the main thread (MainLooper). What the notification manager and the dialogs were
// told is kept for a test to read.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public string Label { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class Application : Context
    {
        static readonly Application context = new Application();

        /// <summary>The application context (the same one for the whole process).</summary>
        public static Context Context => context;
    }

    public class Activity : Context
    {
        /// <summary>The activity on screen: the last one launched and not finished.</summary>
        public static Activity Current { get; private set; }

        /// <summary>
        /// Answers StartActivityForResult in place of the app that would be started (a test or the host
        /// sets it): given the intent and request code, the result to deliver, or null to answer later
        /// through SendActivityResult. When no answer is set, the started app answers Result.Canceled.
        /// </summary>
        public static Func<Intent, int, (Result resultCode, Intent data)?> ResultFor { get; set; }

        readonly List<(Intent intent, int requestCode)> startedForResult = new List<(Intent, int)>();

        public Intent Intent { get; set; }
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public Views.Window Window { get; }
        public int ThemeResId { get; private set; }
        public bool IsFinishing { get; private set; }

        /// <summary>The intents given to StartActivityForResult, oldest first.</summary>
        public IReadOnlyList<(Intent intent, int requestCode)> StartedForResult {
            get { lock (startedForResult) return startedForResult.ToArray(); }
        }

        public Activity() {
            Window = new Views.Window(this);
        }

        /// <summary>What the system does to start the activity: OnCreate, OnStart, OnResume, on the
        /// calling thread, which becomes the main thread.</summary>
        public void Launch(Bundle savedInstanceState = null) {
            MainLooper.Invoke(() => {
                Current = this;
                if (Intent == null) Intent = new Intent();
                OnCreate(savedInstanceState);
                OnStart();
                OnResume();
            });
        }

        public virtual void SetTheme(int resid) { ThemeResId = resid; }

        public void RunOnUiThread(Action action) {
            if (MainLooper.IsMainThread) action();
            else MainLooper.Post(action);
        }

        public void StartActivityForResult(Intent intent, int requestCode) {
            lock (startedForResult) startedForResult.Add((intent, requestCode));
            var answer = ResultFor;
            (Result resultCode, Intent data)? result = answer != null ? answer(intent, requestCode) : (Result.Canceled, null);
            if (result != null) SendActivityResult(requestCode, result.Value.resultCode, result.Value.data);
        }

        /// <summary>Delivers the result of a started app to OnActivityResult on the main thread.</summary>
        public void SendActivityResult(int requestCode, Result resultCode, Intent data) {
            MainLooper.Post(() => OnActivityResult(requestCode, resultCode, data));
        }

        public void Finish() {
            IsFinishing = true;
            if (Current == this) Current = null;
            MainLooper.Quit();
        }

        internal void SendNewIntent(Intent intent) => OnNewIntent(intent);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728,
        CancelCurrent = 268435456
    }

    /// <summary>An intent to deliver later: to an activity (OnNewIntent of the running one, else a new
    /// launch) or to a broadcast receiver (a new instance's OnReceive). Each call gives a new one; the app
    /// gives each its own request code.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        readonly bool broadcast;

        PendingIntent(bool broadcast, int requestCode, Intent intent, PendingIntentFlags flags) {
            this.broadcast = broadcast;
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        public int RequestCode { get; }
        public Intent Intent { get; }
        public PendingIntentFlags Flags { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(false, requestCode, intent, flags);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(true, requestCode, intent, flags);

        /// <summary>Sends the intent (as tapping a notification does); it is delivered on the main thread.</summary>
        public void Send() => MainLooper.Post(Deliver);

        internal void Deliver() {
            Type type = Intent.ComponentType;
            if (type == null) return;
            if (broadcast) {
                var receiver = (BroadcastReceiver)Activator.CreateInstance(type);
                receiver.OnReceive(Application.Context, Intent);
            }
            else if (Activity.Current != null && Activity.Current.GetType() == type) {
                Activity.Current.SendNewIntent(Intent);
            }
            else {
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = Intent;
                activity.Launch();
            }
        }
    }

    public enum AlarmType
    {
        RtcWakeup = 0
    }

    public sealed class AlarmManager : Java.Lang.Object
    {
        readonly List<(long triggerAtMillis, PendingIntent operation)> scheduled = new List<(long, PendingIntent)>();

        /// <summary>Every alarm set (wall-clock UTC milliseconds), oldest first.</summary>
        public IReadOnlyList<(long triggerAtMillis, PendingIntent operation)> Scheduled {
            get { lock (scheduled) return scheduled.ToArray(); }
        }

        /// <summary>Fires the operation on the main thread when the wall clock reaches triggerAtMillis.</summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) {
            lock (scheduled) scheduled.Add((triggerAtMillis, operation));
            long delay = triggerAtMillis - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            MainLooper.PostDelayed(operation.Deliver, TimeSpan.FromMilliseconds(Math.Max(0, delay)));
        }
    }

    public enum NotificationImportance
    {
        Default = 3
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance) {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public Java.Lang.ICharSequence Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    public sealed class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }
        public string ContentTitle { get; internal set; }
        public string ContentText { get; internal set; }
        /// <summary>What tapping the notification sends (ContentIntent.Send()).</summary>
        public PendingIntent ContentIntent { get; internal set; }
        public Graphics.Bitmap LargeIcon { get; internal set; }
        public int Icon { get; internal set; }
        public NotificationDefaults Defaults { get; internal set; }
    }

    public sealed class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        readonly List<KeyValuePair<int, Notification>> posted = new List<KeyValuePair<int, Notification>>();

        public void CreateNotificationChannel(NotificationChannel channel) {
            lock (channels) channels[channel.Id] = channel;
        }

        public NotificationChannel GetNotificationChannel(string channelId) {
            lock (channels) return channels.TryGetValue(channelId, out var c) ? c : null;
        }

        public void Notify(int id, Notification notification) {
            lock (posted) posted.Add(new KeyValuePair<int, Notification>(id, notification));
        }

        /// <summary>Every notification posted (id and notification), oldest first.</summary>
        public IReadOnlyList<KeyValuePair<int, Notification>> Posted {
            get { lock (posted) return posted.ToArray(); }
        }
    }

    /// <summary>A dialog with a positive and a negative button. It waits for a tap: the driver of the host
    /// (a test) answers through Answer, or later with Click on the dialog (LastShown).</summary>
    public class AlertDialog : Java.Lang.Object
    {
        /// <summary>Given the dialog shown, the button to press at once; null leaves it showing.</summary>
        public static Func<AlertDialog, DialogButtonType?> Answer { get; set; }
        public static AlertDialog LastShown { get; private set; }

        EventHandler<DialogClickEventArgs> positive, negative;

        public string Title { get; private set; }
        public string Message { get; private set; }
        public string PositiveButtonText { get; private set; }
        public string NegativeButtonText { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool IsShowing { get; private set; }

        public void Show() {
            IsShowing = true;
            LastShown = this;
            var button = Answer?.Invoke(this);
            if (button != null) Click(button.Value);
        }

        /// <summary>Taps a button: its handler runs and the dialog closes.</summary>
        public void Click(DialogButtonType which) {
            if (!IsShowing) return;
            IsShowing = false;
            var handler = which == DialogButtonType.Positive ? positive : negative;
            handler?.Invoke(this, new DialogClickEventArgs(which));
        }

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { }

            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) {
                dialog.PositiveButtonText = text;
                dialog.positive = handler;
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) {
                dialog.NegativeButtonText = text;
                dialog.negative = handler;
                return this;
            }

            public AlertDialog Show() {
                dialog.Show();
                return dialog;
            }
        }
    }
}
