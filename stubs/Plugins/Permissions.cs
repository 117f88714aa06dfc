// Stand-in for Plugin.Permissions: the headless phone grants every permission asked.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    /// <summary>
    /// Only two members here, where the real plugin's enum also has others such as Camera, Contacts
    /// and Location.
    /// </summary>
    public enum Permission { Unknown, Storage }
    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }
}

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(PermissionStatus.Granted);

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var results = new Dictionary<Permission, PermissionStatus>();
            foreach (var p in permissions)
                results[p] = PermissionStatus.Granted;
            return Task.FromResult(results);
        }
    }

    public static class CrossPermissions
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();
    }

    // Named by `using static Plugin.Permissions.Permissions` (bdnew); the app takes nothing from it.
    public static class Permissions { }
}
