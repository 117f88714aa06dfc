/*
 * Tests of the numerology, name-search, prediction, Lal Kitab and grah paribhasha pages, driven
 * through PhoneSession's Tap, Type, Act and WaitFor helpers, which run each step on the phone's UI
 * thread and return the rendered screen. Each test first calls LogInPaid, which restarts the app
 * and logs in with a paid account, so tests do not depend on each other's screens. Numerology
 * expectations are traced by hand in the comments. Chart expectations come from Held, which
 * rebuilds the birth details the app holds with ApiServer.Chart. Toasts are checked by
 * snapshotting the device event count before a step and reading only the events added after it.
 */
using Newtonsoft.Json;
using torsaTro.AstroClasses;
using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    /// <summary>Numerology, name search and naamkaran, predictions, Lal Kitab, grah paribhasha.</summary>
    public class NumerologyPredictionTests
    {
        /// <summary>
        /// One shared account for every test; LogInPaid registers it only the first time and marks
        /// it paid on every call.
        /// </summary>
        const string Email = "numerology@mail.example";

        /// <summary>
        /// Reads the device event list under a lock on that same list, so the count is taken while
        /// no other holder of the lock is changing it.
        /// </summary>
        static int EventCount() { lock (Phone.HeadlessPlatform.Device.Events) return Phone.HeadlessPlatform.Device.Events.Count; }
        /// <summary>
        /// Returns only the events after index n; the caller passes a count taken just before its
        /// step, so toasts from earlier steps cannot satisfy its assertion.
        /// </summary>
        static List<string> EventsSince(int n) { lock (Phone.HeadlessPlatform.Device.Events) return Phone.HeadlessPlatform.Device.Events.Skip(n).ToList(); }

        /// <summary>Fills the short birth-data popup (bdShortInput) and taps Save.</summary>
        static string ShortInput(string name, string dd, string mm, string yy, int gender = 0)
        {
            // Fields are found by caption; the gender is the index picked in control 5, where 0 is
            // the default and the Numerology test shows that 1 gives the wife text under Married
            // Life.
            Type("Name", name); Type("DD", dd); Type("MM", mm); Type("YYYY", yy);
            Act("pick 5 " + gender);
            return Tap("Save", "button");
        }

        /// <summary>Home → a chart tile with no chart loaded yet → birth details → the page the tile opens.</summary>
        static string Chart(string tile, int day, int month, int year, int hour = 10, int minute = 30)
        {
            // With no chart loaded, the tile asks for birth details first; otherwise the popup
            // would not appear and OpenChart would wait for it in vain.
            On(() => clsAstroCalc.pp = null);
            return OpenChart(tile, "Asha Rao", day, month, year, hour, minute);
        }

        /// <summary>As Chart, but first submits an invalid date (31 February), which PopupBD refuses.</summary>
        static string ChartAfterInvalidDate(string tile, int day, int month, int year, int hour = 10, int minute = 30)
        {
            // Cleared for the same reason as in Chart, so the tile opens PopupBD.
            On(() => clsAstroCalc.pp = null);
            Tap(tile);
            FillBirth("Asha Rao", 31, 2, year, hour, minute);
            // Ok on 31 February must return a screen containing the alert text, and the popup must
            // stay open.
            Assert.Contains("Invalid Date", Tap("Ok", "button"));
            // Dismisses the alert. Only date and month are retyped next; name, year and time keep
            // the values FillBirth entered.
            Act("back");
            Type("Date", day.ToString()); Type("Month", month.ToString());
            Tap("Ok", "button");
            return On(() =>
            {
                // Waits until the popup has closed after the corrected date, as OpenChart does.
                Screen.Settle(() => !Screen.Render().Contains("== PopupBD"));
                return Screen.Render();
            });
        }

        /// <summary>The chart rule's chart of the birth details the app holds now.</summary>
        static ApiServer.Chart Held() => ApiServer.Chart.Of(ApiServer.Chart.Record(On(() => JsonConvert.SerializeObject(clsAstroCalc.currentBirthdta))));

        /// <summary>
        /// An empty search lists no rows; starting letters filter the names, and the picker in
        /// control 2 changes which list is searched.
        /// </summary>
        [Fact]
        public void NameCheck_ListsNamesByStartingLetters_NotForAnEmptyName()
        {
            LogInPaid(Email);
            Tap("Name Check");
            var s = Tap("searchicon");
            Assert.DoesNotContain("row:", s);
            Type("Enter Starting", "Ra");
            s = Tap("searchicon");
            Assert.Contains("row: Rahul | efficient", s);
            Assert.Contains("row: Ravi | the sun", s);
            Assert.DoesNotContain("Radha", s);
            // Switching control 2 to its second entry gives a list with Radha and without Rahul
            // for the same letters.
            Act("pick 2 1");
            s = Tap("searchicon");
            Assert.Contains("row: Radha | beloved of Krishna", s);
            Assert.DoesNotContain("Rahul", s);
        }

        /// <summary>
        /// Ok with an empty name is refused first; after valid details, the page shows the syllable
        /// of the Moon's nakshatra pad.
        /// </summary>
        [Fact]
        public void Namkaran_ListsNamesOfTheMoonPadSyllable_AfterRefusingAnEmptyName()
        {
            LogInPaid(Email);
            On(() => clsAstroCalc.pp = null);
            Tap("Namkaran");
            WaitFor("== PopupBD");
            Assert.Contains("Please Enter Name", Tap("Ok", "button"));
            Act("back");
            FillBirth("Asha Rao", 14, 8, 1990, 10, 30);
            Tap("Ok", "button");
            var s = WaitFor("pad");
            var c = Held();
            // The table holds four syllables per nakshatra, indexed nak*4 + pad - 1 with pad 1 to
            // 4; for example nakshatra 2, pad 3 gives index 10. Body 2 is the Moon here.
            string syllable = ApiServer.Chart.PadSyllables[c.Nak(2) * 4 + c.Pad(2) - 1];
            Assert.Contains(syllable + " (" + ApiServer.Chart.Naks[c.Nak(2)] + " pad " + c.Pad(2) + ")", s);
            Assert.Contains("row: " + syllable, s);
        }

        /// <summary>
        /// Checks the input checks of bdShortInput and then each report tab for birth number 5 and
        /// name number 2.
        /// </summary>
        [Fact]
        public void Numerology_ReportTabs_FromTheEnteredNameAndDate()
        {
            LogInPaid(Email);
            Tap("Numerology");
            int n = EventCount();
            // An empty name raises the Enter Name toast; 31 February then raises Enter Valid Date,
            // and the popup is still shown afterwards.
            ShortInput("", "14", "08", "1990");
            Assert.Contains("Toast: Enter Name", EventsSince(n));
            ShortInput("Asha Rao", "31", "02", "1990", 1);
            Assert.Contains("Toast: Enter Valid Date", EventsSince(n));
            Assert.Contains("== bdShortInput", Act("show"));
            // Gender 1 selects the wife text asserted on the Married Life tab.
            ShortInput("Asha Rao", "14", "08", "1990", 1);
            // birth number 14 → 5 (Mercury); Chaldean A1 S3 H5 A1 R2 A1 O7 = 20 → 2; life path 1+4+8+1+9+9+0 = 32 → 5
            var s = WaitFor("Birth number 5 (Mercury)");
            Assert.Contains("Name number 2 of Asha Rao by the Chaldean values (Moon)", s);
            Assert.Contains("Life path number 5 (Mercury)", s);
            Assert.Contains("Birth number 5: watch restlessness and nervousness", Tap("Drawbacks", "tab"));
            Assert.Contains("Birth number 5 is ruled by Mercury", Tap("Health", "tab"));
            Assert.Contains("Your lucky stone is Emerald", Tap("Lucky Jewellery", "tab"));
            Assert.Contains("Your fortunate days are Wednesday and Friday; the dates 5, 14, 23 of any month", Tap("Fortunate Days", "tab"));
            Assert.Contains("Important ages for birth number 5: 5, 14, 23, 32", Tap("Important Years", "tab"));
            Assert.Contains("Friendly numbers of 5: 1,4,5,6", Tap("Marriage and Friends", "tab"));
            s = Tap("Married Life", "tab");
            Assert.Contains("As a wife, birth number 5", s);
            Assert.DoesNotContain("As a husband", s);
        }

        /// <summary>
        /// Puts the numerology input straight into the app properties to reach the Pythagorean
        /// values and the Y-as-vowel option; blnUseChaldean false selects the Pythagorean name
        /// values asserted here.
        /// </summary>
        [Fact]
        public void Numerology_PythagoreanValues_AndYAsVowel()
        {
            LogInPaid(Email);
            // the stored numerology input with its letter-value flags (no page of the app sets them)
            void Store(bool yVowel) => On(() =>
            {
                // Drops any stored Prediction entry before the new NumerologyInput is stored.
                Xamarin.Forms.Application.Current.Properties.Remove("Prediction");
                Xamarin.Forms.Application.Current.Properties["NumerologyInput"] = new torsaTro.Models.bdshort
                { Name = "Yash Roy", Date = "5", Month = "6", Year = "1991", gender = "Male", blnUseChaldean = false, blnYasVowel = yVowel };
            });
            Store(true);
            Tap("Menu");
            var s = Tap("Numerology");
            s = WaitFor("Soul urge");
            // Pythagorean Y7 A1 S1 H8 R9 O6 Y7 = 39 → 3; vowels with Y: 7+1+6+7 = 21 → 3, without: 1+6 = 7
            Assert.Contains("Name number 3 of Yash Roy by the Pythagorean values", s);
            Assert.Contains("Soul urge number 3 from the vowels A, E, I, O, U and Y", s);
            // The same name without Y as a vowel: only A and O count, 1+6 = 7.
            Store(false);
            // Returns to the menu from the toolbar and reopens Numerology so the page reads the
            // changed input.
            Tap("menu", "toolbar");
            s = Tap("Numerology");
            s = WaitFor("Soul urge");
            Assert.Contains("Soul urge number 7 from the vowels A, E, I, O and U", s);
        }

        /// <summary>
        /// The personal numbers are worked out from today's date, so the expected values move with
        /// the date of the run.
        /// </summary>
        [Fact]
        public void DailyMonthlyYearly_ForecastOfTheEnteredDetails()
        {
            LogInPaid(Email);
            Tap("Daily / Monthly Predictions");
            int n = EventCount();
            // Month 13 is refused with the Enter Valid Date toast before the valid entry.
            ShortInput("Asha Rao", "14", "13", "1990");
            Assert.Contains("Toast: Enter Valid Date", EventsSince(n));
            ShortInput("Asha Rao", "14", "08", "1990");
            var today = DateTime.Today;
            // Sums digits until one digit is left, for example 32 → 5 and 19 → 10 → 1.
            int R(int x) { while (x > 9) x = x.ToString().Sum(ch => ch - '0'); return x; }
            // Year number = R(birth day 14 → 5, plus month 8, plus the digit sum of the current
            // year); with a digit sum of 8 that is 21 → 3. The month number adds the reduced
            // current month, and the day number adds the reduced current day.
            int year = R(5 + 8 + today.Year.ToString().Sum(ch => ch - '0')), month = R(year + R(today.Month)), day = R(month + R(today.Day));
            var s = WaitFor("personal day number");
            Assert.Contains($"On {today:dd-MM-yyyy} your personal day number is {day}", s);
            Assert.Contains($"On {today.AddDays(1):dd-MM-yyyy} your personal day number", s);
            Assert.Contains($"your personal month number is {month}", Tap("Monthly", "tab"));
            s = Tap("Yearly", "tab");
            Assert.Contains($"In {today.Year} your personal year number is {year}", s);
            Assert.Contains("With life path number 5", s);
        }

        /// <summary>
        /// Partner match by name with Chaldean values and by partner birth date, against Asha's
        /// numbers 2 and 5.
        /// </summary>
        [Fact]
        public void PartnerLoveMatch_ByNameAndByDateOfBirth()
        {
            LogInPaid(Email);
            Tap("Partner Love Match");
            // The edit icon opens bdShortInput for the user's own details, which the page then
            // shows.
            Tap("editicon");
            ShortInput("Asha Rao", "14", "08", "1990");
            var s = Act("show");
            Assert.Contains("Asha Rao", s);
            int n = EventCount();
            // Searching with no partner name raises a toast and adds no row.
            Tap("searchicon");
            Assert.Contains("Toast: Enter Name First", EventsSince(n));
            Type("Enter Name", "Rohan Mehta");
            // Rohan Mehta (Chaldean) → 3, friends 1,2,3,9 hold Asha's 2
            Assert.Contains("row: Rohan Mehta | 3 | ✔️", Act("tap 3"));
            Type("DD", "2");
            // A typed letter is removed, so the DD entry keeps its earlier digits.
            Assert.Contains("entry: DD: 2\n", Type("DD", "2x"));     // a letter is rolled back
            Type("DD", "31"); Type("MM", "02"); Type("YYYY", "1990");
            n = EventCount();
            // Control 9 checks the date; 31 February raises the Enter Correct Date of Birth toast.
            Act("tap 9");
            Assert.Contains("Toast: Enter Correct Date of Birth", EventsSince(n));
            Type("DD", "21"); Type("MM", "03"); Type("YYYY", "1988");
            // partner birth 3 (unfriendly 5,6 hold Asha's 5), life path 32 → 5 (friends 1,4,5,6)
            Assert.Contains("row: 21/03/1988 | 3 ❌ | 5 ✔️", Act("tap 9"));
        }

        /// <summary>
        /// The house number reduces to one digit and is matched against the user's birth and life
        /// path numbers.
        /// </summary>
        [Fact]
        public void HouseCompatibility_OfAHouseNumber()
        {
            LogInPaid(Email);
            Tap("House Compatibility");
            Tap("editicon");
            int n = EventCount();
            // 30 February is refused before the valid details.
            ShortInput("Asha Rao", "30", "02", "1990");
            Assert.Contains("Toast: Enter Valid Date", EventsSince(n));
            ShortInput("Asha Rao", "14", "08", "1990");
            Type("Enter House", "1472");
            // 1+4+7+2 = 14 → 5, and 5 is a friend of both of Asha's numbers, 5 and 5.
            Assert.Contains("row: 1472 | 5 | 5 ✔️ | 5 ✔️", Tap("searchicon"));
            Type("Enter House", "1234");
            // 1+2+3+4 = 10 → 1, which the page marks N in both columns.
            Assert.Contains("row: 1234 | 1 | 1 N | 1 N", Tap("searchicon"));
        }

        [Fact]
        public void VehicleAndHousePhoneMatch()
        {
            LogInPaid(Email);
            var s = Tap("Vehicle Compatibility");
            Assert.Contains("Vehicle Compatibility", s);
            Tap("editicon");
            int n = EventCount();
            // The letter O in place of a zero in the month is refused.
            ShortInput("Asha Rao", "14", "O8", "1990");
            Assert.Contains("Toast: Enter Valid Date", EventsSince(n));
            ShortInput("Asha Rao", "14", "08", "1990");
            // Only digits count in a vehicle number; the letters add nothing.
            Type("Enter Vehicle", "DL3C4521");
            // 3+4+5+2+1 = 15 → 6; friends of 6 are 4,5,6,8
            Assert.Contains("row: DL3C4521 | 6 | 6 ✔️ | 6 ✔️", Tap("searchicon"));
            // Back to home, then the House / Phone page opens on its House No tab and also has a
            // Vehicle No tab.
            Act("back");
            s = Tap("Match by House / Phone Number");
            Assert.Contains("tab: House No (shown)", s);
            Assert.Contains("Enter Vehicle No", Tap("Vehicle No", "tab"));
        }

        [Fact]
        public void LoshuGrid_ShowsMissingNumbers()
        {
            LogInPaid(Email);
            Tap("Loshu Grid");
            int n = EventCount();
            // A letter O in the year is refused.
            ShortInput("Asha Rao", "14", "8", "199O");
            Assert.Contains("Toast: Enter Valid Date", EventsSince(n));
            ShortInput("Asha Rao", "14", "8", "1990");
            // 1 4 8 1 9 9 0 → missing 2, 3, 5, 6, 7
            var s = WaitFor("Missing Numbers");
            // The grid uses every digit of 14/8/1990; the digits 2, 3, 5, 6 and 7 do not occur.
            Assert.Contains("Missing Numbers 2,3,5,6,7", s);
        }

        [Fact]
        public void LoshuMatching_NumbersFulfilledByEachPartner()
        {
            LogInPaid(Email);
            Tap("Loshu Matching");
            // a date by the date picker (DatePkr): day, then month, then year
            void PickDate(int button, string day, string month, string year)
            {
                Act("tap " + button);
                WaitFor("Select Date");
                Tap(day, "button");
                WaitFor("Select Month");
                Tap(month, "button");
                WaitFor("Select Year");
                Tap(year, "button");
                WaitFor("== pgCompatibilityPArtner");
            }
            // Controls 2 and 8 hold the partner names; 3 and 9 open their date pickers.
            Act("type 2 Asha Rao");
            PickDate(3, "14", "AUG", "2001");
            Act("type 8 Rohan Mehta");
            PickDate(9, "21", "MAR", "2005");
            var s = Tap("Show Report", "button");
            // The picked values show on the date buttons when the report is opened.
            Assert.Contains("[3] button: 14", s);
            Assert.Contains("[10] button: 3", s);
            // 1 4 8 2 0 0 1 lacks 3 5 6 7 9; 2 1 3 2 0 0 5 lacks 4 6 7 8 9
            s = WaitFor("Number Fulfilled");
            // A number counts as fulfilled when it is missing from one partner's digits and
            // present in the other's: Asha has 4 and 8 from Rohan's missing set, and Rohan has 3
            // and 5 from Asha's.
            Assert.Contains("Number Fulfilled by Partner Asha Rao for Rohan Mehta : 4,8", s);
            Assert.Contains("Number Fulfilled by Partner Rohan Mehta for Asha Rao : 3,5", s);
        }

        [Fact]
        public void RashiPhal_OfEachPlanetsSign()
        {
            LogInPaid(Email);
            // Also shows that an invalid date in PopupBD can be corrected before the page opens.
            var s = ChartAfterInvalidDate("Horoscope Predictions", 14, 8, 1990);
            s = WaitFor("Moon (");
            var c = Held();
            string moon = ApiServer.Chart.Signs[c.Sign(2)];
            Assert.Contains("Moon (" + moon + ")", s);
            Assert.Contains("Moon in " + moon, s);
            // The Rashi Phal text also gives the house of body 7, counted from the ascendant.
            Assert.Contains($"house {c.House(7)} from the ascendant", s);
        }

        [Fact]
        public void NakshatraPhal_OfTheMoonsNakshatra()
        {
            LogInPaid(Email);
            Chart("Horoscope Predictions", 14, 8, 1990);
            var s = Tap("Nakshatra Phal", "tab");
            s = WaitFor("Moon in");
            var c = Held();
            Assert.Contains($"Moon in {ApiServer.Chart.Naks[c.Nak(2)]} pad {c.Pad(2)}, in {ApiServer.Chart.Signs[c.Sign(2)]}", s);
            // The ruling planet is the nakshatra lord of the Moon's nakshatra.
            Assert.Contains("Ruled by " + ApiServer.Chart.Planets[ApiServer.Chart.NakLord(c.Nak(2))], s);
        }

        [Fact]
        public void Gems_OfTheLordsOfHouses1_5_9()
        {
            LogInPaid(Email);
            Chart("Horoscope Predictions", 14, 8, 1990);
            var s = Tap("Gems", "tab");
            var c = Held();
            // Indexed by sign lord; index 0 is empty because the lords run from 1 to 7.
            string[] stones = { "", "Ruby", "Pearl", "Red Coral", "Emerald", "Yellow Sapphire", "Diamond", "Blue Sapphire" };
            // The fifth sign counts four signs on from the ascendant, wrapping past 12; for
            // example sign 10 gives 14 % 12 = 2.
            int fifth = (c.Sign(0) + 4) % 12;
            Assert.Contains("Sign of First House is " + ApiServer.Chart.Signs[c.Sign(0)], s);
            Assert.Contains("Sign of Fifth House is " + ApiServer.Chart.Signs[fifth], s);
            Assert.Contains(stones[ApiServer.Chart.SignLords[fifth]] + " is for..intelligence", s);
        }

        [Fact]
        public void KaalSarp_BodiesBetweenRahuAndKetu()
        {
            LogInPaid(Email);
            Chart("Horoscope Predictions", 14, 8, 1990);
            var s = Tap("Kaal Sarp", "tab");
            var c = Held();
            // Counts bodies 1 to 7 whose longitude lies within 180 degrees past body 8.
            int inside = Enumerable.Range(1, 7).Count(b => ApiServer.Chart.Norm(c.Sid[b] - c.Sid[8]) <= 180);
            // The dosh is expected only when all seven bodies lie on one side, that is when 0 or 7
            // of them are inside.
            Assert.Contains(inside == 0 || inside == 7 ? "Kaal Sarp Dosh is present" : "Kaal Sarp Dosh is not present", s);
            Assert.Contains("Planets between Rahu and Ketu", s);
        }

        [Fact]
        public void Manglik_MarsFromLagnaAndMoon()
        {
            LogInPaid(Email);
            Chart("Horoscope Predictions", 14, 8, 1990);
            var s = Tap("Manglik", "tab");
            var c = Held();
            // Counted inclusively from the Moon's sign; for example Mars in sign 1 and the Moon in
            // sign 10 gives (1 - 10 + 12) % 12 + 1 = 4.
            int fromMoon = (c.Sign(3) - c.Sign(2) + 12) % 12 + 1;
            Assert.Contains($"Mars is in house {c.House(3)} from the ascendant and in house {fromMoon} from the Moon", s);
            // The page must show Remedies exactly when Mars is in house 1, 2, 4, 7, 8 or 12 from
            // either the ascendant or the Moon.
            bool dosh = new[] { 1, 2, 4, 7, 8, 12 }.Contains(c.House(3)) || new[] { 1, 2, 4, 7, 8, 12 }.Contains(fromMoon);
            Assert.Equal(dosh, s.Contains("Remedies"));
        }

        [Fact]
        public void LalKitab_KundliAndHouseTable()
        {
            LogInPaid(Email);
            var s = ChartAfterInvalidDate("Lal Kitab Chart", 14, 8, 1990);
            s = WaitFor("Lal Kitab Planet Positions");
            Assert.Contains("Asha Rao 14/8/1990", s);
            var c = Held();
            // The unitsMap text of the first body's house must appear in the Lal Kitab table.
            Assert.Contains(clsAstroCalc.unitsMap[c.House(1) - 1], s);
            Tap("Bhav", "tab");
            // the Deb. column (5) of house 1 names Saturn, debilitated in Aries
            string deb = On(() =>
            {
                // Walks the visible page: the top of the navigation stack is a TabbedPage whose
                // current ContentPage holds a ScrollView with the bhav view. These casts throw if
                // that layout changes.
                var view = (torsaTro.ContentViews.LalKitab.pphouseLalkitab)((Xamarin.Forms.ScrollView)((Xamarin.Forms.ContentPage)((Xamarin.Forms.TabbedPage)
                    Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Last()).CurrentPage).Content).Content;
                var grid = (Xamarin.Forms.Grid)view.FindByName("gridhousepos");
                // Joins every label in row 1, column 5, using the formatted text where set, so an
                // extra label would change the joined string.
                return string.Join("|", grid.Children.OfType<Xamarin.Forms.Label>()
                    .Where(l => Xamarin.Forms.Grid.GetRow(l) == 1 && Xamarin.Forms.Grid.GetColumn(l) == 5)
                    .Select(l => l.FormattedText?.ToString() ?? l.Text));
            });
            // The column must hold exactly one Sa label.
            Assert.Equal("Sa", deb);
        }

        [Fact]
        public void LalKitabVarshphal_YearChartByTheYearTable()
        {
            LogInPaid(Email);
            Chart("Lal Kitab Varshphal", 14, 8, 1990);
            // Picking entry 1 in control 1 selects year 2.
            var s = Act("pick 1 1");
            Assert.Contains("Lal Kitab Varshphal 2", s);
            var rows = On(() =>
            {
                var page = Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Last();
                var chart = FindChart(page);
                // Reads the rows the chart draws from its private field lstmain; each row maps
                // Planets to a body number and House to its year house.
                return (List<Dictionary<string, string>>)typeof(torsaTro.ContentViews.NorthChart1)
                    .GetField("lstmain", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(chart);
            });
            var c = Held();
            // year 2: birth house 1 → 4, 2 → 1, 3 → 12, 4 → 9 ...
            int[] year2 = { 4, 1, 12, 9, 3, 7, 5, 6, 2, 8, 10, 11 };
            // Bodies 1 to 9 must each sit in the year house that the table gives for their birth
            // house.
            for (int b = 1; b <= 9; b++)
                Assert.Equal(year2[c.House(b) - 1].ToString(), rows.First(r => r["Planets"] == b.ToString())["House"]);
        }

        /// <summary>
        /// Depth-first search through logical children; returns the first NorthChart1 found, or
        /// null if there is none.
        /// </summary>
        static torsaTro.ContentViews.NorthChart1 FindChart(Xamarin.Forms.Element e)
        {
            if (e is torsaTro.ContentViews.NorthChart1 n) return n;
            foreach (var child in ((Xamarin.Forms.IElementController)e).LogicalChildren)
            {
                var found = FindChart(child);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void GrahParibhasha_CardsOfTheTevasFound()
        {
            LogInPaid(Email);
            // 21 Dec 2020: Jupiter and Saturn together
            var s = ChartAfterInvalidDate("Grah Paribhasha", 21, 12, 2020, 12, 0);
            s = WaitFor("Teva Status");
            var c = Held();
            // The held chart must place bodies 5 and 7 in one house before the Dharmi Teva card is
            // expected.
            Assert.Equal(c.House(5), c.House(7));
            Assert.Contains("Dharmi Teva Ju - Sa", s);
            Assert.Contains($"Jupiter and Saturn together in house {c.House(5)}", s);
        }
    }
}
