// Stand-in for Android.Content (Mono.Android): contexts, intents, broadcast receivers, dialog clicks,
// resources and the package-manager enums the Android head uses.
using System;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string BluetoothService = "bluetooth";
        public const string NotificationService = "notification";

        static readonly Res.Resources resources = new Res.Resources();
        static readonly App.AlarmManager alarmManager = new App.AlarmManager();
        static readonly App.NotificationManager notificationManager = new App.NotificationManager();
        static readonly Bluetooth.BluetoothManager bluetoothManager = new Bluetooth.BluetoothManager();

        public virtual Res.Resources Resources => resources;

        /// <summary>The device's services: one of each for the whole process, as on a device.</summary>
        public virtual Java.Lang.Object GetSystemService(string name) {
            switch (name) {
                case AlarmService: return alarmManager;
                case NotificationService: return notificationManager;
                case BluetoothService: return bluetoothManager;
                default: return null;
            }
        }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }
        public string ClassName { get; }
    }

    public class Intent : Java.Lang.Object
    {
        readonly Bundle extras = new Bundle();

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(Context packageContext, Type type) {
            ComponentType = type;
            Component = new ComponentName(type.Assembly.GetName().Name, type.FullName);
        }

        public string Action { get; set; }
        public ComponentName Component { get; private set; }
        /// <summary>The activity or receiver class an explicit intent names (Intent(Context, Type)).</summary>
        internal Type ComponentType { get; private set; }

        /// <summary>A copy of the extras, or null when none were put.</summary>
        public Bundle Extras => extras.Count == 0 ? null : new Bundle(extras);

        public Intent SetComponent(ComponentName component) {
            Component = component;
            ComponentType = null;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value == null ? null : new Java.Lang.String(value));
        public Intent PutExtra(string name, bool value) => Put(name, new Java.Lang.Boolean(value));
        public Intent PutExtra(string name, int value) => Put(name, new Java.Lang.Integer(value));

        /// <summary>The extra when it is a string, else null (as Android does for another type).</summary>
        public string GetStringExtra(string name) => (extras.Get(name) as Java.Lang.String)?.ToString();

        Intent Put(string name, Java.Lang.Object value) {
            extras.Put(name, value);
            return this;
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public enum DialogButtonType
    {
        Negative = -2,
        Positive = -1
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(DialogButtonType which) { Which = which; }
        public DialogButtonType Which { get; }
    }
}

namespace Android.Content.Res
{
    /// <summary>The app's resources; the headless host has no packaged drawables, only their ids.</summary>
    public sealed class Resources : Java.Lang.Object
    {
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        SensorLandscape = 6,
        SensorPortrait = 7,
        FullSensor = 10
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}
