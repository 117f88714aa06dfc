/*
 * Builds the chart page for one birth record: a lagna chart, a navamsa chart, a planet-position
 * table and a house-position table. setData takes the record saved as JSON under the application
 * property "bd", or builds a default one from the current time. It then reads chart data already
 * held in clsAstroCalc's static fields and picks the Northern, South or Bangla chart views from
 * the app settings. The appear flag keeps later Appearing events from rebuilding the page. Events
 * from the planet table and the Northern charts call back into the page to rebuild it, toggle
 * significations or follow a chart's rotation.
 */
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class kund : ContentPage
    {
        /// <summary>
        /// chartRotate reads chart.rotate even when Navchart raised the event, so both Northern
        /// charts drive the tables through the lagna chart's value.
        /// </summary>
        NorthChart1 chart, Navchart;
        SouthChart schart, Navschart;
        clsAstroCalc astro = new clsAstroCalc();
        private torsaTro.ContentViews.PlanetPositions pp;
        torsaTro.ContentViews.HousePositions hp;
        torsaTro.Gen_Classes.clsLanguage lang = new clsLanguage();
        List<List<Dictionary<string, string>>> lst = new List<List<Dictionary<string, string>>>();
        int lblplnetno = 1;
        public static bool blnCheckSignificator = false;
        static double height = 0, widdth = 0;
        torsatro bd = new torsatro();
        bdshort bds = new bdshort();
        string textWhatsapp = string.Empty;
        /// <summary>
        /// Set to true only when setData finishes without an exception; until then every Appearing
        /// event retries the build.
        /// </summary>
        public bool appear = false;
        double[,] centerpoints;
        string[] plnames;
        public kund()
        {
            InitializeComponent();
            clsGen.CurrentPage = "kund";
        }

        /// <summary>
        /// The 200 ms delay gives the spinner a chance to show before setData does its chart work
        /// on the UI thread.
        /// </summary>
        private async Task startindicator()
        {
            activity.IsRunning = true;
#pragma warning disable CS0618 // Type or member is obsolete
            activity.IsEnabled = true;
#pragma warning restore CS0618 // Type or member is obsolete
            activity.IsVisible = true;
            await Task.Delay(200);
        }

        private void stopindicator()
        {
#pragma warning disable CS0618 // Type or member is obsolete
            activity.IsEnabled = false;
#pragma warning restore CS0618 // Type or member is obsolete
            activity.IsVisible = false;
            activity.IsRunning = false;
        }

        /// <summary>
        /// A page that was built once is not rebuilt when it appears again; showsymbols and
        /// Quickshow_ChangeData call setData directly to refresh it.
        /// </summary>
        private async void ContentPage_Appearing(object sender, EventArgs e)
        {
            if (!appear)
            {
                setData();
            }
        }
        public async void setData()
        {
            // These grids are cleared first so that repeated calls from the event handlers replace
            // the charts instead of stacking new ones on top.
            stkPP.Children.Clear();
            gridLagnaChart.Children.Clear();
            gridNavamsaChart.Children.Clear();
            await startindicator();
            torsatro bd2 = null;
            // If the key is missing or the JSON deserializes to null, the default record below is
            // used instead.
            if (clsGen.CheckPropertiesContains("bd"))
            {
                bd2 = JsonConvert.DeserializeObject<torsatro>(Xamarin.Forms.Application.Current.Properties["bd"].ToString());
            }
            if (bd2 == null)
            {
                // The default uses the current local time for both the birth and the transit
                // fields, fixed coordinate and time-zone strings, the configured ayanamsha and
                // rahu/ketu settings, and zero war-time correction.
                bd2 = new torsatro();
                DateTime d = DateTime.Now;
                bd2.Date = d.Day.ToString();
                bd2.Month = d.Month.ToString();
                bd2.Year = d.Year.ToString();
                bd2.Hour = d.Hour.ToString();
                bd2.Minutes = d.Minute.ToString();
                bd2.Seconds = d.Second.ToString();
                bd2.Lattitude = "28.40N";
                bd2.Longitude = "77.13E";
                bd2.TimeZone = "5.30";
                bd2.ayanmasa = clsAppSettings.Ayanamsha;
                bd2.rahuketu = clsAppSettings.rahuketu;
                bd2.WarTimeHour = 0;
                bd2.WarTimeMin = 0;
                bd2.WartimeSign = "0";
                bd2.TransitDate = d.Day.ToString();
                bd2.TransitMonth = d.Month.ToString();
                bd2.TransitYear = d.Year.ToString();
                bd2.TransitHour = d.Hour.ToString();
                bd2.TransitMinutes = d.Minute.ToString();
                bd2.TransitSeconds = d.Second.ToString();
                bd2.TransitLattitude = "28.40N";
                bd2.TransitLongitude = "77.13E";
                bd2.TransitTimeZone = "5.30";

            }

            vbasic.SetValues(bd2);
            clsLanguage.getDateofBirthString(bd2.Date, bd2.Month, bd2.Year, bd2.Hour, bd2.Minutes, bd2.Seconds);
            string text1 = clsLanguage.getLanguageString("Lagna Chart");
            string text2 = clsLanguage.getLanguageString("Navamsa Chart");

            try
            {
                // The lagna data comes from a static field filled elsewhere; an empty list makes
                // l[0] throw, which the outer catch turns into a toast.
                List<Dictionary<string, string>> l = clsAstroCalc.lagnachart;
                clsAstroCalc.lstPP = astro.getpp(clsAstroCalc.pp);
                List<Dictionary<string, string>> bhav = astro.getBhavMiddle(clsAstroCalc.ppF2);
                List<Dictionary<string, string>> l2 = clsAstroCalc.navamsachart;
                // The navamsa values are computed from bd2 only when the static cache is null or
                // empty.
                if (l2 == null || l2.Count == 0)
                {
                    l2 = astro.getNavamsaValues(bd2, clsGen.getselectLangIndex());
                };
                if (clsAppSettings.ChartStyle == chartstyle.Northern)
                {
                    // The first entry's "Rashi" value plus one is passed to the chart, so "3"
                    // becomes 4.
                    chart = new NorthChart1(l, Convert.ToInt32(l[0]["Rashi"]) + 1, text1, false, App.ScreenHeight / 2 - 30, App.ScreenWidth, Tooltype.LagnaChartDetailed);
                    chart.rotateChart += chartRotate;
                    gridLagnaChart.Children.Add(chart);
                    // A failure here only skips the navamsa chart; the lagna chart stays and the
                    // tables below are still built.
                    try
                    {
                        Navchart = new NorthChart1(l, l2, bd2, Convert.ToInt32(l[0]["Rashi"]) + 1, text2, false, App.ScreenHeight / 2 - 30, App.ScreenWidth, Tooltype.NavamsaChart);
                        Navchart.rotateChart += chartRotate;
                        gridNavamsaChart.Children.Add(Navchart);
                    }
                    catch (Exception) { DependencyService.Get<IToastMessage>().Show("Error While Generating Charts"); }
                }
                else if (clsAppSettings.ChartStyle == chartstyle.South)
                {
                    schart = new SouthChart(l, text1, Tooltype.LagnaChartDetailed);
                    gridLagnaChart.Children.Add(schart);
                    try
                    {
                        Navschart = new SouthChart(l, l2, bd2, text2, Tooltype.NavamsaChart);
                        gridNavamsaChart.Children.Add(Navschart);
                    }
                    catch (Exception) { DependencyService.Get<IToastMessage>().Show("Error While Generating Charts"); }
                }
                else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                {
                    gridLagnaChart.Children.Add(new BanglaChart(l, text1, Tooltype.LagnaChartDetailed));
                    try
                    {
                        gridNavamsaChart.Children.Add(new BanglaChart(l, l2, bd2, text2, Tooltype.NavamsaChart));
                    }
                    catch (Exception) { DependencyService.Get<IToastMessage>().Show("Error While Generating Charts"); }
                }
                // The title appends the Ayan enum name of the ayanamsha setting with underscores
                // turned into spaces, so a member A_B shows as "A B".
                pp = new torsaTro.ContentViews.PlanetPositions(clsAstroCalc.lstPP, clsLanguage.getLanguageString("Planet Positions") + " (" + ((Ayan)(clsAppSettings.Ayanamsha)).ToString().Replace('_', ' ') + ")");
                // The symbol toggle rebuilds the whole page, while the significations toggle only
                // redraws the house view.
                pp.showsymbols += showsymbols;
                pp.showSignifications += showSignifications;
                stkPP.Children.Clear();
                stkPP.Children.Add(pp);
                hp = new torsaTro.ContentViews.HousePositions(bhav, clsAstroCalc.lstPP, "");
                gridpphouse.Children.Clear();
                gridpphouse.Children.Add(hp);
                appear = true;
            }
            catch (Exception ex1) { DependencyService.Get<IToastMessage>().Show("Error While Generating Charts"); }
            // The catch blocks swallow errors, so the spinner is hidden on both success and
            // failure.
            stopindicator();

        }

        private void showSignifications(object sender, EventArgs e)
        {
            // Flips the house view's flag and then asks it to redraw with the new setting.
            hp.showsignifications = !hp.showsignifications;
            hp.showSignifications();
        }

        private void showsymbols(object sender, EventArgs e)
        {
            // Rebuilds everything from the stored record, including the charts.
            setData();
        }

        /// <summary>
        /// Copies the lagna chart's rotation into both tables so they follow the chart's
        /// orientation; the 20 ms delay lets the loading page show before the redraw.
        /// </summary>
        private async void chartRotate(object sender, EventArgs e)
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Rotating..");
            await Task.Delay(20);
            this.pp.rotate = chart.rotate;
            this.pp.loadppres(clsAstroCalc.lstPP);
            hp.rotate = chart.rotate;
            hp.rotationPosition();
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
        private void loadBhav(List<Dictionary<string, string>> lst)
        {

        }

        public void ClickShare()
        {
        }

        /// <summary>
        /// Without addcolor the label shows the translated str. With addcolor, str must be a
        /// numeric index into plnames, so "2" shows plnames[2] in that planet's color.
        /// </summary>
        private void setLabel(string str, int row, int col, Grid grid, bool addcolor = false)
        {
            Label lbl = new Label();
            lbl.HorizontalTextAlignment = TextAlignment.Center;
            lbl.Text = clsLanguage.getLanguageString(str);
            if (addcolor)
            {
                lbl.Text = plnames[Convert.ToInt16(str)];
                lbl.TextColor = clsGen.getPlanetColor(str);
            }
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
        }
        /// <summary>
        /// Serializes the record to JSON and posts it with the language index, the short-name
        /// setting as an integer, the outer-planet flag and blnretnum=true in the query string,
        /// then returns the raw response string.
        /// </summary>
        private string getResult(torsatro bd)
        {
            var json = JsonConvert.SerializeObject(bd);
            string str = clsApi.PostApijson("Horo/getppPage?lang=" + clsGen.getselectLangIndex() + "&shortname=" + (int)(clsAppSettings.plShortname) + "&showuranepplu=" + (clsAppSettings.ShowUraNepPlu) + "&blnretnum=true", json, "https://service.example/");
            return str;
        }

        /// <summary>
        /// A change in the quick-show data rebuilds the page from whatever record is now stored
        /// under "bd".
        /// </summary>
        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Returns to the previous page on the navigation stack.
            Navigation.PopAsync();
        }
    }
}
