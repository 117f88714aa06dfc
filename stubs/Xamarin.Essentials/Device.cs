// Stand-in for Xamarin.Essentials' device facts: DeviceInfo, AppInfo and VersionTracking of the headless phone.
using System;

namespace Xamarin.Essentials
{
    public enum DeviceType { Unknown, Physical, Virtual }

    public readonly struct DevicePlatform
    {
        readonly string name;
        DevicePlatform(string name) { this.name = name; }
        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");
        public override string ToString() => name ?? "";
    }

    public readonly struct DeviceIdiom
    {
        readonly string name;
        DeviceIdiom(string name) { this.name = name; }
        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public override string ToString() => name ?? "";
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// The host machine's name stands in for the device name the user set.
        /// </summary>
        public static string Name => Environment.MachineName;
        public static string Model => "Headless";
        public static string Manufacturer => "torsaTro";
        public static string VersionString => Environment.OSVersion.Version.ToString();
        /// <summary>
        /// Always Unknown here, where the library reports the running platform, such as Android or
        /// iOS.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Unknown;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static DeviceType DeviceType => DeviceType.Virtual;
    }

    public static class AppInfo
    {
        public static string PackageName => "com.example.chartapp";
        public static string VersionString => "1.0";
    }

    public static class VersionTracking
    {
        const string SharedName = "xamarin.essentials.versiontracking";
        static bool? firstLaunchEver;

        // True on the first start on this data folder: no version was recorded before. The current version is
        // recorded the first time this is asked.
        public static bool IsFirstLaunchEver
        {
            get
            {
                if (firstLaunchEver == null)
                {
                    firstLaunchEver = Preferences.Store.Get(SharedName, "VersionsHistory") == null;
                    Preferences.Store.Set(SharedName, "VersionsHistory", CurrentVersion);
                }
                return firstLaunchEver.Value;
            }
        }

        public static string CurrentVersion => AppInfo.VersionString;
    }
}
