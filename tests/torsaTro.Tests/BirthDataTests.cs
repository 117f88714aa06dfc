/*
 * Exercises birth details and saved chart records through the in-process phone: entering details
 * in PopupBD and bdnew, searching places, the date and time pickers, saving into groups, managing
 * groups, opening, syncing and deleting records, and the quick chart popup. Each test calls Start
 * with its own suffix, which logs in the account "birth-<who>@mail.example" and clears birth
 * properties and static chart state that earlier tests left behind. Results are checked in the
 * rendered screen, the phone's event log, the app's static calculation state, its preferences and
 * the server's birth store. xUnit disposes each test's instance, and Dispose clears the birth
 * properties again so the next test of any class starts without them.
 */
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    /// <summary>Birth details and the chart data: PopupBD, searchplace, the pickers, groups, open, sync, recent, bdnew, bdList.</summary>
    public class BirthDataTests : IDisposable
    {
        /// <summary>Logs in a fresh account of this class, as a new app process would start (no chart, no record in use).</summary>
        static void Start(string who)
        {
            // The fixed address lets Account and ServerRecords find the same account later from
            // the suffix alone.
            LogInPaid("birth-" + who + "@mail.example");
            On(() =>
            {
                // Clears the birth properties, the cached group list and clsAstroCalc.pp left by
                // an earlier test in this process.
                Forget();
                clsGen.FolderCategory = new List<clsGroup>();
                clsAstroCalc.pp = null;
            });
        }

        static void Forget()
        {
            // Removing a missing key just returns false, so this also works on a fresh app.
            foreach (var k in new[] { "bd", "SelectedTorsaTro", "selectedPlace", "CurrentTransitPlace" })
                Application.Current.Properties.Remove(k);
        }

        /// <summary>The next test (of any class) starts with no birth data in use.</summary>
        public void Dispose() => On(Forget);

        /// <summary>
        /// Turns a test's suffix into the server's user id, used to read that account's groups and
        /// records.
        /// </summary>
        static string Account(string who) => Server.Accounts.Find("birth-" + who + "@mail.example").Userid;

        /// <summary>PopupBD Save into the group named, as the user does.</summary>
        static void SaveInto(string group)
        {
            // Save on PopupBD opens the group popup; the group is picked as an item, a second Save
            // stores the record, and the confirmation is dismissed.
            Tap("Save", "button");
            WaitFor("== PopupSaveFolder");
            Tap(group, "item");
            Tap("Save", "button");
            WaitFor("Torsatro Saved");
            Tap("Ok", "button");
        }

        /// <summary>
        /// Each record is deep-cloned under the store's lock, so assertions read a snapshot that
        /// later server changes do not alter.
        /// </summary>
        static List<JObject> ServerRecords(string who) => On(() => { lock (Server.Birth.Lock) return Server.Birth.Of(Account(who)).Records.Select(r => (JObject)r.DeepClone()).ToList(); });

        /// <summary>
        /// A missing key gives "[]", so the result is an empty list rather than null.
        /// </summary>
        static List<torsatro> Pref(string key) => On(() => JsonConvert.DeserializeObject<List<torsatro>>(Preferences.Get(key, "[]")));

        [Fact]
        public void Birth_details_open_the_chart_with_the_war_time_correction_and_are_cached()
        {
            Start("chart");
            Tap("Horoscope Predictions");
            // A date of 31 February 1943 is refused first.
            FillBirth("Asha Rao", 31, 2, 1943, 10, 30);
            Tap("Ok", "button");
            Assert.Contains("Invalid Date", WaitFor("Invalid Date"));
            Tap("Ok", "button");

            // Changing only the day and month gives 15 August 1943, which brings the war time
            // correction prompt.
            Type("Date", "15");
            Type("Month", "8");
            Tap("Ok", "button");
            Assert.Contains("War/Summer Time Correction found", WaitFor("War/Summer Time Correction found"));
            Tap("Apply", "button");
            WaitFor("== pgRashiPhal");

            var bd = On(() => clsAstroCalc.currentBirthdta);
            // Apply must store a one-hour "+" correction on the record in use.
            Assert.Equal(("Asha Rao", "1943", 1, 0, "+"), (bd.Name, bd.Year, bd.WarTimeHour, bd.WarTimeMin, bd.WartimeSign));
            Assert.Equal(14, On(() => clsAstroCalc.pp.Length));
            Assert.NotEmpty(On(() => clsAstroCalc.lagnachart));
            // the chart cache: birth fields + place, seven values, the record last
            var cached = On(() => JsonConvert.DeserializeObject<List<string>>(Preferences.Get("1943_8_15_10_30_0_2840N_7713E_530", "[]")));
            Assert.Equal(7, cached.Count);
            Assert.Equal("Asha Rao", JsonConvert.DeserializeObject<torsatro>(cached[6]).Name);
            // The record in use is also kept, as JSON, in the bd property.
            Assert.Contains("Asha Rao", On(() => Application.Current.Properties["bd"].ToString()));
        }

        [Fact]
        public void A_place_found_in_the_shipped_atlas_becomes_the_birth_place()
        {
            Start("place");
            Tap("Horoscope Predictions");
            WaitFor("== PopupBD");
            Type("Enter Name", "Kiran");
            // The place button shows the current place, which is found here by its caption.
            Tap("Delhi,Delhi,India", "button");
            WaitFor("== searchplace");
            // no place of INDIA begins so: an empty list, the app's own answer
            Assert.DoesNotContain("row:", Type("Search Place", "Xyz"));
            Type("Search Place", "Jai");
            Tap("Jaipur", "row");
            // Choosing a place shows its details dialog before returning to the popup.
            Assert.Contains("Latt : 26.55", WaitFor("== Dialog: Jaipur"));
            Tap("OK", "button");

            // the popup shows again, with what was typed and the place
            var screen = WaitFor("== PopupBD");
            Assert.Contains("Jaipur,Jaipur,INDIA", screen);
            Assert.Contains("Enter Name: Kiran", screen);
            Tap("Ok", "button");
            WaitFor("== pgRashiPhal");
            var bd = On(() => clsAstroCalc.currentBirthdta);
            Assert.Equal(("26.55N", "75.49E", "5.30", "82.30E"), (bd.Lattitude, bd.Longitude, bd.TimeZone, bd.Zone));
        }

        [Fact]
        public void A_record_saved_into_a_group_is_kept_on_the_server_and_the_device()
        {
            Start("save");
            Tap("Horoscope Predictions");
            FillBirth("Meera", 12, 8, 1978, 4, 45);
            Tap("Save", "button");
            WaitFor("== PopupSaveFolder");
            // Save with no group picked gives a toast and keeps the popup open.
            Tap("Save", "button");
            Assert.Contains("Toast: Select Group", string.Join("\n", HeadlessPlatformEvents()));
            Tap("General", "item");
            Tap("Save", "button");
            WaitFor("Torsatro Saved");
            Tap("Ok", "button");

            // The record must be on the server with status 0, and the device's BDLIST and
            // Recentopen lists must hold it under the same torsatroId.
            var rec = Assert.Single(ServerRecords("save"));
            Assert.Equal(("Meera", "1978", 0), ((string)rec["Name"], (string)rec["Year"], (int)rec["status"]));
            Assert.Equal((string)rec["torsatroId"], Assert.Single(Pref("BDLIST")).torsatroId);
            Assert.Equal("Meera", Assert.Single(Pref("Recentopen")).Name);
            Assert.Contains("[", Act("show")); // the popup's recent list shows it
            Assert.Contains("row: Meera", Act("show"));
        }

        /// <summary>
        /// Copies the whole event log under the lock on the list.
        /// </summary>
        static List<string> HeadlessPlatformEvents() { lock (Phone.HeadlessPlatform.Device.Events) return Phone.HeadlessPlatform.Device.Events.ToList(); }

        [Fact]
        public void Groups_are_added_renamed_and_deleted_through_the_server()
        {
            Start("groups");
            Tap("Horoscope Predictions");
            FillBirth("Dev", 1, 1, 1990, 6, 0);
            Tap("Save", "button");
            WaitFor("== PopupSaveFolder");
            // Picking General, the only group, and deleting it must be refused.
            Tap("Delete Group");
            Tap("General", "item");
            Tap("Delete Group");
            Assert.Contains("Atleast one Group should be available.", string.Join("\n", HeadlessPlatformEvents()));

            // An empty group name is refused before Family is added.
            Tap("Add Group");
            WaitFor("== PopupAddFolder");
            Tap("Save", "button");
            Assert.Contains("Enter Group Name", string.Join("\n", HeadlessPlatformEvents()));
            Type("Group Name", "Family");
            Tap("Save", "button");
            Assert.Contains("Family", WaitFor("Family"));

            // Renaming and deleting both work on the group picked as an item; the delete asks for
            // confirmation.
            Tap("Family", "item");
            Tap("Rename");
            WaitFor("Rename Group");
            Type("Group Name", "Relatives");
            Tap("Save", "button");
            Assert.Contains("Relatives", WaitFor("Relatives"));

            Tap("Relatives", "item");
            Tap("Delete Group");
            WaitFor("Are You Sure?");
            Tap("Delete", "button");
            var screen = WaitFor("== PopupSaveFolder");
            Assert.DoesNotContain("Relatives", screen);
            // Only General may be left on the server, which shows that the add, rename and delete
            // all reached it.
            var groups = On(() => { lock (Server.Birth.Lock) return Server.Birth.Of(Account("groups")).Groups.Select(g => g.catname).ToList(); });
            Assert.Equal(new[] { "General" }, groups);
        }

        [Fact]
        public void A_saved_record_opens_into_the_birth_details()
        {
            Start("open");
            Tap("Horoscope Predictions");
            FillBirth("Nila", 3, 3, 1983, 9, 15);
            SaveInto("General");
            // Open lists the saved records; tapping one returns to HomePage with it in use.
            Tap("Open", "button");
            Assert.Contains("Record Found: 1", WaitFor("Record Found: 1"));
            Tap("Nila", "row");
            WaitFor("== HomePage");

            // PopupBD must then show the opened record, and Recentopen must list it first.
            Tap("Horoscope Predictions");
            var screen = WaitFor("== PopupBD");
            Assert.Contains("Enter Name: Nila", screen);
            Assert.Contains("Year: 1983", screen);
            Assert.Equal("Nila", Pref("Recentopen")[0].Name);
        }

        [Fact]
        public void Sync_asks_before_removing_a_record_deleted_elsewhere_and_a_delete_reaches_the_server()
        {
            Start("sync");
            Tap("Horoscope Predictions");
            FillBirth("Om", 5, 5, 1975, 5, 5);
            SaveInto("General");
            Tap("Cancel", "button");
            On(() => Application.Current.Properties.Remove("bd"));
            Tap("Horoscope Predictions");
            FillBirth("Uma", 6, 6, 1976, 6, 6);
            SaveInto("General");
            Tap("Cancel", "button");

            // another device deletes Om
            var om = ServerRecords("sync").First(r => (string)r["Name"] == "Om");
            om["status"] = 2;
            om["Token"] = Server.Accounts.Find("birth-sync@mail.example").Token;
            using (var http = new HttpClient())
                Assert.Equal("Deleted Successfully", http.PostAsync(Server.Url + "/bd/editStatus", new StringContent(om.ToString(), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);

            Tap("Horoscope Predictions");
            WaitFor("== PopupBD");
            // openTorsatro syncs as it opens
            Tap("Open", "button");
            // Opening syncs with the server and asks about Om before removing it.
            Assert.Contains("row: Om", WaitFor("deleted on the server"));
            Tap("Delete", "button");
            // Settle runs until BDLIST no longer holds Om's name.
            On(() => Screen.Settle(() => !Preferences.Get("BDLIST", "").Contains("\"Om\"")));
            Assert.Equal(new[] { "Uma" }, Pref("BDLIST").Select(x => x.Name));

            // delete Uma here
            Tap("General", "row");
            Assert.Contains("Record Found: 1", WaitFor("Record Found: 1"));
            Tap("image delicon", "button");
            WaitFor("Are You Sure? You want to Delete this Torsatro.");
            Tap("Delete", "button");
            Assert.Contains("Record Found: 0", WaitFor("Record Found: 0"));
            // Every server record must now have status 2, the same value the other-device delete
            // sent.
            Assert.All(ServerRecords("sync"), r => Assert.Equal(2, (int)r["status"]));
        }

        [Fact]
        public void The_server_list_shows_the_users_records()
        {
            Start("list");
            Tap("Horoscope Predictions");
            FillBirth("Tara", 9, 9, 1999, 9, 9);
            SaveInto("General");
            Tap("Cancel", "button");
            // bdList is pushed directly; its row joins name, birth date, time and place with " |
            // ".
            On(() => Application.Current.MainPage.Navigation.PushAsync(new torsaTro.Pages.bdList()));
            var screen = WaitFor("Tara");
            Assert.Contains("Tara | DOB : | 9-9-1999 | TOB : | 9:9:0 | Delhi", screen);
        }

        /// <summary>
        /// Taps the last control whose caption is exactly text (number buttons: "3" is not "13"; an open
        /// picker panel comes after the form, whose buttons may show the same number).
        /// </summary>
        static string TapExact(string text, string kind = "button") => On(() =>
        {
            Screen.Render();
            // Last throws when no control matches, so a missing caption fails the test here.
            var c = Screen.Controls.Last(x => x.Kind == kind && x.Caption == text);
            Screen.Act("tap " + c.Number);
            return Screen.Render();
        });

        static string OpenBdnew()
        {
            // The Horoscope row of the side menu opens bdnew.
            Tap("Menu", "button");
            Tap("Horoscope", "row");
            return WaitFor("== bdnew");
        }

        [Fact]
        public void The_quick_chart_steps_the_birth_time_and_redraws_the_page()
        {
            Start("quick");
            Tap("Dasha Phal");
            FillBirth("Ravi", 21, 2, 1985, 6, 15);
            Tap("Ok", "button");
            WaitFor("Maha Dasha");
            var before = On(() => clsAstroCalc.pp[2]);
            // Reads lblStart1 from the scroll view named scrlvwr on the top page, or on the tab
            // shown when that page is tabbed.
            string Start1() => On(() =>
            {
                var page = (Page)Application.Current.MainPage.Navigation.NavigationStack.Last();
                if (page is TabbedPage t) page = t.CurrentPage;
                return ((View)((ScrollView)page.FindByName("scrlvwr")).Content).FindByName<Label>("lblStart1").Text;
            });
            var start1 = Start1();
            Tap("Quick Show", "button");
            WaitFor("== popQuickKundli");
            // The popup on top must be the one the app keeps in clsGen.popQkKundli.
            On(() => Assert.Same(clsGen.popQkKundli, Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Last()));
            Act("tap 5"); // Year +
            // 21/2/1985 plus one year gives the 1986 header, and the record in use must follow.
            Assert.Contains("Ravi 21/2/1986 6:15:0 Hrs", WaitFor("21/2/1986"));
            Assert.Equal("1986", On(() => clsAstroCalc.currentBirthdta.Year));
            Assert.NotEqual(before, On(() => clsAstroCalc.pp[2]));
            // The bd property must hold the stepped year too.
            Assert.Contains("\"Year\":\"1986\"", On(() => Application.Current.Properties["bd"].ToString()));
            // notes need a saved record
            Type("", "a note");
            Tap("image saveicon", "button");
            Assert.Contains("Toast: Save torsatro first", string.Join("\n", HeadlessPlatformEvents()));
            // the page under it redrew with the stepped chart (its Maha Dasha table comes from the new birth)
            Assert.NotEqual(start1, Start1());
        }

        [Fact]
        public void The_date_and_time_pickers_refuse_31_February_and_fill_the_form()
        {
            Start("pickers");
            OpenBdnew();
            // The form's Date button shows today's day, so its number is found by that caption
            // before any picker is open.
            int date = On(() => { Screen.Render(); return Screen.Controls.First(x => x.Kind == "button" && x.Caption == DateTime.Now.Day.ToString()).Number; });
            Act("tap " + date); // the Date button of the form
            // TapExact picks 31 from the open day panel; choosing FEB after it is refused as an
            // invalid date.
            TapExact("31");
            WaitFor("FEB");
            TapExact("FEB");
            Assert.Contains("Invalid Date", WaitFor("Invalid Date"));
            Tap("Ok", "button");
            WaitFor("31");
            // After Ok the day panel shows again; 28 and FEB are accepted, then the year list
            // opens.
            TapExact("28");
            WaitFor("FEB");
            TapExact("FEB");
            WaitFor("Select Year");
            TapExact((DateTime.Now.Year - 26).ToString());
            // Then hour 10, minute 30 and second 5 are picked in turn.
            TapExact("10");
            TapExact("30");
            TapExact("5");
            var screen = Act("show");
            // Each caption line is followed by its button, and on this form they are numbered 5 to
            // 10.
            Assert.Contains("Date\n[5] button: 28", screen);
            Assert.Contains("Month\n[6] button: 2", screen);
            Assert.Contains("Year\n[7] button: " + (DateTime.Now.Year - 26), screen);
            Assert.Contains("Hour\n[8] button: 10", screen);
            Assert.Contains("Minutes\n[9] button: 30", screen);
            Assert.Contains("Seconds\n[10] button: 5", screen);
        }

        [Fact]
        public void Current_location_fills_the_coordinates_from_the_device()
        {
            Start("location");
            OpenBdnew();
            Tap("Current Location", "button");
            // Waits for the minutes entry of the latitude to be filled.
            var screen = WaitFor(": 36");
            // the device is at 28.61N 77.21E (28°36' 77°12'); no geocoding service answers, so the place stays
            Assert.Contains("Latitude\n[13] entry: : 28\n[14] entry: : 36\n[15] picker: : N", screen);
            Assert.Contains("Longitude\n[16] entry: : 77\n[17] entry: : 12\n[18] picker: : E", screen);
            // Showing the chart must carry the device's degrees and minutes into the birth record.
            Tap("image kundicon.png | Show");
            WaitFor("== kund");
            var bd = On(() => clsAstroCalc.currentBirthdta);
            Assert.Equal(("28.36N", "77.12E"), (bd.Lattitude, bd.Longitude));
        }

        [Fact]
        public void A_transit_place_searched_from_bdnew_goes_into_the_transit_fields()
        {
            Start("transit");
            OpenBdnew();
            Tap("Transit Place", "button");
            WaitFor("== searchplace");
            Type("Search Place", "Luc");
            Tap("Lucknow", "row");
            WaitFor("== Dialog: Lucknow");
            Tap("OK", "button");
            WaitFor("== bdnew");
            Tap("image kundicon.png | Show");
            WaitFor("== kund");
            var bd = On(() => clsAstroCalc.currentBirthdta);
            // The searched place fills only the transit fields, while the birth latitude stays the
            // form's own.
            Assert.Equal(("Lucknow", "26.51N", "80.55E", "5.30"), (bd.TransitPlace, bd.TransitLattitude, bd.TransitLongitude, bd.TransitTimeZone));
            Assert.Equal("28.40N", bd.Lattitude);
        }

        [Fact]
        public void Bdnew_shows_the_chart_saves_a_record_and_opens_the_recent_one()
        {
            Start("bdnew");
            OpenBdnew();
            Type("Enter Name", "Vikram");
            // Sends a pick command with 2 to the ayanamsa picker that reads NC Lahiri; the app's
            // setting must then be ayanKP.
            Act("pick " + On(() => Screen.Find("NC Lahiri", "picker")) + " 2");
            Assert.Equal(Ayanamsa.ayanKP, On(() => clsAppSettings.Ayanamsha));
            Tap("Search Place", "button");
            Type("Search Place", "Jai");
            Tap("Jaipur", "row");
            Tap("OK", "button");
            WaitFor("== bdnew");
            Tap("image kundicon.png | Show");
            // The chart header holds the name followed by spaces and the place's city and country.
            Assert.Contains("Vikram  ", WaitFor("== kund"));
            Assert.Contains(" Jaipur,INDIA", Act("show"));        // the header's city and country
            Assert.Equal("Vikram", On(() => clsAstroCalc.currentBirthdta.Name));
            Assert.Equal(14, On(() => clsAstroCalc.pp.Length));
            // No loading text may be left once the chart shows.
            Assert.Null(Phone.HeadlessPlatform.Device.LoadingText);
            Act("back");
            WaitFor("== bdnew");
            // Going back keeps the typed name on the form.
            Assert.Contains("Enter Name: Vikram", Act("show"));

            Tap("image saveicon.png | Save");
            WaitFor("== PopupSaveFolder");
            // no group loaded on this device yet: add one
            Tap("Add Group");
            Type("Group Name", "Friends");
            Tap("Save", "button");
            WaitFor("Friends");
            Tap("Friends", "item");
            Tap("Save", "button");
            Assert.Contains("Torsatro Saved", WaitFor("Torsatro Saved"));
            Tap("Ok", "button");
            var rec = Assert.Single(ServerRecords("bdnew"));
            Assert.Equal("Vikram", (string)rec["Name"]);
            // The record is also written as a file named after it, in a folder named by its group
            // id inside the app's torsatrofile folder.
            var file = Path.Combine(On(() => clsAPItorsatromethods.torsatrofile), (string)rec["catid"], "Vikram.txt");
            Assert.Equal("Vikram", JsonConvert.DeserializeObject<torsatro>(File.ReadAllText(file)).Name);

            // opened through Open, the record is in the recent list; after New, a tap on it fills the form again
            Tap("image open_file.png | Open");
            WaitFor("Record Found: 1");
            Tap("Vikram", "row");
            WaitFor("== bdnew");
            Tap("image new_icon.png | New");
            // New clears the form, and a tap on the recent row fills it again.
            Assert.Contains("Enter Name: \n", Act("show"));
            Tap("Vikram", "row");
            Assert.Contains("Enter Name: Vikram", Act("show"));
        }
    }
}
