// Stand-in for the phone's implementations of the app's DependencyService interfaces
// (src/torsaTro/Interfaces): toasts, the loading overlay, the device id, sharing, asset files.
using torsaTro.Interfaces;
using Xamarin.Forms;

namespace Phone
{
    public sealed class DeviceServices : IToastMessage, IActivityIndicator, IServiceIMEI, IShare, IAppFiles
    {
        /// <summary>What the device showed outside the pages: toasts, shares, opened links.</summary>
        public readonly List<string> Events = new List<string>();
        public string LoadingText { get; private set; }

        public void Register()
        {
            DependencyService.RegisterSingleton<IToastMessage>(this);
            DependencyService.RegisterSingleton<IActivityIndicator>(this);
            DependencyService.RegisterSingleton<IServiceIMEI>(this);
            DependencyService.RegisterSingleton<IShare>(this);
            DependencyService.RegisterSingleton<IAppFiles>(this);
        }

        public void Log(string line)
        {
            lock (Events) Events.Add(line);
            Console.WriteLine("  (" + line + ")");
        }

        public void Show(string message) => Log("Toast: " + message);
        public void Show(string message, bool showlong) => Log("Toast: " + message);

        public void InitLoadingPage(ContentPage loadingIndicatorPage = null) { }
        public void ShowLoadingPage(string Text = "Loading...") { LoadingText = Text; Log("Loading: " + Text); }
        public void HideLoadingPage() { if (LoadingText != null) Log("Loading done"); LoadingText = null; }
        public void UpdateText(string text) { LoadingText = text; Log("Loading: " + text); }

        /// <summary>A device id made once and kept in the app data folder, as a phone keeps its id.</summary>
        public string getImei()
        {
            var file = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "device-id");
            if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 15));
            return File.ReadAllText(file).Trim();
        }

        public void Share(string text) => Log("Share: " + text);
        public void ShareUri(string uri) => Log("Share: " + uri);

        /// <summary>The app's bundled assets: files under Assets/ beside the app's assembly, where its build puts them.</summary>
        public string readassets(string path)
        {
            var file = Path.Combine(Path.GetDirectoryName(typeof(torsaTro.App).Assembly.Location), "Assets", path);
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        public bool writeAssets(string path, string data)
        {
            var file = Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, data);
            return true;
        }
    }
}
