using System.Linq;
using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    public class HomeTests
    {
        const string Email = "home@mail.example";

        static void Log(string s) => System.IO.File.AppendAllText("/tmp/build-home/home.txt", s + "\n----\n");

        /// <summary>
        /// Starts the app again on the same device (its preferences and files kept), as after the
        /// phone was switched off: in-memory settings start from their defaults. Logs in again
        /// through the login page (the trial check still refuses).
        /// </summary>
        static string Restart()
        {
            On(() =>
            {
                torsaTro.Models.clsAppSettings.DefaultLanguage = torsaTro.Models.language.English;
                Screen.Closed = false;
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false);
                var app = new App();
                app.SendStart();
                Screen.Settle();
            });
            Type("Email", Email);
            Type("Password", "pass123");
            Tap("Log In", "button");
            return WaitFor("== HomePage");
        }

        static string LastEvent() => Phone.HeadlessPlatform.Device.Events.LastOrDefault();

        [Fact]
        public void Back_twice_on_the_home_page_ends_the_app_and_logout_opens_the_login_page()
        {
            LogInPaid(Email);
            var s = Act("back");
            Assert.Contains("== HomePage", s);
            Assert.Equal("Toast: Press Again to Exit", LastEvent());
            Assert.Contains("the app is closed", Act("back"));

            LogInPaid(Email);
            s = Tap("Logout", "button");
            Assert.Contains("== loginuser", s);
        }

        [Fact]
        public void Each_side_menu_entry_opens_its_page_and_the_menu_closes()
        {
            LogInPaid(Email);
            var s = Tap("Menu", "button");
            Assert.Contains("== PageNavigationMaster", s);
            foreach (var (entry, page) in new[] { ("Horoscope", "== bdnew"), ("Numerology", "== pgGoodqualities"), ("Match Making", "== match"),
                ("Settings", "== pgSetting"), (Email, "== userProfile"), ("Home", "== HomePage") })
            {
                if (!s.Contains("== PageNavigationMaster")) s = Tap("menu", "toolbar");
                s = Tap(entry, "row");
                Log(s);
                Assert.Contains(page, s);
            }
        }

        [Fact]
        public void The_side_page_shows_today_at_its_own_default_place()
        {
            LogInPaid(Email);
            var s = Tap("Kundli Chakra 2023", "tab");
            Log(s);
            Assert.Contains("Delhi, India", s);
            Assert.Contains("Tithi: ", s);
            s = Tap("Delhi, India", "button");
            Log(s);
            Type("Search Country", "Ind");
            Tap("INDIA", "row");
            s = Type("Search Place", "Mumbai");
            Log(s);
            s = Tap("Mumbai", "row");
            Log(s);
            s = Tap("OK", "button");
            Log(s);
            s = Act("show");
            Log(s);
        }
    }
}
