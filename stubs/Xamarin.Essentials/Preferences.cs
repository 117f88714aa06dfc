// Stand-in for Xamarin.Essentials.Preferences and SecureStorage: key/value pairs kept in JSON files in the app data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        /// <summary>
        /// Every value is kept here as a string in one JSON file in the data folder, while
        /// Xamarin.Essentials keeps Preferences in the platform's own settings store, such as
        /// SharedPreferences on Android or NSUserDefaults on iOS.
        /// </summary>
        internal static readonly JsonStore Store = new JsonStore("preferences.json");

        public static bool ContainsKey(string key) => Store.Get("", key) != null;
        public static void Remove(string key) => Store.Remove("", key);
        public static void Clear() => Store.Clear("");

        public static string Get(string key, string defaultValue) => Store.Get("", key) ?? defaultValue;
        public static bool Get(string key, bool defaultValue) => bool.TryParse(Store.Get("", key), out var v) ? v : defaultValue;
        public static int Get(string key, int defaultValue) => int.TryParse(Store.Get("", key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
        public static DateTime Get(string key, DateTime defaultValue) =>
            long.TryParse(Store.Get("", key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? DateTime.FromBinary(v) : defaultValue;

        public static void Set(string key, string value) => Set(key, value, "");
        public static void Set(string key, string value, string sharedName) => Store.Set(sharedName ?? "", key, value);
        public static void Set(string key, bool value) => Store.Set("", key, value.ToString());
        public static void Set(string key, int value) => Store.Set("", key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, DateTime value) => Store.Set("", key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
    }

    public static class SecureStorage
    {
        /// <summary>
        /// Values sit as plain text in a JSON file here, while Xamarin.Essentials SecureStorage
        /// encrypts them with the platform keystore or keychain.
        /// </summary>
        static readonly JsonStore Store = new JsonStore("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(Store.Get("", key));
    }

    // One JSON file of named groups (sharedName) of key -> value strings; read on first use, written on every change.
    class JsonStore
    {
        readonly string fileName;
        Dictionary<string, Dictionary<string, string>> groups;
        string loadedPath;

        public JsonStore(string fileName) { this.fileName = fileName; }

        string FilePath => Path.Combine(FileSystem.AppDataDirectory, fileName);

        Dictionary<string, string> Group(string sharedName)
        {
            // Read again when the data folder has changed (TORSATRO_DATA set to another folder).
            string path = FilePath;
            if (groups == null || path != loadedPath)
            {
                groups = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path)) ?? new Dictionary<string, Dictionary<string, string>>()
                    : new Dictionary<string, Dictionary<string, string>>();
                loadedPath = path;
            }
            if (!groups.TryGetValue(sharedName, out var group))
                groups[sharedName] = group = new Dictionary<string, string>();
            return group;
        }

        void Save() => File.WriteAllText(loadedPath, JsonConvert.SerializeObject(groups, Formatting.Indented));

        public string Get(string sharedName, string key)
        {
            lock (this)
                return Group(sharedName).TryGetValue(key, out var v) ? v : null;
        }

        public void Set(string sharedName, string key, string value)
        {
            lock (this)
            {
                // As on the phone, setting null removes the key.
                if (value == null)
                    Group(sharedName).Remove(key);
                else
                    Group(sharedName)[key] = value;
                Save();
            }
        }

        public void Remove(string sharedName, string key)
        {
            lock (this)
            {
                Group(sharedName).Remove(key);
                Save();
            }
        }

        public void Clear(string sharedName)
        {
            lock (this)
            {
                Group(sharedName).Clear();
                Save();
            }
        }
    }
}
