using System.Linq;
using ApiServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using torsaTro.Models;
using Xamarin.Forms;
using Xunit;

namespace torsaTro.Tests
{
    /// <summary>Charts: the horoscope hub and its chart pages, each reached from the home page.</summary>
    public class ChartsTests
    {
        const string Email = "charts@mail.example";

        /// <summary>
        /// Logs in, enters a birth on the Sarvatobhadra tile's PopupBD, goes back home, opens the Western
        /// Chart and its header's Edit (PopupBD(0)); Ok there opens the hub on the Kundli tab.
        /// </summary>
        static string OpenHub(string name, int d, int m, int y, int h, int mi)
        {
            LogIn();
            PhoneSession.OpenChart("Sarvatobhadra Chakra", name, d, m, y, h, mi);
            PhoneSession.WaitFor("== viewSBC");
            PhoneSession.Act("back");
            PhoneSession.Tap("Western Chart");
            PhoneSession.WaitFor("== pgWesternWheel");
            PhoneSession.Tap("Edit");
            PhoneSession.WaitFor("== PopupBD");
            PhoneSession.Tap("Ok", "button");
            return PhoneSession.WaitFor("Planet Positions (");
        }

        /// <summary>Logs in on a fresh start: no chart held yet (the chart tiles ask for birth details first).</summary>
        static void LogIn()
        {
            PhoneSession.On(() => torsaTro.AstroClasses.clsAstroCalc.pp = null);
            PhoneSession.LogInPaid(Email);
        }

        static string ShowTab(string caption)
        {
            PhoneSession.Tap(caption, "tab");
            return PhoneSession.On(() => { PhoneSession.Screen.Settle(); return PhoneSession.Screen.Render(); });
        }

        /// <summary>The chart rule's chart of the birth the app now holds (Properties["bd"]), as the server computes it.</summary>
        static Chart Birth() => Chart.Of(JObject.Parse(PhoneSession.On(() => Application.Current.Properties["bd"].ToString())));

        static string Short(int b) => new[] { "As", "Su", "Mo", "Ma", "Me", "Ju", "Ve", "Sa", "Ra", "Ke", "Ur", "Ne", "Pl" }[b];

        /// <summary>Taps the control whose caption is exactly text (the n-th such).</summary>
        static string TapExact(string text, int n = 0) => PhoneSession.On(() =>
        {
            var c = PhoneSession.Screen.Controls.Where(x => x.Caption == text).ElementAt(n);
            PhoneSession.Screen.Act("tap " + c.Number);
            PhoneSession.Screen.Settle();
            return PhoneSession.Screen.Render();
        });

        static int Count<T>(Element e) where T : Element =>
            (e is T ? 1 : 0) + ((IElementController)e).LogicalChildren.Sum(c => Count<T>(c));

        [Fact]
        public void Kundli_ShowsLagnaNavamsaAndTablesInEachStyle()
        {
            var s = OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            // North: the houses start at the ascendant's sign, the navamsa at the navamsa ascendant's.
            Assert.Contains("Lagna Chart", s);
            Assert.Contains("Design02S | " + (c.Sign(0) + 1) + " | ", s);
            Assert.Contains("Navamsa Chart", s);
            Assert.Contains("Design02S | " + (c.Varga(9, 0) + 1) + " | ", s);
            Assert.Contains(Chart.DMS(c.Deg(1)), s);        // planet table: the Sun's degree
            Assert.Contains("House Positions", s);
            Assert.Contains(Chart.DMS(c.Deg(0)), s);        // house table: the first house middle
            try
            {
                foreach (var style in new[] { chartstyle.South, chartstyle.Bangla })
                {
                    // The style setting, then the header's Edit → Ok: the tabs are built afresh.
                    PhoneSession.On(() => clsAppSettings.ChartStyle = style);
                    PhoneSession.Tap("Edit");
                    PhoneSession.WaitFor("== PopupBD");
                    PhoneSession.Tap("Ok", "button");
                    s = PhoneSession.WaitFor("Planet Positions (");
                    Assert.DoesNotContain("Design02S", s);
                    Assert.Contains("Lagna Chart", s);
                    Assert.Contains("Navamsa Chart", s);
                    Assert.Contains(Chart.DMS(c.Deg(1)), s);
                }
            }
            finally { PhoneSession.On(() => clsAppSettings.ChartStyle = chartstyle.Northern); }
        }

        [Fact]
        public void Kundli_QuickShowStepRedrawsTheCharts()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            PhoneSession.Tap("Quick Show", "button");
            var s = PhoneSession.WaitFor("== popQuickKundli");
            PhoneSession.Act("tap 5");                                  // Year +
            PhoneSession.WaitFor("5/6/1991");
            var c = Birth();
            Assert.Equal(1991, c.Local.Year);
            s = PhoneSession.Act("back");                               // back closes the popup
            Assert.Contains("== kund", s);
            Assert.Contains("Design02S | " + (c.Sign(0) + 1) + " | ", s);
            Assert.Contains(Chart.DMS(c.Deg(2)), s);                    // the Moon of 1991 in the planet table
        }

        [Fact]
        public void NorthChart_RotatesOnSignTap_DrawsAspectLines_KeepsDegreeBoxes()
        {
            OpenHub("Ravi", 14, 11, 1985, 6, 45);
            var c = Birth();
            int seventh = (c.Sign(0) + 6) % 12 + 1;
            // Tap the 7th house's sign number: the chart turns so that sign is the first house.
            var s = TapExact(seventh.ToString());
            Assert.Contains("Design02S | " + seventh + " | ", s);
            // Tap Saturn: lines to the house it is in and the houses it aspects (3rd, 7th, 10th).
            TapExact(Short(7));
            int lines = PhoneSession.On(() => Count<Xamarin.Forms.Shapes.Line>(PhoneSession.Screen.CurrentPage));
            Assert.Equal(4, lines);
            // Minutes box: the minute labels show and the choice is kept.
            s = PhoneSession.On(() =>
            {
                var m = PhoneSession.Screen.Controls.First(x => x.Kind == "check" && x.Caption.EndsWith("off"));
                PhoneSession.Screen.Act("tap " + m.Number);
                PhoneSession.Screen.Settle();
                return PhoneSession.Screen.Render();
            });
            Assert.True(PhoneSession.On(() => Xamarin.Essentials.Preferences.Get("MINcheck", false)));
            Assert.Contains("′", s);
        }

        [Fact]
        public void PlanetTable_SignificatorsShowPosAndOwns()
        {
            var s = OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            // Retrograde planets of the chart carry the mark in the table as in the chart.
            foreach (int b in new[] { 3, 4, 5, 6, 7 })
                Assert.Equal(c.Retro[b], s.Replace("\r", "").Contains("\n" + Short(b) + "\n⁃\n"));
            s = PhoneSession.On(() =>
            {
                var box = PhoneSession.Screen.Controls.Where(x => x.Kind == "check").ElementAt(2); // after the chart's D and M boxes
                PhoneSession.Screen.Act("tap " + box.Number);
                PhoneSession.Screen.Settle();
                return PhoneSession.Screen.Render();
            });
            Assert.True(PhoneSession.On(() => Xamarin.Essentials.Preferences.Get("ppSignificatorCheck", false)));
            // The Sun's own row: "+house" it is in.
            Assert.Contains("+" + c.House(1), s);
            Assert.Contains("Significators", s);
        }

        [Fact]
        public void PlanetPositionTabs_ShowTheGetPPTable()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Planet Positions");
            Assert.Contains("== ppres1", s);
            Assert.Contains(Chart.Signs[c.Sign(2)], s);
            Assert.Contains(Chart.Naks[c.Nak(2)], s);
            s = ShowTab("ppres2");
            Assert.Contains(Chart.Planets[Chart.KPLords(c.Sid[2])[1]], s);
        }

        [Fact]
        public void WesternWheel_FromItsTile()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            PhoneSession.Act("back");
            PhoneSession.Act("back");
            var s = PhoneSession.WaitFor("== HomePage");
            PhoneSession.Tap("Western Chart");
            s = PhoneSession.WaitFor("== pgWesternWheel");
            Assert.Contains("Asha", s);
            Assert.Contains("Pi", s);                                   // the sign ring
            Assert.Contains(Chart.DMS(Birth().Deg(1)), s);              // its planet table
        }

        [Fact]
        public void AspectGrid_MarksTheAspectsOfTheChart()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Aspects");
            Assert.Contains("== Aspects", s);
            // Every pair within orb of an aspect shows its symbol and orb (e.g. "△ 4.7").
            double[] angles = { 0, 180, 120, 90, 60 }, orbs = { 8, 8, 8, 8, 6 };
            string[] symbols = { "☌", "☍", "△", "□", "✶" };
            int found = 0;
            for (int i = 0; i < 13; i++)
                for (int j = i + 1; j < 13; j++)
                {
                    double sep = System.Math.Abs(Chart.Norm(c.Sid[i] - c.Sid[j] + 180) - 180);
                    int k = System.Array.FindIndex(angles, a => System.Math.Abs(sep - a) <= orbs[System.Array.IndexOf(angles, a)]);
                    if (k < 0) continue;
                    Assert.Contains(symbols[k] + " " + System.Math.Abs(sep - angles[k]).ToString("0.0"), s);
                    found++;
                }
            Assert.True(found > 0);
        }

        [Fact]
        public void HouseAspects_MarkTheHousesEachPlanetAspects()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var s = ShowTab("House Aspects");
            Assert.Contains("== pgHouseAspects", s);
            // 9 bodies Sun..Ketu (and the outer three) each mark at least their 7th.
            Assert.True(s.Split('✓').Length - 1 >= 12);
        }

        [Fact]
        public void KotaChakra_MarksTheMoonsMansionAndPlacesPlanets()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Kota Chakra");
            int mansion = torsaTro.AstroClasses.clsAstroCalc.GetNakNumSBC(c.Sid[2], true);
            Assert.Contains("\n" + mansion + "\n", s.Replace("\r", ""));
            s = PhoneSession.Tap("Design 2");
            s = PhoneSession.On(() => { PhoneSession.Screen.Settle(); return PhoneSession.Screen.Render(); });
            Assert.Contains(mansion + ". ", s);                        // the ring starts at the Moon's mansion
        }

        [Fact]
        public void SudarshanChakra_RingsFromSunAndMoon()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Sudarshan Chakra");
            Assert.Contains("Design02S | " + (c.Sign(0) + 1) + " | ", s);
            Assert.Contains(Chart.DMS(c.Deg(2)), s);                   // the Moon's row of the details table
            // the diagonals span the laid-out ring
            Assert.True(PhoneSession.On(() =>
            {
                var page = (torsaTro.Pages.pgSudarshanChakra)PhoneSession.Screen.CurrentPage;
                var grid = page.FindByName<Xamarin.Forms.Grid>("SunchartGrid");
                return grid.Width > 0 && page.FindByName<Xamarin.Forms.Shapes.Line>("line1").X2 == grid.Width;
            }));
            // A Quick Show step reloads it without stacking the details table.
            PhoneSession.Tap("Quick Show", "button");
            PhoneSession.WaitFor("== popQuickKundli");
            PhoneSession.Act("tap 5");                                  // Year +
            PhoneSession.WaitFor("5/6/1991");
            s = PhoneSession.Act("back");
            c = Birth();
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(s, System.Text.RegularExpressions.Regex.Escape(Chart.DMS(c.Deg(2)))));
        }

        [Fact]
        public void SarvatobhadraChakra_FromItsTile()
        {
            LogIn();
            var s = PhoneSession.OpenChart("Sarvatobhadra Chakra", "Meera", 23, 1, 1972, 18, 5);
            s = PhoneSession.WaitFor("== viewSBC");
            var c = Birth();
            int moon = torsaTro.AstroClasses.clsAstroCalc.GetNakNumSBC(c.Sid[2], true);
            string cell = torsaTro.AstroClasses.clsAstroCalc.getSBCNak()[moon - 1];
            Assert.Contains(cell.Length > 4 ? cell.Substring(0, 4) : cell, s);
            Assert.Contains("Mo", s);
        }

        [Fact]
        public void DrishtiYuti_ListsAspectingAndConjoinedPlanets()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var s = ShowTab("Drishti / Yuti");
            var c = Birth();
            Assert.Contains("Drishti of", s);
            Assert.Contains(Chart.DMS(c.Deg(7)), s);
        }

        [Fact]
        public void GrahPhal_ReadsEachPlanetsHouseAndSign()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Grah Phal");
            Assert.Contains("Saturn in the " + Chart.Ordinal(c.House(7)) + " house, in " + Chart.Signs[c.Sign(7)], s);
        }

        [Fact]
        public void Avakhada_FromTheMoonsSignAndNakshatra()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Avkahda");
            Assert.Contains(Chart.Naks[c.Nak(2)] + "-" + c.Pad(2), s);
            Assert.Contains(c.Syllable(2), s);
            Assert.Contains(Chart.Planets[Chart.SignLords[c.Sign(2)]], s);
        }

        [Fact]
        public void Namakshar_ShowsTheNameLetter()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Namakshar");
            Assert.Contains("Namakshar: " + c.Syllable(2), s);
            // The hub's SBC tab: the birth planets in their mansions.
            s = ShowTab("Sarvatobhadra Chakra");
            Assert.Contains("== viewSBC", s);
            Assert.Contains("Mo", s);
        }

        [Fact]
        public void Retrograde_OnePredictionPerRetrogradePlanet()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Retrograde");
            foreach (int b in new[] { 3, 4, 5, 6, 7 })
                Assert.Equal(c.Retro[b], s.Contains(Chart.Planets[b] + " was retrograde at birth"));
        }

        [Fact]
        public void MoonAndNavamsa_StartAtTheMoonAndTheNavamsaAscendant()
        {
            OpenHub("Ravi", 14, 11, 1985, 6, 45);
            var c = Birth();
            var s = ShowTab("Moon / Navamsa");
            Assert.Contains("Moon Chart", s);
            Assert.Contains("Design02S | " + (c.Sign(2) + 1) + " | ", s);
            Assert.Contains("Design02S | " + (c.Varga(9, 0) + 1) + " | ", s);
            // The lagna chart the other pages read is untouched by the divisional charts.
            s = ShowTab("Sudarshan Chakra");
            Assert.Contains("Design02S | " + (c.Sign(0) + 1) + " | ", s);
        }

        [Fact]
        public void GhatChakra_PanchangAndPlanetsOfTheBirth()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Ghat Chakra");
            Assert.Contains(c.TithiName, s);
            Assert.Contains(Chart.Weekdays[c.Weekday], s);
            Assert.Contains(Chart.Naks[c.Nak(2)], s);
        }

        [Fact]
        public void EditFromHeader_ReturnsToTheSameTabWithTheNewChart()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            ShowTab("Ghat Chakra");
            var s = ShowTab("Moon / Navamsa");
            PhoneSession.Tap("Edit");
            PhoneSession.FillBirth("Ravi", 14, 11, 1985, 6, 45);
            PhoneSession.Tap("Ok", "button");
            s = PhoneSession.WaitFor("Ravi");
            var c = Birth();
            Assert.Contains("Moon / Navamsa (shown)", s);
            Assert.Contains("Design02S | " + (c.Sign(2) + 1) + " | ", s);
            Assert.Contains("14-11-1985", s);
            // Again from the Kundli tab, back to the first birth, at a place searched from the popup:
            // it shows again when the place page closes.
            ShowTab("Kundli");
            PhoneSession.Tap("Edit");
            PhoneSession.FillBirth("Asha", 5, 6, 1990, 10, 20);
            PhoneSession.Tap("India", "button");
            PhoneSession.Type("Search Place", "Jai");
            PhoneSession.Tap("Jaipur", "row");
            PhoneSession.Tap("OK", "button");
            Assert.Contains("Jaipur,Jaipur,INDIA", PhoneSession.WaitFor("== PopupBD"));
            PhoneSession.Tap("Ok", "button");
            s = PhoneSession.WaitFor("Asha");
            c = Birth();
            Assert.Contains("Kundli (shown)", s);
            Assert.Contains("Design02S | " + (c.Sign(0) + 1) + " | ", s);
            Assert.Contains(Chart.DMS(c.Deg(2)), s);
        }

        [Fact]
        public void Transit_ChartsOnTheBirthLagnaAndTheAspectTimeline()
        {
            OpenHub("Asha", 5, 6, 1990, 10, 20);
            var c = Birth();
            var s = ShowTab("Transit");
            Assert.Contains("Transit on Birth Lagna (Asc " + Chart.Signs[c.Sign(0)], s);
            Assert.Contains("Design02S | " + (c.Sign(0) + 1) + " | ", s);
            Assert.Contains("Transit Chart", s);
            s = ShowTab("Transit Aspects");
            Assert.Contains("item: ", s);
            Assert.Contains("Transiting ", s);
        }

        [Fact]
        public void TransitPredictions_GeneralAndDetailed_FromTheirTiles()
        {
            LogIn();
            PhoneSession.OpenChart("Transit Predictions (Detailed)", "Meera", 23, 1, 1972, 18, 5);
            var s = PhoneSession.WaitFor("until");
            var c = Birth();
            Assert.Contains("Saturn transits", s);
            Assert.Contains("house from your Moon sign (" + Chart.Signs[c.Sign(2)] + ")", s);
            Assert.Contains("From your ascendant (" + Chart.Signs[c.Sign(0)] + ")", s);
            PhoneSession.Act("back");
            PhoneSession.Tap("Transit Predictions");
            s = PhoneSession.WaitFor("Saturn transits");
            Assert.DoesNotContain("From your ascendant", s);
        }

        [Fact]
        public void TransitAspectsRule_FindsTheConjunctionOfAPlanetWithItself()
        {
            // A transit chart at the birth moment: every slow body is conjunct its own birth place on day 0.
            var b = Chart.At(new System.DateTime(2000, 1, 1, 12, 0, 0), 28.67, 77.22);
            var list = Chart.TransitAspects(b, b);
            foreach (int t in new[] { 3, 5, 7, 8 })
                Assert.Contains(list, x => (int)x["transitPlanet"] == t && (int)x["natalPlanet"] == t && (string)x["aspect"] == "conjunct" && (System.DateTime)x["fromDate"] == b.UT.Date);
        }
    }
}
