// Tests of dasha, panchang, hora, daily lagna, muhurta lists and the Vastu compass, through the app's own pages.
using System.Globalization;
using System.Text.RegularExpressions;
using ApiServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using Xamarin.Forms;
using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    /// <summary>
    /// Each UI test logs in a paid account and drives the app's own pages through PhoneSession. It
    /// then checks what they show against Chart, which recomputes positions, periods and panchang
    /// values from the birth data the app currently holds.
    /// </summary>
    public class DashaPanchangTests
    {
        /// <summary>
        /// All tests here share one account; LogInPaid registers it only if it is missing and marks
        /// it paid on every call.
        /// </summary>
        const string Email = "dasha@mail.example";

        /// <summary>The chart (by the server's chart rule) of the birth data the app now holds.</summary>
        static Chart CurrentChart() => Chart.Of(JObject.Parse(On(() => JsonConvert.SerializeObject(clsAstroCalc.currentBirthdta))));

        /// <summary>A label of the DashaView on the shown dasha page.</summary>
        static string Lbl(string name) => On(() =>
        {
            // The last page on the navigation stack is the one shown; on a TabbedPage the lookup
            // moves to the selected tab.
            var page = (Page)Application.Current.MainPage.Navigation.NavigationStack.Last();
            if (page is TabbedPage t) page = t.CurrentPage;
            // The shown page must hold a ScrollView named scrlvwr whose content is a DashaView,
            // otherwise the casts throw.
            var view = (DashaView)((ScrollView)page.FindByName("scrlvwr")).Content;
            return view.FindByName<Label>(name).Text;
        });

        static DateTime Day(string ddMMyyyy) => DateTime.ParseExact(ddMMyyyy, "dd-MM-yyyy", CultureInfo.InvariantCulture);

        /// <summary>From home, a chart tile on a fresh start (no chart yet: the tile asks for the birth details).</summary>
        static string OpenFresh(string tile, string name, int day, int month, int year, int hour, int minute)
        {
            // pp must be cleared on the UI thread, like every app static these tests touch.
            On(() => clsAstroCalc.pp = null);
            return OpenChart(tile, name, day, month, year, hour, minute);
        }

        [Fact]
        public void Vimshottari_dasha_begins_with_the_Moons_nakshatra_lord_for_its_balance_and_drills_down()
        {
            LogInPaid(Email);
            OpenFresh("Dasha Phal", "Asha", 5, 3, 1990, 10, 30);
            WaitFor("Maha Dasha");
            var c = CurrentChart();
            // span is one nakshatra, 13.33°; left is the share of the Moon's nakshatra still to
            // run. For example, a Moon at 100° lies in nakshatra 7, which starts at 93.33°, so
            // left = 1 - 6.67/13.33 = 0.5.
            double span = 360.0 / 27, left = 1 - (c.Sid[2] - c.Nak(2) * span) / span;
            int lord = Chart.NakLord(c.Nak(2));
            // The first maha ends after left times its lord's full years, counting 365.25 days a
            // year; half of a 19-year period gives 9.5 × 365.25 days.
            DateTime end = new DateTime(1990, 3, 5).AddDays(left * Chart.DashaYears[Array.IndexOf(Chart.DashaOrder, lord)] * 365.25);
            Assert.Equal(clsAstroCalc.planetShortEng[lord], Lbl("lblMD1"));
            // The start label shows the birth date without leading zeros.
            Assert.Equal("5-3-1990", Lbl("lblStart1"));
            // One day of slack either way absorbs rounding in the app's end date.
            Assert.InRange((Day(Lbl("lblEnd1")) - end.Date).TotalDays, -1, 1);

            // the second maha's row opens its antars, the first of them its own lord, from the first maha's end
            string firstEnd = Lbl("lblEnd1"), second = Lbl("lblMD2");
            // Tapping the second maha's row opens its antar list.
            Tap(second, "tap");
            WaitFor("Antar Dasha");
            // The first antar of a maha has the maha's own lord.
            Assert.Equal(second, Lbl("lblAD1"));
            // The second maha, and so its first antar, begins where the first maha ended.
            Assert.Equal(firstEnd, Lbl("lblStart1"));
            // its first antar opens the pratyantars, which start where the maha did (not "-")
            Act("tap " + (On(() => Screen.Find(second, "tap")) + 9));
            WaitFor("Pratyantar Dasha");
            Assert.Equal(firstEnd, Lbl("lblStart1"));
            // Next steps to the next antar
            Tap("image Nextg.png");
            // Next moves to the following antar, whose pratyantars begin later than the first
            // antar's did.
            Assert.NotEqual(firstEnd, Lbl("lblStart1"));

            // a second birth from the tile again, first with a date the popup refuses
            Act("back");
            WaitFor("== HomePage");
            On(() => clsAstroCalc.pp = null);
            Tap("Dasha Phal");
            // 31 February is not a real date, so the popup answers with "Invalid Date".
            FillBirth("Ravi", 31, 2, 1985, 6, 15);
            Tap("Ok", "button");
            Assert.Contains("Invalid Date", WaitFor("Invalid Date"));
            Act("tap 1");
            // With the day changed to 21, the date 21-2-1985 is accepted and the dasha page opens.
            Type("Date", "21");
            Tap("Ok", "button");
            WaitFor("Maha Dasha");
            c = CurrentChart();
            // The app now holds the second birth, so the first maha follows the new Moon's
            // nakshatra lord.
            Assert.Equal("1985", clsAstroCalc.currentBirthdta.Year);
            Assert.Equal(clsAstroCalc.planetShortEng[Chart.NakLord(c.Nak(2))], Lbl("lblMD1"));
        }

        /// <summary>Picker index (position in the dasha order) of a planet's short name.</summary>
        static int Pos(string shortName) => Array.IndexOf(AstroClass.Dasavimyogini.PlanetSeq, Array.IndexOf(clsAstroCalc.planetShortEng, shortName));

        [Fact]
        public void Dasha_search_by_combination_and_by_date_shows_the_periods_found()
        {
            LogInPaid(Email);
            OpenFresh("Dasha Phal", "Meera", 12, 8, 1978, 4, 45);
            WaitFor("Maha Dasha");
            string md3 = Lbl("lblMD3"), md5 = Lbl("lblMD5");
            // mid5 is the midpoint of the fifth maha, so a date search for it must land inside
            // that maha.
            DateTime mid5 = Day(Lbl("lblStart5")).AddDays((Day(Lbl("lblEnd5")) - Day(Lbl("lblStart5"))).TotalDays / 2);
            // ad2 is the lord after md3 in dasha order, wrapping after the ninth. The md3-ad2
            // combination is therefore the second antar of md3's maha.
            string ad2 = clsAstroCalc.planetShortEng[AstroClass.Dasavimyogini.PlanetSeq[(Pos(md3) + 1) % 9]];

            Tap("image searchicon.png");
            WaitFor("== popupDashaSearch");
            // The picker is found by its label and set to the planet's position in dasha order.
            Act("pick " + On(() => Screen.Find("Maha:", "picker")) + " " + Pos(md3));
            Act("pick " + On(() => Screen.Find("Antar:", "picker")) + " " + Pos(ad2));
            var s = Tap("Combination", "button");
            // The row text lists the combination with its start and end dates, which are captured
            // to compare with the antar page.
            var row = Regex.Match(s, @"row: " + md3 + "-" + ad2 + @" \| (\d\d-\d\d-\d{4}) \| (\d\d-\d\d-\d{4})");
            Assert.True(row.Success, s);
            // Choosing the found row and closing the popup shows that maha's antars.
            Tap(md3 + "-" + ad2, "row");
            Tap("Close", "button");
            WaitFor("Antar Dasha");
            Assert.Equal(md3, Lbl("lblMD1"));
            Assert.Equal(ad2, Lbl("lblAD2"));
            Assert.Equal(row.Groups[1].Value, Lbl("lblStart2"));
            Assert.Equal(row.Groups[2].Value, Lbl("lblEnd2"));

            // by date, at the antar level: the antars of the maha holding the date
            Tap("image searchicon.png");
            WaitFor("== popupDashaSearch");
            // The date search takes a yyyy-MM-dd date typed into the field with that placeholder.
            Type("(type N yyyy-mm-dd)", mid5.ToString("yyyy-MM-dd"));
            Act("tap " + On(() => Screen.Find("Search", "button")));
            WaitFor("Antar Dasha");
            Assert.Equal(md5, Lbl("lblMD1"));
            // The antar list for a date shows the maha that holds it, and its first antar has the
            // maha's own lord.
            Assert.Equal(md5, Lbl("lblAD1"));
        }

        [Fact]
        public void Yogini_dasha_begins_with_the_yogini_of_the_Moons_nakshatra_and_its_balance()
        {
            LogInPaid(Email);
            OpenFresh("Dasha Phal", "Asha", 5, 3, 1990, 10, 30);
            var s = Tap("Yogini Dasha", "tab");
            s = WaitFor("Balance");
            var c = CurrentChart();
            string[] yoginis = { "Mangala", "Pingala", "Dhanya", "Bhramari", "Bhadrika", "Ulka", "Siddha", "Sankata" };
            // The index of the first yogini is traced from the Moon's nakshatra: for nakshatra 7,
            // (7 + 3) % 8 = 2, Dhanya.
            int first = (c.Nak(2) + 3) % 8;
            // The yogini at index i runs i + 1 years, so the balance is the remaining share of the
            // nakshatra times that. Half left in Dhanya gives 0.5 × 3 = 1.5, shown as "1Y" after
            // truncation.
            double span = 360.0 / 27, balance = (1 - (c.Sid[2] - c.Nak(2) * span) / span) * (first + 1);
            Assert.Contains("Balance: " + yoginis[first] + " " + (int)balance + "Y", s);
            // The next yogini is listed with its number in brackets, wrapping from Sankata back to
            // Mangala.
            Assert.Contains(yoginis[(first + 1) % 8] + " (" + ((first + 1) % 8 + 1) + ")", s);
            Assert.Contains("05-03-1990", s);
        }

        [Fact]
        public void Pratyantar_page_shows_the_pratyantars_of_each_antar_of_the_running_maha()
        {
            LogInPaid(Email);
            OpenFresh("Dasha Phal", "Asha", 5, 3, 1990, 10, 30);
            Tap("Pratyantar Dasha", "tab");
            var s = WaitFor("Period");
            var bd = clsAstroCalc.currentBirthdta;
            // Recomputes the periods with the app's own Dasavimyogini from the chart data the app
            // holds, to find the running maha independently of the page.
            var kd = new AstroClass.Dasavimyogini(clsAstroCalc.pp, null, null, bd.Date, bd.Month, bd.Year, clsAstroCalc.pp[3]);
            kd.KD_Vimshottari();
            int md = 0;
            while (DateTime.Parse(kd.kd_Maha[md, 1]) < DateTime.Today) md++;
            string lord = clsAstroCalc.planetLongEng[AstroClass.Dasavimyogini.PlanetSeq[int.Parse(kd.kd_Maha[md, 0])]];
            Assert.Contains("Pratyantar Dasha: " + lord + " Maha Dasha", s);
            // One Period line for each of the nine antars of that maha.
            Assert.Equal(9, Regex.Matches(s, "Period: ").Count);
            // The first antar's start date must appear in dd/MM/yyyy form at the head of a period
            // range.
            Assert.Contains(DateTime.Parse(kd.kd_ANTAR[md, 0, 1]).ToString("dd/MM/yyyy") + " - ", s);
        }

        [Fact]
        public void Dasha_Phal_tile_opens_the_dasha_pages_together()
        {
            LogInPaid(Email);
            var s = OpenFresh("Dasha Phal", "Asha", 5, 3, 1990, 10, 30);
            s = WaitFor("Maha Dasha");
            // The Dasha Phal tile opens one tabbed page with the dasha, pratyantar and yogini
            // tabs, showing the first.
            Assert.Contains("tab: Dasha (shown)", s);
            Assert.Contains("tab: Pratyantar Dasha", s);
            Assert.Contains("tab: Yogini Dasha", s);
            // a tab header's Edit redraws these tabs for the new birth, on the same tab
            Tap("Yogini Dasha", "tab");
            Tap("Edit");
            FillBirth("Ravi", 14, 11, 1985, 6, 45);
            Tap("Ok", "button");
            // The header shows the new name and date separated by two spaces.
            s = WaitFor("Ravi  14-11-1985");
            Assert.Contains("tab: Yogini Dasha (shown)", s);
            // Editing redraws only the dasha tabs; no Kundli tab is added.
            Assert.DoesNotContain("tab: Kundli", s);
        }

        [Fact]
        public void Panchang_page_shows_tithi_nakshatra_yoga_and_karana_of_the_birth()
        {
            LogInPaid(Email);
            OpenFresh("Dasha Phal", "Asha", 5, 3, 1990, 10, 30);
            WaitFor("Maha Dasha");
            Act("back");
            Tap("Western Chart");                 // its header's Edit opens the horoscope hub
            WaitFor("== pgWesternWheel");
            Tap("image editiconWhite.png");
            WaitFor("== PopupBD");
            Tap("Ok", "button");
            Tap("Panchang", "tab");
            var s = WaitFor("Karan at Birth");
            s = WaitFor(" Samvat");
            var c = CurrentChart();
            // r is the chart recomputed for the local sunrise of the birth day; the page also
            // shows the nakshatra at that moment.
            var r = c.AtLocal(c.Sunrise);
            Assert.Contains(c.TithiName, s);
            Assert.Contains(Chart.Naks[c.Nak(2)], s);
            Assert.Contains(Chart.Yogas[c.Yoga], s);
            Assert.Contains(c.KaranaName, s);
            Assert.Contains(Chart.Naks[r.Nak(2)], s);
            // The Samvat year is expected as the birth year plus 56, which is 2046.
            Assert.Contains((1990 + 56) + "", s);
        }

        [Fact]
        public void Hora_tile_lists_day_and_night_horas_from_the_weekday_lord()
        {
            LogInPaid(Email);
            Tap("Hora");
            var s = WaitFor("Night Hora");
            // Each row gives a planet's short name and its start and end times.
            var rows = Regex.Matches(s, @"\n(\w+)\s+(\d\d:\d\d) - (\d\d:\d\d)").Select(m => m.Groups).ToList();
            // There are twelve day horas followed by twelve night horas.
            Assert.Equal(24, rows.Count);
            // DayOfWeek counts Sunday as 0, so adding one gives the planetShortEng index of the
            // day's lord, with Sunday giving 1.
            int lord = (int)DateTime.Now.DayOfWeek + 1;
            Assert.Equal(clsAstroCalc.planetShortEng[lord], rows[0][1].Value);
            // Chaldean order: the lord of the next hora is the one after in Saturn, Jupiter, Mars, Sun, Venus, Mercury, Moon
            int[] order = { 7, 5, 3, 1, 6, 4, 2 };
            // For example, Sunday's lord 1 sits at index 3 of order, so the second hora belongs to
            // order[4] = 6.
            Assert.Equal(clsAstroCalc.planetShortEng[order[(Array.IndexOf(order, lord) + 1) % 7]], rows[1][1].Value);
            // the night begins at sunset, where the day's twelfth hora ends
            Assert.Equal(rows[11][3].Value, rows[12][2].Value);
        }

        [Fact]
        public void Daily_lagna_lists_the_signs_rising_one_after_another_through_the_day()
        {
            LogInPaid(Email);
            Tap("Daily Lagna / Rashi");
            var s = WaitFor("Daily Lagna");
            // Only the text after the last "Daily Lagna" heading is read; each row is a start time
            // and a sign.
            var rows = Regex.Matches(s.Substring(s.LastIndexOf("Daily Lagna")), @"(\d\d:\d\d)\s+(\w+)").Select(m => m.Groups).ToList();
            // The test allows between twelve and fourteen rows for one day.
            Assert.InRange(rows.Count, 12, 14);
            // The list starts at midnight.
            Assert.Equal("00:00", rows[0][1].Value);
            for (int i = 1; i < rows.Count; i++)
                Assert.Equal((Array.IndexOf(Chart.Signs, rows[i - 1][2].Value) + 1) % 12, Array.IndexOf(Chart.Signs, rows[i][2].Value));
        }

        [Fact]
        public void Muhurta_pages_list_this_months_days_from_weekday_and_nakshatra_or_tithi()
        {
            LogInPaid(Email);
            // Amrit Siddhi rows pair each weekday with one fixed nakshatra.
            var amrit = new Dictionary<string, string> { ["Sunday"] = "Hasta", ["Monday"] = "Mrigashira", ["Tuesday"] = "Ashwini",
                ["Wednesday"] = "Anuradha", ["Thursday"] = "Pushya", ["Friday"] = "Revati", ["Saturday"] = "Rohini" };
            Tap("Amrit Siddhi Yog");
            var s = WaitFor(DateTime.Now.ToString("MMMM yyyy"));
            // Each listed day reads as date, weekday and nakshatra before "Till".
            foreach (Match m in Regex.Matches(s, @"(\d\d-\d\d-\d{4})  (\w+)  ([\w ]+?)  Till"))
            {
                // The printed weekday must match the date.
                Assert.Equal(DateTime.ParseExact(m.Groups[1].Value, "dd-MM-yyyy", null).DayOfWeek.ToString(), m.Groups[2].Value);
                Assert.Equal(amrit[m.Groups[2].Value], m.Groups[3].Value);
            }
            Act("back");
            Tap("Sarvarth Siddhi Yog");
            s = WaitFor(DateTime.Now.ToString("MMMM yyyy"));
            Assert.Matches(@"\d\d-\d\d-\d{4}  \w+day  [\w ]+  Till", s);
            Act("back");
            Tap("Hindu Parv");
            s = WaitFor(DateTime.Now.ToString("MMMM yyyy"));
            // The Hindu Parv list is expected to hold at least one Ekadashi row with its paksha.
            Assert.Matches(@"\d\d-\d\d-\d{4}  \w+day  [\w ,]*Ekadashi  (Shukla|Krishna) Ekadashi", s);
        }

        [Fact]
        public void Vastu_compass_shows_the_degrees_direction_and_signification_of_the_heading()
        {
            LogInPaid(Email);
            Tap("Vastu Compass");
            // Sets the compass heading to 100°.
            Act("compass 100");
            // The heading is shown with the letter of its direction.
            var s = WaitFor("100° E");
            Assert.Contains("East", s);
            Assert.Contains("Social Associations", s);
            Act("compass 350");
            s = WaitFor("350° N");
            Assert.Contains("Money, Opportunities", s);
        }

        [Fact]
        public void Vimshottari_periods_chain_over_120_years_and_each_level_ends_with_its_parent()
        {
            // Builds the periods without a chart, giving only the birth date and a Moon at 100°.
            var kd = new AstroClass.Dasavimyogini(null, null, null, "5", "3", "1990", 100.0);
            kd.KD_Vimshottari();
            // Moon at 100°: Pushya (Saturn), 6.67° of 13.33° crossed: half of Saturn's 19 years left
            Assert.Equal(7, AstroClass.Dasavimyogini.PlanetSeq[int.Parse(kd.kd_Maha[0, 0])]);
            // The first maha ends 9.5 years after birth, plus or minus one day.
            Assert.InRange((DateTime.Parse(kd.kd_Maha[0, 1]) - new DateTime(1990, 3, 5)).TotalDays, 9.5 * 365.25 - 1, 9.5 * 365.25 + 1);
            // kd_Maha[9] ends one full cycle of nine lords after the first maha ends, which must
            // be 120 years.
            Assert.InRange((DateTime.Parse(kd.kd_Maha[9, 1]) - DateTime.Parse(kd.kd_Maha[0, 1])).TotalDays / 365.25, 120 - 0.01, 120 + 0.01);
            for (int m = 0; m < 10; m++)
            {
                // Within each maha, the first antar has the maha's lord and the ninth antar ends
                // when the maha does.
                Assert.Equal(kd.kd_Maha[m, 0], kd.kd_ANTAR[m, 0, 0]);
                Assert.Equal(kd.kd_Maha[m, 1], kd.kd_ANTAR[m, 8, 1]);
                // The ninth pratyantar of the fifth antar ends with that antar.
                Assert.Equal(kd.kd_ANTAR[m, 4, 1], kd.kd_Pratya[m, 4, 8, 1]);
            }
        }

        [Fact]
        public void Panchang_rule_sunrise_karana_and_ending_times()
        {
            // Delhi at the March equinox: sunrise near 06:25, sunset near 18:30 (Indian time)
            var rise = Chart.SunEvent(new DateTime(2024, 3, 20), 28.61, 77.21, 5.5, true);
            var set = Chart.SunEvent(new DateTime(2024, 3, 20), 28.61, 77.21, 5.5, false);
            Assert.InRange(rise.TimeOfDay.TotalMinutes, 6 * 60 + 5, 6 * 60 + 45);
            Assert.InRange(set.TimeOfDay.TotalMinutes, 18 * 60 + 10, 18 * 60 + 50);
            // The birth data uses the same field names as the app's birth record, with Delhi's
            // coordinates and time zone.
            var c = Chart.Of(JObject.Parse("{Date:'5',Month:'3',Year:'1990',Hour:'10',Minutes:'30',Seconds:'0',Lattitude:'28.40N',Longitude:'77.13E',TimeZone:'5.30'}"));
            // the tithi, nakshatra and karana change at their ending times, not before
            Assert.Equal(c.Tithi, c.AtLocal(c.TithiEnd.AddMinutes(-2)).Tithi);
            Assert.NotEqual(c.Tithi, c.AtLocal(c.TithiEnd.AddMinutes(2)).Tithi);
            Assert.NotEqual(c.Nak(2), c.AtLocal(c.NakEnd.AddMinutes(2)).Nak(2));
            // The nakshatra and yoga must also have changed two minutes after their ending times.
            Assert.NotEqual(c.Yoga, c.AtLocal(c.YogaEnd.AddMinutes(2)).Yoga);
            int k = c.KaranaNo;
            // The karana name rule: number 0 is Kimstughna, numbers 57 to 59 have fixed names, and
            // the rest cycle through the seven Chart.Karanas. So k = 8 gives Karanas[0], and k =
            // 58 gives Chatushpada.
            Assert.Equal(k == 0 ? "Kimstughna" : k >= 57 ? new[] { "Shakuni", "Chatushpada", "Naga" }[k - 57] : Chart.Karanas[(k - 1) % 7], c.KaranaName);
            // Two minutes after KaranaEnd, the karana number has advanced by one.
            Assert.Equal(k + 1, c.AtLocal(c.KaranaEnd.AddMinutes(2)).KaranaNo % 60);
        }
    }
}
