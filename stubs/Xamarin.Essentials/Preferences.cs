// Stand-in for Xamarin.Essentials.Preferences (the device's typed key/value store), off the device.
// The values are kept in a text file "preferences.txt" under the folder named by the environment
// variable JALVOVAN_DATA_DIR, else under the user's local application-data folder ("JalvoVan").
// One line per key: type, key and value separated by tabs (\ \t \n \r escaped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object locker = new object();

        /// <summary>The file the values are kept in; read again at each call, so a host or a test may change the folder.</summary>
        public static string FilePath {
            get {
                string dir = Environment.GetEnvironmentVariable("JALVOVAN_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "JalvoVan");
                return Path.Combine(dir, "preferences.txt");
            }
        }

        public static bool ContainsKey(string key) {
            lock (locker) return Load().ContainsKey(key);
        }

        public static void Remove(string key) {
            lock (locker) {
                var values = Load();
                if (values.Remove(key)) Save(values);
            }
        }

        public static void Clear() {
            lock (locker) Save(new Dictionary<string, KeyValuePair<char, string>>());
        }

        public static string Get(string key, string defaultValue) => Read(key, 's', defaultValue, s => s);
        public static bool Get(string key, bool defaultValue) => Read(key, 'b', defaultValue, s => s == "1");
        public static int Get(string key, int defaultValue) => Read(key, 'i', defaultValue, s => int.Parse(s, CultureInfo.InvariantCulture));

        /// <summary>As on the device, setting a null string removes the key.</summary>
        public static void Set(string key, string value) {
            if (value == null) Remove(key);
            else Write(key, 's', value);
        }
        public static void Set(string key, bool value) => Write(key, 'b', value ? "1" : "0");
        public static void Set(string key, int value) => Write(key, 'i', value.ToString(CultureInfo.InvariantCulture));

        // A key written with another type reads as the default value.
        static T Read<T>(string key, char type, T defaultValue, Func<string, T> parse) {
            lock (locker) {
                if (Load().TryGetValue(key, out var v) && v.Key == type)
                    return parse(v.Value);
                return defaultValue;
            }
        }

        static void Write(string key, char type, string value) {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (locker) {
                var values = Load();
                values[key] = new KeyValuePair<char, string>(type, value);
                Save(values);
            }
        }

        static Dictionary<string, KeyValuePair<char, string>> Load() {
            var values = new Dictionary<string, KeyValuePair<char, string>>();
            string path = FilePath;
            if (!File.Exists(path)) return values;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
                string[] parts = line.Split('\t');
                if (parts.Length == 3 && parts[0].Length == 1)
                    values[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
            }
            return values;
        }

        static void Save(Dictionary<string, KeyValuePair<char, string>> values) {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var sb = new StringBuilder();
            foreach (var kv in values)
                sb.Append(kv.Value.Key).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), Encoding.UTF8);
            if (File.Exists(path)) File.Replace(tmp, path, null);
            else File.Move(tmp, path);
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s) {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++) {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
