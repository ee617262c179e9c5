/*
 * Receives the broadcast that AndroidNotificationManager.SendNotification schedules. When extras
 * are present, it reads the title and message under the shared keys and shows them through the
 * static Instance.
 */
using Android.App;
using Android.Content;
using Android.Widget;

namespace JalvoVan.Droid
{
    [BroadcastReceiver(Enabled = true, Label = "Local Notifications Broadcast Receiver")]
    public class AlarmHandler : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent?.Extras != null)
            {
                string title = intent.GetStringExtra(AndroidNotificationManager.TitleKey);
                string message = intent.GetStringExtra(AndroidNotificationManager.MessageKey);
                AndroidNotificationManager.Instance.Show(title, message);
            }
        }
    }
}
