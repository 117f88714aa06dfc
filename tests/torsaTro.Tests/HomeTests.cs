/*
 * Drives the app through the headless phone helpers imported from PhoneSession and checks the home
 * page and what it leads to. The main test taps each caption in Tiles, answers a birth-details or
 * short-input popup if one appears, and checks either the page's marker and text or a device
 * event, returning home between tiles. The other tests cover exit and logout, the side menu, the
 * side page's place, the language across a restart, a birthday greeting on the next start, astro
 * bio data and stored settings. Static app state is shared between tests, so tests that change it
 * put it back in finally blocks or by hand.
 */
using System.Linq;
using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// Used for every login here, and also as the caption of the user-profile row in the side
        /// menu.
        /// </summary>
        const string Email = "home@mail.example";

        /// <summary>
        /// Starts the app again on the same device (its preferences and files kept), as after the
        /// phone was switched off: in-memory settings start from their defaults. Logs in again
        /// through the login page (the trial check still refuses).
        /// </summary>
        static string Restart(string until = "== HomePage")
        {
            On(() =>
            {
                // Static fields outlive an App instance, so they are reset by hand; without this
                // the language test would find Hindi still in memory and could not show that it
                // was read back from storage.
                torsaTro.Models.clsAppSettings.DefaultLanguage = torsaTro.Models.language.English;
                torsaTro.Gen_Classes.clsGen.isUserLogin = false;
                torsaTro.AstroClasses.clsAstroCalc.pp = null;
                torsaTro.AstroClasses.clsAstroCalc.currentBirthdta = null;
                // Reopens the screen in case an earlier step closed the app, such as the second
                // back on the home page.
                Screen.Closed = false;
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false);
                var app = new App();
                app.SendStart();
                Screen.Settle();
            });
            // isUserLogin was cleared above, so the login page comes first; until lets a caller
            // wait for something other than the home page, such as the greeting popup.
            Type("Email", Email);
            Type("Password", "pass123");
            Tap("Log In", "button");
            return WaitFor(until);
        }

        /// <summary>Taps the control whose caption is exactly caption.</summary>
        static string TapExact(string caption) => On(() =>
        {
            Screen.Render();
            var c = Screen.Controls.FirstOrDefault(x => x.Caption == caption);
            // Matching is on the whole caption, so "Share" does not hit "Share Kundli"; on no
            // match the exception carries the rendered screen, so a failure shows what was there.
            if (c == null) throw new System.Exception("no control \"" + caption + "\" on:\n" + Screen.Render());
            Screen.Act("tap " + c.Number);
            return Screen.Render();
        });

        /// <summary>Back to the home page: closes popups and pops the pages above it.</summary>
        static string BackHome() => On(() =>
        {
            // Popups are closed before the navigation stack is popped; the settle and render let
            // callers assert that the screen starts with "== HomePage".
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false);
            (Xamarin.Forms.Application.Current.MainPage as Xamarin.Forms.NavigationPage)?.PopToRootAsync(false);
            Screen.Settle();
            return Screen.Render();
        });

        /// <summary>
        /// Each home control, the page it shows (or, for links and shares, the device event it
        /// raises) and a text of that page's content.
        /// </summary>
        static readonly (string control, string shows, string content)[] Tiles =
        {
            ("Login", "== loginuser", "Register For Free"),
            ("Register", "== registeruser", "Phone No."),
            ("Premium Plans", "== SubscribePremiumPage", "Quarterly"),
            ("Account Settings", "== pgAccountSubscription", "Days Remaining"),
            ("Astro Bio Data", "== pgAstroBioData", "Lagna: "),
            ("Send Message", "== SendMessage", "Mobile Number"),
            ("Loshu Grid", "== pgLoshuGrid", "Ravi Sharma"),
            ("Match by House / Phone Number", "== pgHouse", "DOB"),
            ("Partner Love Match", "== pgMatchPartnerBynameDate", "DOB"),
            ("Loshu Matching", "== pgCompatibilityPArtner", "First Person"),
            ("House Compatibility", "== pgHouse", "DOB"),
            ("Vehicle Compatibility", "== pgMatchVehicle", "DOB"),
            ("Match Making", "== matchMakingBD", "Second Person"),
            ("Match by Name", "== pgMatchbyNak", "Chu"),
            ("Name Check", "== pgNameCheck", "Male"),
            ("Numerology", "== pgGoodqualities", "Birth number"),
            ("Daily / Monthly Predictions", "== pgDailyPred", "Today "),
            ("Horoscope Predictions", "== pgRashiPhal", "Rashi Phal"),
            ("Lal Kitab Chart", "== Lalkitab", "Walk Person"),
            ("Lal Kitab Varshphal", "== pgLalkitabVarshphal", "Lal Kitab Varshphal"),
            ("Grah Paribhasha", "== pgGrahParibhasha", "Andha Teva"),
            ("Dasha Phal", "== pgDasha", "Walk Person"),
            ("Transit Predictions", "== pgPredictingTransit", "Sun transits"),
            ("Transit Predictions (Detailed)", "== pgPredictingTransitDetailed", "Sun transits"),
            ("Namkaran", "== pgNamkaranSuggest", "name number"),
            ("Sarvatobhadra Chakra", "== viewSBC", "Transit"),
            ("Hora", "== pageHora", "Day Hora"),
            ("Sarvarth Siddhi Yog", "== pgSarvarthSiddhiYog", "Delhi, India"),
            ("Amrit Siddhi Yog", "== pgAmratSiddhiYog", "Delhi, India"),
            ("Hindu Parv", "== PageHinduParv", "Ekadashi"),
            ("Western Chart", "== pgWesternWheel", "Walk Person"),
            ("Daily Lagna / Rashi", "== pgDailyLagnaRashi", "Lagna    "),
            ("Vastu Compass", "== Compass", "Vastu Compass"),
            ("Alert Settings", "== alertSetting", "Show alerts on startup"),
            ("Updates", "== pgUpdate", "War Time"),
            ("Name Rashi", "== popupSignName", "Name's Rashi"),
            ("Share Chart (Messages)", "== pgNewMessage", "Subject"),
            ("Ask a Question", "event", "Open: https://www.astrologer.example/"),
            ("WhatsApp", "event", "Toast: Whatsapp Not Installed"),
            ("Header / Footer Settings", "== pgHeaderFooterStng", "Footer"),
            ("Share", "== PopupShare", "Share"),
            ("Share Kundli", "event", "Share: 🌞"),
            ("Share Kundli Text", "event", "Share: "),
            ("Share Panchang", "event", "Share: "),
            ("Share Panchang Text", "event", "Share: "),
            ("Share App", "event", "Share: https://play.google.com/"),
            ("Share App Link", "event", "Share: https://play.google.com/"),
            ("Rate Us", "== popupReview", "Review Now"),
            ("About Us", "== AboutUs", "Kundli Chakra"),
            ("Contact Us", "== ContactUs", "mail@support.example"),
        };

        [Fact]
        public void Every_home_control_reaches_its_page_showing_its_content()
        {
            LogInPaid(Email);
            // Every tap and button caption on the home page; the assertion below fails if a new
            // control has no entry in Tiles.
            var captions = On(() => { Screen.Render(); return Screen.Controls.Where(c => c.Kind == "tap" || c.Kind == "button").Select(c => c.Caption).ToList(); });
            // Menu and the two logouts have tests of their own; the empty caption is the user's name label
            Assert.Empty(captions.Except(Tiles.Select(t => t.control)).Except(new[] { "", "Menu", "Logout", "Clear Saved Data" }));
            foreach (var (control, shows, content) in Tiles)
            {
                On(() => torsaTro.AstroClasses.clsAstroCalc.pp = null); // no chart data held: chart tiles meet PopupBD first
                // The event count before the tap, so Skip(events) looks only at events this tile
                // raised.
                int events = Phone.HeadlessPlatform.Device.Events.Count;
                var s = TapExact(control);
                // Chart tiles get a fixed birth; the short input is saved as it stands.
                if (s.Contains("== PopupBD"))
                {
                    FillBirth("Walk Person", 15, 8, 1990, 10, 30);
                    Tap("Ok", "button");
                }
                else if (s.Contains("== bdShortInput"))
                    Tap("Save", "button");
                if (shows == "event")
                {
                    // Settles until a new event starts with the expected text, then asserts it,
                    // listing all new events on failure; StartsWith lets "Share: " match any share
                    // text.
                    On(() => Screen.Settle(() => Phone.HeadlessPlatform.Device.Events.Skip(events).Any(x => x.StartsWith(content))));
                    Assert.True(Phone.HeadlessPlatform.Device.Events.Skip(events).Any(x => x.StartsWith(content)), control + " raised: " + string.Join(" / ", Phone.HeadlessPlatform.Device.Events.Skip(events)));
                }
                else
                {
                    // The page marker must open the screen, not merely appear in it; "Match by
                    // House / Phone Number" and "House Compatibility" both expect "== pgHouse".
                    s = WaitFor(content);
                    Assert.True(s.StartsWith(shows) && s.Contains(content), control + " shows:\n" + s);
                }
                // Each tile must lead back home, so one tile's page cannot affect the next tap.
                Assert.StartsWith("== HomePage", BackHome());
            }

            // Update All ends with the loading indicator gone
            TapExact("Updates");
            Tap("Update All", "button");
            On(() => Screen.Settle());
            // LoadingText must be null once Update All has settled, so the indicator did not stay
            // shown.
            Assert.Null(Phone.HeadlessPlatform.Device.LoadingText);
            BackHome();

            // sharing the open chart while a transit place is saved leaves that chart's own place
            On(() =>
            {
                // A held chart, and a saved transit place that differs from it, Jaipur.
                torsaTro.AstroClasses.clsAstroCalc.currentBirthdta = torsaTro.Gen_Classes.clsGen.getdefaultBd();
                Xamarin.Essentials.Preferences.Set("TransitPlace", Newtonsoft.Json.JsonConvert.SerializeObject(new torsaTro.Models.placeList
                    { placename = "Jaipur", cityname = "Jaipur", country = "INDIA", latitude = "26.55", latsign = "N", longitude = "75.49", longsign = "E", Timezone = "5.30" }));
            });
            // The finally removes TransitPlace even when the assertion fails, since stored
            // preferences are seen by later tests.
            try
            {
                string place = On(() => torsaTro.AstroClasses.clsAstroCalc.currentBirthdta.Place);
                int shared = Phone.HeadlessPlatform.Device.Events.Count;
                TapExact("Share Kundli Text");
                On(() => Screen.Settle(() => Phone.HeadlessPlatform.Device.Events.Skip(shared).Any(x => x.StartsWith("Share: "))));
                // Sharing the chart text must leave the held chart's place as it was, not replace
                // it with the saved transit place.
                Assert.Equal(place, On(() => torsaTro.AstroClasses.clsAstroCalc.currentBirthdta.Place));
            }
            finally { On(() => Xamarin.Essentials.Preferences.Remove("TransitPlace")); }
        }

        /// <summary>
        /// Null when no event has been raised yet.
        /// </summary>
        static string LastEvent() => Phone.HeadlessPlatform.Device.Events.LastOrDefault();

        [Fact]
        public void Back_twice_on_the_home_page_ends_the_app_and_logout_opens_the_login_page()
        {
            LogInPaid(Email);
            // The first back stays on the home page and only shows the toast; the second back
            // closes the app.
            var s = Act("back");
            Assert.Contains("== HomePage", s);
            Assert.Equal("Toast: Press Again to Exit", LastEvent());
            Assert.Contains("the app is closed", Act("back"));

            // Each step logs in again, because the step before it closed the app or logged out.
            LogInPaid(Email);
            s = Tap("Logout", "button");
            Assert.Contains("== loginuser", s);

            LogInPaid(Email);
            s = Tap("Clear Saved Data", "button");
            Assert.Contains("== loginuser", s);
            // Only Clear Saved Data is checked for clearing the login flag; Logout is checked only
            // for the page it opens.
            Assert.False(On(() => torsaTro.Gen_Classes.clsGen.isUserLogin));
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
                // Choosing an entry may close the menu, so it is reopened from the toolbar
                // whenever the last screen is not the menu page.
                if (!s.Contains("== PageNavigationMaster")) s = Tap("menu", "toolbar");
                s = Tap(entry, "row");
                Assert.Contains(page, s);
            }
        }

        [Fact]
        public void The_side_page_shows_today_at_its_own_default_place()
        {
            LogInPaid(Email);
            // The home page's second tab, which shows today's details at Delhi until another place
            // is chosen.
            var s = Tap("Kundli Chakra 2023", "tab");
            Assert.Contains("Delhi, India", s);
            Assert.Contains("Tithi: ", s);
            s = Tap("Delhi, India", "button");
            Type("Search Country", "Ind");
            Tap("INDIA", "row");
            Type("Search Place", "Jai");
            Tap("Jaipur", "row");
            s = Tap("OK", "button");
            Assert.Contains("== SwipePageDetail", s);
            Assert.Contains("Jaipur, INDIA", s);
            Assert.Contains("Tithi: ", s);
            // The side page keeps its own stored place, so choosing Jaipur there leaves the app's
            // default place at Delhi.
            Assert.Contains("Jaipur", On(() => Xamarin.Essentials.Preferences.Get("SwipeDefaultPlace", "")));
            Assert.Contains("Delhi", On(() => Xamarin.Essentials.Preferences.Get("DefaultPlace", "")));
        }

        [Fact]
        public void The_chosen_language_is_kept_across_a_restart_and_sent_with_chart_requests()
        {
            LogInPaid(Email);
            // Find gives the picker's control number, and "pick N 1" chooses its second item,
            // Hindi.
            var s = Act("pick " + On(() => Screen.Find("Language", "picker")) + " 1");
            Assert.Contains("Language: Hindi", s);
            Assert.Contains("button: मेनू", s);
            Assert.Contains("Hora", s); // no row in the table: stays in English

            s = Restart();
            Assert.Contains("Language: Hindi", s);
            Assert.Contains("button: मेनू", s);
            // Cleared so that only the requests made by tapping Hora are searched; the hora
            // request must carry lang=1 for the Hindi choice.
            Server.Requests.Clear();
            s = Tap("Hora");
            Assert.Contains("== pageHora", s);
            Assert.Contains(Server.Requests, r => r.StartsWith("/panchang/hora?lang=1"));
        }

        [Fact]
        public void A_birthday_set_in_alert_settings_greets_on_the_next_start()
        {
            LogInPaid(Email);
            var s = Tap("Alert Settings");
            Assert.Contains("== alertSetting", s);
            Tap("off", "switch"); // Show alerts on startup
            Type("Name", "Asha Rao");
            // The date field is found by its caption, today's date as yyyy-MM-dd; the new date has
            // today's month and day thirty years back, so the birthday falls on the next start.
            Type(System.DateTime.Today.ToString("yyyy-MM-dd"), System.DateTime.Today.AddYears(-30).ToString("yyyy-MM-dd"));
            s = Tap("Add Birthday", "button");
            Assert.Contains("Asha Rao", s);
            s = Tap("Save", "button");
            Assert.Contains("== HomePage", s);
            try
            {
                // Waits for the greeting rather than the home page, since the popup shows on start
                // over the home page.
                s = Restart("Happy Birthday");
                Assert.Contains("== popupGreeting", s);
                Assert.Contains("Happy Birthday Asha Rao", s);
                Assert.Contains("== HomePage", Tap("Close", "button"));
            }
            finally
            {
                // The alert file is deleted even on failure, so later starts are not greeted.
                System.IO.File.Delete(torsaTro.clsSetting.alertFile);
            }
        }

        [Fact]
        public void Astro_bio_data_shows_the_entered_persons_chart_values()
        {
            LogInPaid(Email);
            var s = Tap("Astro Bio Data", "button");
            Assert.Contains("== pgAstroBioData", s);
            Tap("Birth Details", "button");
            FillBirth("Ravi Kumar", 15, 8, 1990, 10, 30);
            Tap("Ok", "button");
            // Settles until the popup is gone, so the page is read with the new person.
            s = On(() => { Screen.Settle(() => !Screen.Render().Contains("== PopupBD")); return Screen.Render(); });
            // The expected chart of the same birth, at the coordinates and zone the test expects
            // the popup's default place to give, computed by the server's chart rule.
            var c = ApiServer.Chart.Of(Newtonsoft.Json.Linq.JObject.FromObject(new { Date = "15", Month = "8", Year = "1990", Hour = "10", Minutes = "30", Seconds = "0", Lattitude = "28.40N", Longitude = "77.13E", TimeZone = "5.30" }));
            Assert.Contains("== pgAstroBioData", s);
            Assert.Contains("Ravi Kumar", s);
            Assert.Contains("Lagna: " + ApiServer.Chart.Signs[c.Sign(0)], s);
            Assert.Contains("Rashi: " + ApiServer.Chart.Signs[c.Sign(2)], s);
            Assert.Contains("Nakshatra: " + ApiServer.Chart.Naks[c.Nak(2)], s);
            Assert.Contains("Tithi: " + c.TithiName, s);

            // a place searched from the popup: the popup shows again; cancelled, the page keeps its person
            Tap("Birth Details", "button");
            Type("Enter Name", "Meera");
            Tap("India", "button");
            Type("Search Place", "Jai");
            Tap("Jaipur", "row");
            Tap("OK", "button");
            // After the place search the popup shows again with the typed name and the chosen
            // place in it.
            s = WaitFor("== PopupBD");
            Assert.Contains("Enter Name: Meera", s);
            Assert.Contains("Jaipur,Jaipur,INDIA", s);
            // Cancel leaves the page with the person entered before, not the name typed into the
            // reopened popup.
            s = Tap("Cancel", "button");
            Assert.Contains("Ravi Kumar", s);
            Assert.DoesNotContain("Meera", s);
        }

        [Fact]
        public void Astro_bio_data_asks_for_a_login_when_none_is_held()
        {
            LogInPaid(Email);
            // With no user details held, the tile opens the login page instead of its own page.
            On(() => App.userdet = null);
            Assert.Contains("== loginuser", Tap("Astro Bio Data", "button"));
        }

        [Fact]
        public void Settings_saved_when_the_app_sleeps_are_read_back_by_the_home_page()
        {
            LogInPaid(Email);
            var colour = On(() =>
            {
                // A settings object with one colour changed is stored; constructing HomePage reads
                // it back into the static arrColor.
                var settings = new torsaTro.Models.clsAppSettings();
                settings.arrcolor[0] = "#FF123456";
                Xamarin.Essentials.Preferences.Set("AppSettings", Newtonsoft.Json.JsonConvert.SerializeObject(settings));
                new torsaTro.Pages.HomePage();
                var read = torsaTro.Models.clsAppSettings.arrColor[0];
                // Puts the static colour back to the default of a fresh settings object, so later
                // tests see the usual colour.
                torsaTro.Models.clsAppSettings.arrColor[0] = Xamarin.Forms.Color.FromHex(new torsaTro.Models.clsAppSettings().arrcolor[0]);
                return read;
            });
            // The colour read must equal the stored one, parsed with the same FromHex.
            Assert.Equal(Xamarin.Forms.Color.FromHex("#FF123456"), colour);
        }
    }
}
