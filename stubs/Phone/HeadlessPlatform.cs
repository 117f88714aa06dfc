// Stand-in for the phone's Xamarin.Forms platform: headless platform services, device info,
// system resources and the Application.Properties store, set up as a phone's app host would.
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public static class HeadlessPlatform
    {
        public static UiLoop Loop { get; private set; }
        public static Screen Screen { get; private set; }
        public static DeviceServices Device { get; private set; }

        /// <summary>
        /// Sets up the headless phone on the calling thread (which becomes the UI thread) and
        /// points the app's API setting at apiBaseUrl. The app is then started with `new App()`.
        /// </summary>
        public static void Setup(string apiBaseUrl, string dataFolder = null)
        {
            if (dataFolder != null) Environment.SetEnvironmentVariable("TORSATRO_DATA", dataFolder);
            Loop = new UiLoop();
            Loop.Attach();
            Xamarin.Forms.Device.PlatformServices = new PlatformServices(Loop);
            Xamarin.Forms.Device.Info = new PhoneDeviceInfo();
            Xamarin.Forms.Device.SetIdiom(TargetIdiom.Phone);
            Xamarin.Forms.Device.SetFlags(new string[0]);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertiesStore>();
            Device = new DeviceServices();
            Device.Register();
            Screen = new Screen(Loop, Device);
            // the phone's documents folder (SpecialFolder.MyDocuments) is the app's own files folder;
            // set before the app's settings first read it
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Xamarin.Essentials.FileSystem.AppDataDirectory);
            torsaTro.clsSetting.ApiBaseUrl = apiBaseUrl;
            torsaTro.clsSetting.SmtpHost = "127.0.0.1"; // the app's mail goes to this machine, never out
            // The phone trusts the mail stand-in's own certificate, as a device trusts one in its store.
            // The mails the app sends reach the user: the phone shows each one the mail stand-in receives.
            MailServer.MailServerHost.Received += m => Device.Log("Mail to " + string.Join(", ", m.To) + ": " + m.Subject + "\n" + m.Body?.Trim());
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
                errors == System.Net.Security.SslPolicyErrors.None || cert?.GetCertHashString() == MailServer.MailServerHost.Certificate.Thumbprint;
        }

    }

    sealed class PlatformServices : IPlatformServices
    {
        readonly UiLoop loop;
        public PlatformServices(UiLoop loop) { this.loop = loop; }

        public bool IsInvokeRequired => !loop.IsLoopThread;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Xamarin.Forms.Device.Android;

        public void BeginInvokeOnMainThread(Action action) => loop.BeginInvoke(action);
        public Ticker CreateTicker() => new LoopTicker(loop);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Medium => 16, NamedSize.Large => 20,
            NamedSize.Caption => 12, NamedSize.Header => 18, NamedSize.Subtitle => 16, NamedSize.Title => 24,
            _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using var hc = new HttpClient();
            return new MemoryStream(await hc.GetByteArrayAsync(uri, cancellationToken));
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on the headless phone");

        /// <summary>
        /// Opens a link as the phone would: no app here handles any scheme, so the link is printed;
        /// a whatsapp: link finds no app, as on a phone without WhatsApp.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            if (uri.Scheme == "whatsapp")
                throw new Android.Content.ActivityNotFoundException("No Activity found to handle " + uri);
            HeadlessPlatform.Device.Log("Open: " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback) => loop.StartTimer(interval, callback);
        public void QuitApplication() => HeadlessPlatform.Device.Log("Quit");

        /// <summary>A rough text-based size, so layouts get real numbers without a renderer.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text = view switch { Label l => l.Text, Button b => b.Text, Entry e => e.Text ?? e.Placeholder, _ => null };
            double w = text == null ? 40 : Math.Min(8 * text.Length + 16, double.IsInfinity(widthConstraint) ? 10000 : widthConstraint);
            double lines = text == null || w <= 0 ? 1 : Math.Max(1, Math.Ceiling((8 * text.Length + 16) / Math.Max(w, 1)));
            return new SizeRequest(new Size(w, 24 * lines));
        }
    }

    sealed class LoopTicker : Ticker
    {
        readonly UiLoop loop;
        bool on;
        public LoopTicker(UiLoop loop) { this.loop = loop; }
        protected override void EnableTimer()
        {
            on = true;
            loop.StartTimer(TimeSpan.FromMilliseconds(16), () => { if (on) SendSignals(); return on; });
        }
        protected override void DisableTimer() => on = false;
    }

    sealed class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Current.Properties, kept in a JSON file in the app data folder.</summary>
    sealed class PropertiesStore : IDeserializer
    {
        static string File => Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "properties.json");
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> d = System.IO.File.Exists(File)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(System.IO.File.ReadAllText(File), settings)
                : new Dictionary<string, object>();
            return Task.FromResult(d);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(properties, settings));
            return Task.CompletedTask;
        }
    }
}
