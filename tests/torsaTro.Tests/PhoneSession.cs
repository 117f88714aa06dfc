// Test helper: one headless phone (the stand-in in stubs/Phone) and one server stand-in for the
// whole run; every call into the app runs on the phone's UI thread.
using System.Collections.Concurrent;
using ApiServer;
using Phone;
using Xamarin.Forms;

namespace torsaTro.Tests
{
    public static class PhoneSession
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        public static readonly ApiServerHost Server = ApiServerHost.Start();

        static PhoneSession()
        {
            var dir = Path.Combine(Path.GetTempPath(), "torsaTro-tests-" + Guid.NewGuid().ToString("N"));
            var ready = new ManualResetEventSlim();
            var url = Server.Url; // read here: the UI thread must not wait on this type's initializer
            new Thread(() =>
            {
                HeadlessPlatform.Setup(url, dir);
                ready.Set();
                foreach (var a in work.GetConsumingEnumerable()) a();
            }) { IsBackground = true, Name = "phone UI" }.Start();
            ready.Wait();
        }

        public static Screen Screen => HeadlessPlatform.Screen;

        /// <summary>Runs f on the phone's UI thread and returns its result.</summary>
        public static T On<T>(Func<T> f)
        {
            T result = default;
            Exception error = null;
            using var done = new ManualResetEventSlim();
            work.Add(() => { try { result = f(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
            if (error != null) throw new Exception(error.Message, error);
            return result;
        }

        public static void On(Action a) => On(() => { a(); return 0; });

        /// <summary>Starts the app as the phone does, on a fresh device, and returns the first screen.</summary>
        public static string StartApp()
        {
            return On(() =>
            {
                Xamarin.Essentials.Preferences.Clear();
                Screen.Closed = false;
                Screen.DropDialogs(); // a new start shows no alert left open by the last run
                // a new process holds no chart yet (the app's statics)
                torsaTro.AstroClasses.clsAstroCalc.pp = null;
                torsaTro.AstroClasses.clsAstroCalc.currentBirthdta = null;
                torsaTro.AstroClasses.clsAstroCalc.lagnachart = null;
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false);
                var app = new App();
                app.SendStart();
                Screen.Settle();
                return Screen.Render();
            });
        }

        /// <summary>Acts on the screen (tap N, type N TEXT, pick N INDEX, back) and returns the new screen.</summary>
        public static string Act(string command) => On(() => { Screen.Act(command); return Screen.Render(); });

        /// <summary>Lets the app run until the screen shows text (work off the UI thread may take a while).</summary>
        public static string WaitFor(string text) => On(() =>
        {
            Screen.Settle(() => Screen.Render().Contains(text));
            return Screen.Render();
        });

        public static string Tap(string caption, string kind = null) => On(() =>
        {
            Screen.Act("tap " + Control(caption, kind));
            return Screen.Render();
        });

        public static string Type(string caption, string text) => On(() =>
        {
            Screen.Act("type " + Control(caption) + " " + text);
            return Screen.Render();
        });

        /// <summary>
        /// Starts the app and passes the gate as DESIGN.md says: registers an account, marks it paid
        /// (the test's own in-process call), logs in through the login page; returns the home screen.
        /// </summary>
        public static string LogInPaid(string email, string password = "pass123")
        {
            if (Server.Accounts.Find(email) == null)
                Server.Accounts.Register("Tester", email, "5550001111", password);
            Server.Accounts.MarkPaid(email);
            StartApp();
            Type("Email", email);
            Type("Password", password);
            Tap("Log In", "button");
            return WaitFor("== HomePage");
        }

        /// <summary>
        /// From the home page: taps a chart tile (one that asks for birth details first), enters the
        /// birth details in PopupBD (the place stays the default, Delhi) and taps Ok; returns the
        /// screen once the popup has closed.
        /// </summary>
        public static string OpenChart(string tile, string name, int day, int month, int year, int hour, int minute)
        {
            Tap(tile);
            FillBirth(name, day, month, year, hour, minute);
            Tap("Ok", "button");
            return On(() =>
            {
                Screen.Settle(() => !Screen.Render().Contains("== PopupBD"));
                return Screen.Render();
            });
        }

        /// <summary>Fills the birth details of the PopupBD on the screen (without Ok).</summary>
        public static void FillBirth(string name, int day, int month, int year, int hour, int minute)
        {
            WaitFor("== PopupBD");
            Type("Enter Name", name);
            Type("Date", day.ToString());
            Type("Month", month.ToString());
            Type("Year", year.ToString());
            Type("Hour", hour.ToString());
            Type("Minutes", minute.ToString());
            Type("Seconds", "0");
        }

        static int Control(string caption, string kind = null)
        {
            int n = Screen.Find(caption, kind);
            if (n == 0) throw new Exception("no control \"" + caption + "\" on:\n" + Screen.Render());
            return n;
        }
    }
}
