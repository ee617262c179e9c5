// Stand-in for Xamarin.Essentials.Battery, off the device: the charge level (0 to 1) of the host
// machine's battery as Linux reports it, or 1 (full) when the machine runs on mains without a battery.
using System.Globalization;
using System.IO;

namespace Xamarin.Essentials
{
    public static class Battery
    {
        public static double ChargeLevel {
            get {
                const string root = "/sys/class/power_supply";
                if (Directory.Exists(root)) {
                    foreach (string dir in Directory.GetDirectories(root)) {
                        string type = Path.Combine(dir, "type"), capacity = Path.Combine(dir, "capacity");
                        if (File.Exists(type) && File.ReadAllText(type).Trim() == "Battery" && File.Exists(capacity)
                            && int.TryParse(File.ReadAllText(capacity).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int percent))
                            return percent / 100.0;
                    }
                }
                return 1.0;
            }
        }
    }
}
