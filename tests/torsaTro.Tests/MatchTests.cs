/*
 * Drives the app's match-making screens through the shared phone session and checks what they show
 * against charts and koota marks computed in the test from the stored birth records. Person fills
 * the two-person form through its date pickers, Popup fills the birth details popup, and Carousel
 * builds a pair and opens the result carousel, whose pages Page switches. Each UI test first calls
 * Start, directly or through Carousel, which logs in a paid account and clears the stored chart
 * and pair. Pair and Kootas read Properties["bdMM"], so they only work once a result has been
 * produced.
 */
using System;
using System.Linq;
using ApiServer;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    /// <summary>Match making: the two-person form, several partners and the result carousel, match by name, maitri.</summary>
    public class MatchTests
    {
        /// <summary>Number of the n-th (1-based) control of a kind whose caption is exactly text.</summary>
        static int Nth(string kind, string text, int n = 1) => On(() =>
        {
            // Render refreshes Screen.Controls before the search, so the number returned belongs
            // to the screen as it is now; a null caption counts as empty and captions are compared
            // after trimming.
            Screen.Render();
            // Skip(n - 1) makes n 1-based: n = 2 skips the first match and takes the second. First
            // throws when fewer than n controls match, which fails the calling test.
            return Screen.Controls.Where(c => c.Kind == kind && (c.Caption ?? "").Trim() == text).Skip(n - 1).First().Number;
        });

        /// <summary>Number of the control that is the element x:Name of the shown page (or of its carousel).</summary>
        static int Named(string name) => On(() =>
        {
            Screen.Render();
            // The name is looked up on the shown page and then on its parent page, which covers a
            // page shown inside a carousel; if neither has it, el is null.
            var el = Screen.CurrentPage.FindByName(name) ?? (Screen.CurrentPage.Parent as Page)?.FindByName(name);
            // Controls are matched by element reference, so the number found is the one that Act's
            // tap, type and pick commands address.
            return Screen.Controls.First(c => c.Element == el).Number;
        });

        /// <summary>Fills person "Male" (first) or "Female" (second) of the match form: name, gender, date by the pickers, time.</summary>
        static void Person(string who, string name, bool female, string date, string month, string year, string time)
        {
            // Control names are built from who: its first letter gives EntMName and Mtime for
            // "Male", and EntFName and Ftime for "Female". The female radio is rbtnFemale1 for the
            // first slot and rbtnFemale2 for the second.
            Act("type " + Named("Ent" + who[0] + "Name") + " " + name);
            if (female) Act("tap " + Named("rbtnFemale" + (who == "Male" ? 1 : 2)));
            // The date button opens a chain of views: the day, then the month once "Select Month"
            // is drawn, then the year once "Select Year" is drawn. Each WaitFor makes the next Nth
            // search the view that holds that choice.
            Act("tap " + Named("btnDate" + who));
            Act("tap " + Nth("button", date));
            WaitFor("Select Month");
            Act("tap " + Nth("button", month));
            WaitFor("Select Year");
            Act("tap " + Nth("button", year));
            Act("type " + Named(who[0] + "time") + " " + time);
        }

        /// <summary>Fills the open birth details popup (PopupBD) and taps Ok.</summary>
        static void Popup(string name, bool female, int date, int month, int year, int hour, int min, bool save = false, int warHour = 0, int warMin = 0)
        {
            // The caller's tap must already have opened the popup; the wait makes sure its fields
            // exist before anything is typed.
            WaitFor("== PopupBD");
            Type("Enter Name", name);
            // Gender stays at the picker's default unless female, in which case index 1 is picked.
            if (female) Act("pick " + Named("pkrGender") + " 1");
            Type("Date", date.ToString()); Type("Month", month.ToString()); Type("Year", year.ToString());
            Type("Hour", hour.ToString()); Type("Minutes", min.ToString()); Type("Seconds", "0");
            // The war-time hour and minute pickers are set on every call, to 0 unless given.
            Act("pick " + Named("pkrWtHours") + " " + warHour);
            Act("pick " + Named("pkrWtMin") + " " + warMin);
            // With save, the record goes to the General folder through PopupSaveFolder. The popup
            // is then closed with Cancel, and the method returns without the Ok step below.
            if (save)
            {
                Tap("Save", "button");
                WaitFor("== PopupSaveFolder");
                Tap("General", "item");
                Tap("Save", "button");
                WaitFor("Torsatro Saved");
                Tap("Ok", "button");
                Tap("Cancel", "button");
                return;
            }
            Tap("Ok", "button");
            // Waits until PopupBD no longer appears in the rendered screen, so the next tap lands
            // on the page beneath it.
            On(() => Screen.Settle(() => !Screen.Render().Contains("== PopupBD")));
        }

        /// <summary>
        /// Logs in a paid account whose address is built from who, then removes the stored chart
        /// ("bd") and pair ("bdMM") and clears clsAstroCalc.pp.
        /// </summary>
        static void Start(string who)
        {
            LogInPaid("match-" + who + "@mail.example");
            // as a new app process: no chart or record in use
            On(() => { Application.Current.Properties.Remove("bd"); Application.Current.Properties.Remove("bdMM"); torsaTro.AstroClasses.clsAstroCalc.pp = null; });
        }

        /// <summary>Home > Match Making (several partners): Rahul and one partner Priya, Continue; the carousel's first page.</summary>
        static string Carousel(string who)
        {
            Start(who);
            Tap("Match Making");
            Tap("New", "button");
            Popup("Rahul", false, 7, 3, 1990, 10, 30);
            // The partner's card is item 1 of the partners list; its New button opens a second
            // birth details popup.
            Tap("in item 1: New");
            Popup("Priya", true, 21, 11, 1992, 6, 45);
            Tap("Continue");
            // Returns the rendered screen once the first carousel page, headed by the partner's
            // Lagna chart, is shown.
            return WaitFor("Priya - Lagna Chart");
        }

        /// <summary>
        /// Picks index on pkrPage to switch the carousel and returns the screen Act renders. The
        /// tests use 1 for birth details, 2 for Manglik, 3 for compatibility, 4 for the Ashtkoot
        /// table and 5 for its predictions.
        /// </summary>
        static string Page(int index) => Act("pick " + Named("pkrPage") + " " + index);

        /// <summary>Both persons' charts of the stored pair (Properties["bdMM"]) by the server's chart rule.</summary>
        static (Chart m, Chart f) Pair()
        {
            // bdMM holds both persons' birth details as one JSON object. Its keys carry an M or F
            // prefix, as FWarTimeHour shows, and Chart.OfPerson uses that prefix to pick each
            // person.
            var mm = JObject.Parse(On(() => Application.Current.Properties["bdMM"].ToString()));
            return (Chart.OfPerson(mm, "M"), Chart.OfPerson(mm, "F"));
        }

        /// <summary>
        /// Index 2 of a chart is the Moon, as the result pages print it, so the marks come from
        /// each Moon's sign, degree and nakshatra. The tuple gives eight marks plus the male and
        /// female value of each koota.
        /// </summary>
        static (double[] marks, string[] male, string[] female) Kootas(Chart m, Chart f) =>
            Chart.Ashtakoota(m.Sign(2), m.Deg(2), m.Nak(2), f.Sign(2), f.Deg(2), f.Nak(2));

        [Fact]
        public void J1_two_person_form_submits_to_the_result_and_checks_the_dates()
        {
            Start("form");
            Tap("Menu", "button");
            Tap("Match Making");
            // The first person's day and month form no valid date, so Submit shows "Invalid Date".
            // After Ok, the day, month and year are picked again below.
            Person("Male", "Rahul", false, "31", "FEB", "2001", "10:30");
            Person("Female", "Priya", true, "21", "NOV", "2003", "06:45");
            Tap("Submit");
            Assert.Contains("Invalid Date", WaitFor("Invalid Date"));
            Tap("Ok", "button");
            Assert.Contains("Select Date", WaitFor("== match"));   // the first person's date view is open again

            Act("tap " + Nth("button", "7"));
            WaitFor("Select Month");
            Act("tap " + Nth("button", "MAR"));
            WaitFor("Select Year");
            Act("tap " + Nth("button", "2001"));
            // Only the second person's place is searched; the first keeps the form's default
            // place, which the result shows as Delhi.
            Act("tap " + Named("btnSearchPlaceFemale"));
            Type("Search Place", "Jai");
            Tap("Jaipur");
            Tap("OK", "button");
            Assert.Contains("Place: Jaipur", WaitFor("== match"));
            Tap("Submit");
            WaitFor("Priya - Lagna Chart");
            // Page 1 lists both persons' birth details, with the typed time shown without leading
            // zeros and with seconds as 0.
            var s = Page(1);
            Assert.Contains("Rahul\nDate: 7/3/2001   Time: 10:30:0\nPlace: Delhi, India", s);
            Assert.Contains("Priya\nDate: 21/11/2003   Time: 6:45:0\nPlace: Jaipur, INDIA\nLattitude: 26.55N   Longitude: 75.49E   Time Zone: 5.30", s);
        }

        [Fact]
        public void J2_several_partners_each_give_their_own_result()
        {
            Start("partners");
            Tap("Match Making");
            // Continue with no person entered shows the first-person prompt instead of a result.
            Tap("Continue");
            Assert.Contains("Select First Person's Data", WaitFor("Select First Person's Data"));
            Tap("Ok", "button");
            Tap("New", "button");
            Popup("Rahul", false, 7, 3, 1990, 10, 30);
            Tap("in item 1: New");
            Popup("Asha", true, 4, 4, 1991, 9, 0);
            Tap("Add More");
            Tap("in item 2: New");                            // Asha's card gets Priya
            Popup("Priya", true, 21, 11, 1992, 6, 45);
            // Item 1 is the card that Add More added, so this popup fills the new card, with a war
            // time, while the earlier card now holds the replaced partner.
            Tap("in item 1: New");
            Popup("Neha", true, 2, 8, 1993, 14, 5, warHour: 1, warMin: 30);
            var s = WaitFor("Neha");
            Assert.DoesNotContain("Asha", s);
            Assert.Contains("Rahul  7/3/1990 10:30:0", s);   // the first person is not changed by the partners' popups
            Assert.Contains("Priya  21/11/1992 6:45:0", s);
            Tap("Continue");
            s = WaitFor("Neha - Lagna Chart");
            Assert.DoesNotContain("Asha", s);                 // the partners are the two cards
            var mm = JObject.Parse(On(() => Application.Current.Properties["bdMM"].ToString()));
            mm["FWarTimeHour"] = 1; mm["FWarTimeMin"] = 30;   // war time 1:30 as picked
            var neha = Chart.OfPerson(mm, "F");
            Assert.Contains("Neha - Lagna Chart", s);
            // Only the text after the heading is searched, so the ascendant line checked is the
            // one under this partner's chart.
            Assert.Contains("Ascendant   " + Chart.Signs[neha.Sign(0)] + "   " + Chart.DMS(neha.Deg(0)), s.Split("Neha - Lagna Chart")[1]);
            Page(4);                                          // the Ashtkoot pages load for Neha
            Page(5);
            Page(0);
            // pkrBd chooses which partner the carousel shows; index 1 switches to the other card.
            // The koota checks below are recomputed from bdMM after the switch.
            Act("pick " + Named("pkrBd") + " 1");
            s = WaitFor("Priya - Lagna Chart");
            // Only the part before the options list is checked, since the picker's own options
            // still name the other partner.
            Assert.DoesNotContain("Neha", s.Split("options:")[0]);
            s = Page(1);
            Assert.Contains("Rahul\nDate: 7/3/1990", s);
            Assert.Contains("Priya\nDate: 21/11/1992", s);
            // and again for Priya when shown after the change
            var k = Kootas(Pair().m, Pair().f);
            // The table ends with "Total", the maximum of 36, and then the sum of the eight marks.
            Assert.Contains("\nTotal\n36\n" + k.marks.Sum(), Page(4));
            Assert.Contains(" (Rahul) and " + k.female[0] + " (Priya) give ", Page(5));
        }

        [Fact]
        public void J3_compatibility_names_both_moons_and_the_gunas()
        {
            // This login checks only that Continue with just the first person asks for the second.
            // Carousel then starts again with a fresh login and cleared records.
            Start("compat-mistake");
            Tap("Match Making");
            Tap("New", "button");
            Popup("Rahul", false, 7, 3, 1990, 10, 30);
            Tap("Continue");
            Assert.Contains("Select Second Person's Data", WaitFor("Select Second Person's Data"));
            Tap("Ok", "button");

            Carousel("compat");
            var s = Page(3);
            var (m, f) = Pair();
            double total = Kootas(m, f).marks.Sum();
            Assert.Contains("Rahul: Moon in " + Chart.Signs[m.Sign(2)] + ", " + Chart.Naks[m.Nak(2)], s);
            Assert.Contains("Priya: Moon in " + Chart.Signs[f.Sign(2)] + ", " + Chart.Naks[f.Nak(2)], s);
            // The total is printed in double's default text form, so a sum of 27.5 appears as
            // "27.5" and a sum of 28 as "28".
            Assert.Contains(total + " of 36 gunas: " + Chart.Verdict(total), s);
        }

        [Fact]
        public void J4_ashtkoot_table_shows_the_eight_kootas_and_the_verdict()
        {
            Carousel("ashtkoot");
            var s = Page(4);
            var (m, f) = Pair();
            var k = Kootas(m, f);
            Assert.Contains("Inclination", s);
            // The table reads column by column: the eight male values, the eight female values,
            // the maxima 1 to 8, the eight marks, then Total, 36 and the sum.
            Assert.Contains(string.Join("\n", k.male) + "\n" + string.Join("\n", k.female) + "\n1\n2\n3\n4\n5\n6\n7\n8\n" + string.Join("\n", k.marks) + "\nTotal\n36\n" + k.marks.Sum(), s);
            var colour = On(() => ((Frame)Screen.CurrentPage.FindByName("frmConclusion")).BackgroundColor);
            string verdict = Chart.Verdict(k.marks.Sum());
            // Only the EXCELLENT and HARMONIOUS verdicts colour the conclusion frame; any other
            // verdict leaves Color.Default.
            Assert.Equal(verdict == "EXCELLENT" ? Color.FromHex("#ACE1AF") : verdict == "HARMONIOUS" ? Color.FromHex("#FFDBBB") : Color.Default, colour);
        }

        [Fact]
        public void J5_ashtkoot_predictions_tell_each_kootas_marks()
        {
            Carousel("pred");
            var s = Page(5);
            var (m, f) = Pair();
            var k = Kootas(m, f);
            string[] titles = { "Inclination", "Harmony", "Fortune", "Attachment", "Co-operation", "Relationship", "Happiness", "Stability" };
            // Koota i has a maximum of i + 1 marks, so the first text ends with "of 1" and the
            // last with "of 8".
            for (int i = 0; i < 8; i++)
                Assert.Contains(titles[i] + "\n" + Chart.Kootas[i] + ": " + k.male[i] + " (Rahul) and " + k.female[i] + " (Priya) give " + k.marks[i] + " of " + (i + 1), s);
        }

        [Fact]
        public void J6_result_pages_show_charts_birth_details_and_manglik()
        {
            var s = Carousel("pages");
            var (m, f) = Pair();
            Assert.Contains("Rahul - Lagna Chart", s);
            Assert.Contains("Moon   " + Chart.Signs[m.Sign(2)] + "   " + Chart.DMS(m.Deg(2)), s);
            Assert.Contains("Moon   " + Chart.Signs[f.Sign(2)] + "   " + Chart.DMS(f.Deg(2)), s);
            s = Page(1);
            Assert.Contains("Priya\nDate: 21/11/1992   Time: 6:45:0\nPlace: Delhi", s);
            s = Page(2);
            // Index 3 of a chart is Mars; the line gives its house counted from the ascendant and
            // from the Moon, and then the Manglik state.
            Assert.Contains("Rahul: Mars in house " + m.House(3) + " from the ascendant and " + m.MarsFromMoon + " from the Moon, " + (m.Manglik ? "Manglik." : "not Manglik."), s);
            Assert.Contains("Priya: Mars in house " + f.House(3), s);
            // The dosha matches when both persons are Manglik or when neither is.
            Assert.Contains(m.Manglik == f.Manglik ? "Manglik dosha matches" : "Manglik dosha does not match", s);
        }

        [Fact]
        public void J7_match_by_name_needs_both_names_and_shows_the_result_tabs()
        {
            Start("name");
            Tap("Match by Name");
            Type("Enter Boy Name", "Ra");
            Tap("Ra | Li");
            Tap("Show Result");
            // Settle lets the refused request finish before the screen is read, so the assert sees
            // the page as it stays.
            var s = On(() => { Screen.Settle(); return Screen.Render(); });
            Assert.Contains("== pgMatchbyNak", s);   // no girl's name: the service refuses and the page stays

            Type("Enter Girl Name", "Mi");
            Tap("Mi | Le");
            Tap("Show Result");
            s = WaitFor("gunas");
            var k = Chart.Ashtakoota(6, 3.3, 13, 4, 6.7, 9);   // Libra, Chitra (Ra); Leo, Magha (Mi)
            Assert.Contains("Boy: Libra, Chitra. Girl: Leo, Magha. " + k.marks.Sum() + " of 36 gunas: " + Chart.Verdict(k.marks.Sum()) + " match.", s);
            s = Tap("Ashtkoot Guna", "tab");
            // Nadi is koota index 7, the last one, and is out of 8 marks.
            Assert.Contains("Nadi: " + k.male[7] + " (boy) and " + k.female[7] + " (girl) give " + k.marks[7] + " of 8", s);
        }

        [Fact]
        public void J8_maitri_tables_need_the_internet_and_show_the_chart_friendships()
        {
            Start("maitri");
            Tap("Menu", "button");
            Tap("Horoscope");
            Tap("Show");
            WaitFor("Maitri");
            // The net flag is cleared only inside the try; finally sets it back, so later tests in
            // the shared session have a connection even if an assert here fails.
            On(() => torsaTro.Gen_Classes.clsGen.NetConnected = false);
            try
            {
                Tap("Maitri", "tab");
                Assert.Contains("Internet Required", WaitFor("Internet Required"));
                Tap("Ok", "button");
            }
            finally { On(() => torsaTro.Gen_Classes.clsGen.NetConnected = true); }
            // Moving to another tab and back loads the Maitri tab again, now with the net flag
            // set.
            Tap("Kundli", "tab");
            Tap("Maitri", "tab");
            var s = WaitFor("Mitra");
            var c = Chart.Of(JObject.Parse(On(() => Application.Current.Properties["bd"].ToString())));
            var t = c.Maitri();
            // Each of the three tables is checked for its nine entries at indexes 1 to 9, joined
            // by newlines in the same way the page lists them.
            for (int table = 0; table < 3; table++)
                Assert.Contains(string.Join("\n", Enumerable.Range(1, 9).Select(j => t[table][j, 1])), s);   // the Sun's row
        }

        [Fact]
        public void J1_open_and_save_a_person_of_the_form()
        {
            Start("open");
            // The in-memory folder groups are replaced by an empty list before this test saves
            // anything.
            On(() => torsaTro.Gen_Classes.clsGen.FolderCategory = new System.Collections.Generic.List<torsaTro.Gen_Classes.clsGroup>());
            Tap("Horoscope Predictions");   // a record saved from the birth details popup
            Popup("Priya", true, 21, 11, 1992, 6, 45, save: true);
            Tap("Menu", "button");
            Tap("Match Making");
            // The form shows an Open icon for each person; n = 2 takes the second one, which
            // belongs to the second person.
            Act("tap " + Nth("tap", "image open_file.png | Open", 2));
            Tap("General", "row");
            Tap("Priya");
            // Only the text after "Second Person" is checked, so the values asserted are those
            // loaded into the second person's fields.
            var s = On(() => { Screen.Settle(); return Screen.Render(); }).Split("Second Person")[1];
            Assert.Contains("Full Name: Priya\n[18] radio:  (off)\nMale\n[19] radio:  (on)\nFemale\nDate\n[20] button: 21\nMonth\n[21] button: 11\nYear\n[22] button: 1992\n[23] time: 06:45", s);
            Assert.Contains("Place: Delhi\n[25] entry: Lattitude: 28.40N\n[26] entry: Longitude: 77.13E\n[27] entry: Timezone: 5.30", s);

            Act("tap " + Nth("tap", "image saveicon.png | Save", 2));
            Tap("General", "item");
            Tap("Save", "button");
            WaitFor("Torsatro Saved");
            Tap("Ok", "button");
            // The saved file is searched under the app's save folder and all its subfolders;
            // Single fails the test unless exactly one Priya.txt exists.
            var file = On(() => System.IO.Directory.GetFiles(torsaTro.Gen_Classes.clsAPItorsatromethods.torsatrofile, "Priya.txt", System.IO.SearchOption.AllDirectories).Single());
            var bd = JObject.Parse(System.IO.File.ReadAllText(file));
            // The stored JSON keeps numbers as text without leading zeros and stores the gender as
            // a word.
            Assert.Equal(new[] { "Priya", "21", "11", "1992", "6", "45", "Female", "5.30", "Delhi" },
                new[] { "Name", "Date", "Month", "Year", "Hour", "Minutes", "gender", "TimeZone", "Place" }.Select(k => (string)bd[k]));
        }

        [Theory]
        // same Moon: full marks but for nadi (28)
        [InlineData(0, 5, 0, 0, 5, 0, new double[] { 1, 2, 3, 4, 5, 6, 7, 0 })]
        // Cancer/Ashlesha groom, Virgo/Chitra bride
        [InlineData(3, 19, 8, 5, 29, 13, new double[] { 1, 0.5, 1.5, 1, 1, 6, 7, 8 })]
        // Aries/Ashwini groom, Virgo/Hasta bride: bhakoot 6/8, horse/buffalo yoni and the same nadi give nothing
        [InlineData(0, 5, 0, 5, 15, 12, new double[] { 1, 1, 1.5, 0, 0.5, 6, 0, 0 })]
        public void Kootas_follow_the_standard_tables(int ms, double md, int mn, int fs, double fd, int fn, double[] expected)
        {
            // Each case gives the male and then the female Moon sign index, degree and nakshatra
            // index, and compares the eight marks in koota order.
            Assert.Equal(expected, Chart.Ashtakoota(ms, md, mn, fs, fd, fn).marks);
        }
    }
}
