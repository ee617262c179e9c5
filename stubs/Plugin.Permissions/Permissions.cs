// Stand-in for Plugin.Permissions (runtime permissions), off the device. The host grants what the app
// asks; the Android head forwards the results Android gives it through OnRequestPermissionsResult, and
// a permission Android reported as denied reads as denied afterwards.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Unknown,
        Camera,
        Location,
        Microphone,
        Storage
    }

    public enum PermissionStatus
    {
        Denied,
        Granted,
        Unknown
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current => PermissionsImplementation.Current;
    }

    public class PermissionsImplementation : IPermissions
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        readonly Dictionary<string, bool> androidResults = new Dictionary<string, bool>();

        /// <summary>The Android permission names this plugin asks for each permission (the ones the head reports).</summary>
        static readonly Dictionary<Permission, string[]> androidNames = new Dictionary<Permission, string[]> {
            { Permission.Camera, new[] { "android.permission.CAMERA" } },
            { Permission.Location, new[] { "android.permission.ACCESS_FINE_LOCATION", "android.permission.ACCESS_COARSE_LOCATION" } },
            { Permission.Microphone, new[] { "android.permission.RECORD_AUDIO" } },
            { Permission.Storage, new[] { "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE" } },
        };

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) {
            lock (androidResults) {
                if (androidNames.TryGetValue(permission, out var names))
                    foreach (string name in names)
                        if (androidResults.TryGetValue(name, out bool granted) && !granted)
                            return Task.FromResult(PermissionStatus.Denied);
            }
            return Task.FromResult(PermissionStatus.Granted);
        }

        public async Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions) {
            var result = new Dictionary<Permission, PermissionStatus>();
            foreach (var permission in permissions)
                result[permission] = await CheckPermissionStatusAsync(permission);
            return result;
        }

        /// <summary>
        /// Called by the Android activity with Android's answer. The grant results are Android's
        /// Permission values (Granted = 0, Denied = -1), taken as any enum so this library stays netstandard.
        /// </summary>
        public void OnRequestPermissionsResult<TGrant>(int requestCode, string[] permissions, TGrant[] grantResults) where TGrant : struct, Enum {
            lock (androidResults) {
                for (int i = 0; i < permissions.Length && i < grantResults.Length; i++)
                    androidResults[permissions[i]] = Convert.ToInt32(grantResults[i]) == 0;
            }
        }
    }
}
