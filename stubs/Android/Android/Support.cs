// Stand-in for the Android support library's NotificationCompat (Android.Support.V4.App): builds the
// Notification the notification manager posts.
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Android.Support.V4.App
{
    public class NotificationCompat
    {
        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId) { notification.ChannelId = channelId; }

            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetContentTitle(string title) { notification.ContentTitle = title; return this; }
            public Builder SetContentText(string text) { notification.ContentText = text; return this; }
            public Builder SetLargeIcon(Bitmap icon) { notification.LargeIcon = icon; return this; }
            public Builder SetSmallIcon(int icon) { notification.Icon = icon; return this; }
            public Builder SetDefaults(int defaults) { notification.Defaults = (NotificationDefaults)defaults; return this; }

            /// <summary>
            /// Returns the builder's one Notification, so later setters change it; Android builds a
            /// new Notification each call.
            /// </summary>
            public Notification Build() => notification;
        }
    }
}
