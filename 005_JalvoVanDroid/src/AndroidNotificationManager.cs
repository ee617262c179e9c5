/*
 * Posts local notifications either at once or at a set time. SendNotification calls Show directly,
 * or puts the title and message into a broadcast intent that AlarmManager delivers later. When
 * that alarm fires, AlarmHandler reads the extras and calls Show on the static Instance. Show
 * builds a notification whose tap reopens MainActivity with the same extras, and MainActivity
 * passes them to ReceiveNotification, which raises NotificationReceived. Show needs manager, which
 * CreateNotificationChannel sets, so the constructor runs it and publishes Instance before
 * anything else can call in.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using System;
using JalvoVan.Services;

using AndroidApp = Android.App.Application;
using AndroidX = Android.Support.V4.App;

[assembly: Xamarin.Forms.Dependency(typeof(JalvoVan.Droid.AndroidNotificationManager))]
namespace JalvoVan.Droid
{
    public class AndroidNotificationManager : INotificationManager
    {

        const string channelId = "default";
        const string channelName = "Default";
        const string channelDescription = "The default channel for notifications.";

        /// <summary>
        /// These extra names are shared by the alarm intent, the notification tap intent,
        /// AlarmHandler and MainActivity, so all of them must use the same strings.
        /// </summary>
        public const string TitleKey = "title";
        public const string MessageKey = "message";

        bool channelInitialized = false;
        /// <summary>
        /// Notify replaces an existing notification with the same id, so this counter goes up on
        /// each Show to keep earlier notifications on screen.
        /// </summary>
        int messageId = 0;
        /// <summary>
        /// Each PendingIntent gets a new request code so earlier pending intents are not replaced.
        /// </summary>
        // Seeded from the uptime clock so request codes from an earlier run of the app are not reused.
        int pendingIntentId = Environment.TickCount;

        public event EventHandler NotificationReceived;

        NotificationManager manager;

        public static AndroidNotificationManager Instance { get; private set; }

        /// <summary>
        /// DependencyService builds the one instance; it initializes itself so AlarmHandler finds it.
        /// </summary>
        public AndroidNotificationManager()
        {
            Initialize();
        }

        public void Initialize()
        {
            CreateNotificationChannel();
            Instance = this;
        }

        public void SendNotification(string title, string message, DateTime? notifyTime = null)
        {
            if (!channelInitialized)
            {
                CreateNotificationChannel();
            }

            if (notifyTime != null)
            {
                Intent intent = new Intent(AndroidApp.Context, typeof(AlarmHandler));
                intent.PutExtra(TitleKey, title);
                intent.PutExtra(MessageKey, message);
                // CancelCurrent drops any pending intent with the same request code, so the fresh
                // pendingIntentId on each call keeps earlier scheduled alarms alive.
                PendingIntent pendingIntent = PendingIntent.GetBroadcast(AndroidApp.Context, pendingIntentId++, intent, PendingIntentFlags.CancelCurrent);
                var triggerTime = GetNotifyTime(notifyTime.Value);
                var alarmManager = AndroidApp.Context.GetSystemService(Context.AlarmService) as AlarmManager;
                // RtcWakeup takes wall-clock milliseconds since the Unix epoch, which
                // GetNotifyTime produces, and wakes the device to deliver the broadcast.
                alarmManager.Set(AlarmType.RtcWakeup, triggerTime, pendingIntent);
            }
            else
            {
                Show(title, message);
            }
        }

        public void ReceiveNotification(string title, string message)
        {
            var args = new NotificationEventArgs()
            {
                Title = title,
                Message = message,
            };
            // The event is raised with a null sender, so subscribers get the data only through
            // NotificationEventArgs.
            NotificationReceived?.Invoke(null, args);
        }

        public void Show(string title, string message)
        {
            Intent intent = new Intent(AndroidApp.Context, typeof(MainActivity));
            intent.PutExtra(TitleKey, title);
            intent.PutExtra(MessageKey, message);

            // The tap opens MainActivity. Because that activity uses SingleTop, a running instance
            // gets this intent in OnNewIntent rather than OnCreate.
            PendingIntent pendingIntent = PendingIntent.GetActivity(AndroidApp.Context, pendingIntentId++, intent, PendingIntentFlags.UpdateCurrent);

            AndroidX.NotificationCompat.Builder builder = new AndroidX.NotificationCompat.Builder(AndroidApp.Context, channelId)
                                .SetContentIntent(pendingIntent)
                                .SetContentTitle(title)
                                .SetContentText(message)
                                .SetLargeIcon(BitmapFactory.DecodeResource(AndroidApp.Context.Resources, Resource.Mipmap.Logo))
                                .SetSmallIcon(Resource.Mipmap.Logo)
                                .SetDefaults((int)NotificationDefaults.Sound | (int)NotificationDefaults.Vibrate);

            var notification = builder.Build();
            manager.Notify(messageId++, notification);
        }

        void CreateNotificationChannel()
        {
            // manager is assigned on every call. Below Android O there are no channels, so only
            // the manager is fetched there.
            manager = (NotificationManager)AndroidApp.Context.GetSystemService(AndroidApp.NotificationService);

            if ((int)Android.OS.Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.O)
            {
                var name = new Java.Lang.String(channelName);
                var channel = new NotificationChannel(channelId, name, NotificationImportance.Default)
                {
                    Description = channelDescription
                };
                manager.CreateNotificationChannel(channel);
            }

            channelInitialized = true;
        }

        private long GetNotifyTime(DateTime notifyTime)
        {
            // ConvertTimeToUtc treats a local or unspecified time as local. Subtracting the
            // 62,135,596,800 seconds between year 1 and 1970 rebases the ticks on the Unix epoch.
            // For example, 1970-01-02 00:00 UTC becomes 864,000,000,000 ticks, which gives
            // 86,400,000 ms.
            DateTime utcTime = TimeZoneInfo.ConvertTimeToUtc(notifyTime);
            double epochDiff = (new DateTime(1970, 1, 1) - DateTime.MinValue).TotalSeconds;
            long utcAlarmTime = utcTime.AddSeconds(-epochDiff).Ticks / TimeSpan.TicksPerMillisecond;
            return utcAlarmTime;
        }
    }
}
