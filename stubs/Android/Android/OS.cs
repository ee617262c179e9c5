// Stand-in for Android.OS (Mono.Android): Bundle (the key/value extras of an Intent) and the OS version.
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, Java.Lang.Object> values;

        public Bundle() { values = new Dictionary<string, Java.Lang.Object>(); }
        internal Bundle(Bundle other) { values = new Dictionary<string, Java.Lang.Object>(other.values); }

        internal int Count => values.Count;
        internal void Put(string key, Java.Lang.Object value) => values[key] = value;

        public ICollection<string> KeySet() => new List<string>(values.Keys);

        public Java.Lang.Object Get(string key) => key != null && values.TryGetValue(key, out var v) ? v : null;
    }

    public enum BuildVersionCodes
    {
        O = 26,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The Android version the headless host answers as (9, API 28).</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }
}
