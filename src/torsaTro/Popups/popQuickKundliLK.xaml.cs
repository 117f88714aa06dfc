/*
 * Shows a popup with Lal Kitab lagna and moon charts and a planet position table for the birth
 * record held in clsAstroCalc's static fields, and lets the user step that record's date or time
 * by one unit. The constructor takes the shared birth data, chart list and positions, and
 * addControls builds the views from them. Each plus or minus button runs ChangeValues, which edits
 * the birth data, posts it to the API, writes the reply back into clsAstroCalc and calls
 * addControls again. A pan gesture drags the popup frame down and closes it past a threshold.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using torsaTro.AstroClasses;
using torsaTro.Interfaces;
using torsaTro.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Collections.Generic;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using Xamarin.Forms.Internals;
using Path = System.IO.Path;
using Button = Xamarin.Forms.Button;
using Newtonsoft.Json;


namespace torsaTro.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popQuickKundliLK : PopupPage
    {
        clsAstroCalc astro = new clsAstroCalc();
        /// <summary>
        /// Chart rows keyed by "Rashi" and "Planets"; the whole list is replaced after each
        /// successful API call.
        /// </summary>
        List<Dictionary<string, string>> lstchart ;
        List<Dictionary<string, string>> ppos;
        /// <summary>
        /// Raised by PopupPage_BackgroundClicked when set; the page does not close itself there, so
        /// the subscriber decides what happens.
        /// </summary>
        public EventHandler closePopup;
        private ContentViews.NorthChart1 chart;
        private ContentViews.PlanetPositions pp;

        /// <summary>
        /// Last vertical drag offset recorded by the pan handler; it is reset to 0 when a drag
        /// completes.
        /// </summary>
        public double Verticaltransition { get; private set; }

        private torsatro bd;

        public popQuickKundliLK()
        {
            
            InitializeComponent();
            // This is the same object as the shared field, not a copy, and ChangeValues edits it
            // in place.
            bd = clsAstroCalc.currentBirthdta;
            lstchart = clsAstroCalc.lagnachart;
            ppos = astro.getpp(clsAstroCalc.pp, true);
            addControls();
        }

        private  void addControls()
        {
            // The fields are unpadded strings, so 5 March 1990 at 07:04:09 shows as "5/3/1990
            // 7:4:9 Hrs".
            lblname.Text = bd.Name + " " + bd.Date + "/" + bd.Month + "/" + bd.Year + " " + bd.Hour + ":" + bd.Minutes + ":" + bd.Seconds + " Hrs";
            lblplace.Text = bd.Place + " " + bd.Country + " " + bd.Lattitude + "  " + bd.Longitude + "  " + bd.TimeZone;

            string lalkitab = clsLanguage.getLanguageString("Lal Kitab") + " ";
            string lagnachart = clsLanguage.getLanguageString("Lagna Chart");
            string lgcharttype = lalkitab + lagnachart;

            string mooncharrt = clsLanguage.getLanguageString("Moon Chart");
            string mooncharttype = lalkitab + mooncharrt;

            string planetpos = clsLanguage.getLanguageString("Planet Positions");
            string ppostype = lalkitab + planetpos;

            // Clearing first lets this method run again after each date change without stacking
            // the old charts on the new ones.
            gridLagnaChart.Children.Clear();
            gridMoonChart.Children.Clear();
            if (clsAppSettings.ChartStyle == chartstyle.Northern)
            {
                // The first row's rashi is taken as the lagna; an empty list makes this indexer
                // throw.
                int lagnarashi = Convert.ToInt32(lstchart[0]["Rashi"]);
                chart = new ContentViews.NorthChart1(lstchart, lagnarashi+1, lgcharttype, false, 0, 0, Tooltype.lagnachart, false, true,false);

                // FirstOrDefault returns null when no row has Planets "2", and the indexer on null
                // then throws.
                var d = Convert.ToInt32(lstchart.FirstOrDefault(x => x["Planets"] == "2")["Rashi"]);
                var d2 = lagnarashi - d;

                // This rewrites "Rashi" in a copy of the list, so the lagna chart built just above
                // and the shared list keep their values. The "- 1" turns each value into a 0..11
                // index. Example: lagna 5, d=9 gives d2=-4; a rashi of 3 becomes 3-4-1 = -2, which
                // wraps to 10.
                var moonlst = lstchart.Select(x => new Dictionary<string, string>(x)).ToList();
                foreach (Dictionary<string, string> xdr in moonlst)
                {
                    var rashi = Convert.ToInt32(xdr["Rashi"]) + d2 - 1;
                    // A single wrap is enough while Rashi values are 1..12, because then rashi stays
                    // within -12..22.
                    if (rashi >= 12)
                    {
                        rashi -= 12;
                    }
                    else if (rashi < 0)
                    {
                        rashi += 12;
                    }

                    xdr["Rashi"] = rashi.ToString();
                }
                var moonchart = new ContentViews.NorthChart1(moonlst, 0, mooncharttype, false, 0, 0, Tooltype.lagnachart, false,true, false);
                gridLagnaChart.Children.Add(chart);
                gridMoonChart.Children.Add(moonchart);
                moonchart.setRashiNo(1);
                chart.setRashiNo(1);

            }
            else if (clsAppSettings.ChartStyle == chartstyle.South)
            {
                // The south style passes the same unshifted list to both charts; only the title
                // and tool type differ.
                gridLagnaChart.Children.Add(new ContentViews.SouthChart(lstchart, lgcharttype, Tooltype.lagnachart, false));
                gridMoonChart.Children.Add(new ContentViews.SouthChart(lstchart, mooncharttype, Tooltype.moonchart, false));

            }

            pp = new ContentViews.PlanetPositions(ppos, planetpos, false);

            // Cleared for the same reason as the chart grids, since addControls runs again after
            // every change.
            gridPlanetPos.Children.Clear();
            gridPlanetPos.Children.Add(pp);
        }

        void btnAddSub_Clicked(System.Object sender, System.EventArgs e)
        {

            Button btn = (Button)sender;
            // Any text other than "-" steps forward, and ClassId picks the unit.
            var value = btn.Text == "-" ? -1 : 1;
            ChangeValues(btn.ClassId, value);
        }

        private  void PopupPage_BackgroundClicked(object sender, EventArgs e)
        {
            // Only forwards the click; with no subscriber nothing happens.
            if (closePopup != null)
            {
                closePopup.Invoke(sender, e);
            }
        }

        private async void ChangeValues(string steppertype, int value)
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
           await Task.Delay(50);

            var d1 = new DateTime(Convert.ToInt16(bd.Year), Convert.ToInt16(bd.Month), Convert.ToInt16(bd.Date), Convert.ToInt16(bd.Hour), Convert.ToInt16(bd.Minutes), Convert.ToInt16(bd.Seconds));
            var d0 = d1;
            bool failed = false;

            // ClassId "1" to "5" choose days, months, years, hours and minutes; any other value,
            // null included, steps seconds. Overflow carries into the larger fields: 23:30 plus
            // one hour gives 00:30 on the next day, and all six fields are rewritten below.
            switch (steppertype)
            {
                case "1":
                    d1 = d1.AddDays(value);
                    break;
                case "2":
                    // AddMonths clamps to the target month's length, so 31 January plus one month
                    // gives 28 or 29 February, and stepping back then gives 28 or 29 January, not
                    // 31.
                    d1 = d1.AddMonths(value);
                    break;
                case "3":
                    d1 = d1.AddYears(value);
                    break;
                case "4":
                    d1 = d1.AddHours(value);
                    break;
                case "5":
                    d1 =d1.AddMinutes(value);
                    break;
                default:
                    d1 = d1.AddSeconds(value);
                    break;
            }



            // bd is the same object as clsAstroCalc.currentBirthdta, so the new time is already
            // visible elsewhere until the request below fails and the old time is restored.
            bd.Date = d1.Day.ToString();
            bd.Month = d1.Month.ToString();
            bd.Year = d1.Year.ToString();
            bd.Hour = d1.Hour.ToString();
            bd.Minutes = d1.Minute.ToString();
            bd.Seconds = d1.Second.ToString();

            // This is a blocking call made on the UI thread. The short delay above lets the
            // loading page render before the thread is blocked.
            // Any failure while requesting, parsing or redrawing restores the old time in bd and
            // tells the user. The old charts stay on screen.
            try
            {
                string result = clsApi.PostApijson("Horo/getbasicval", JsonConvert.SerializeObject(bd), "https://astro.example/", false);
                Dictionary<string, string> dx = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                // ppos and lstchart are refreshed here, before the static fields; addControls
                // reads these instance fields, not the statics.
                ppos = astro.getpp(JsonConvert.DeserializeObject<double[]>(dx["ppraw"]), true);
                lstchart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dx["lagnachartdetailed"]);
                clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(dx["ppraw"]);
                clsAstroCalc.ppF2 = JsonConvert.DeserializeObject<double[]>(dx["ppF2"]);
                clsAstroCalc.varga = JsonConvert.DeserializeObject<int[,]>(dx["varga"]);
                clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dx["lagnachartdetailed"]);
                clsAstroCalc.currentBirthdta = bd;
                clsAstroCalc.Tithi = Convert.ToInt32(dx["Tithi"]);

                // Runs only after every key has been read, so a missing key in the reply leaves
                // the views unchanged.
                addControls();
            }
            catch (Exception)
            {
                bd.Date = d0.Day.ToString();
                bd.Month = d0.Month.ToString();
                bd.Year = d0.Year.ToString();
                bd.Hour = d0.Hour.ToString();
                bd.Minutes = d0.Minute.ToString();
                bd.Seconds = d0.Second.ToString();
                failed = true;
            }


            // Hidden on both paths before the alert, so the alert is not covered by the loading
            // page.
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            if (failed)
            {
                await DisplayAlert("Error", "Could not update the chart. Please try again.", "OK");
            }



        }

        /// <summary>
        /// Drag-to-close: the drag offset is recorded while the drag runs.
        /// </summary>
        private async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:

                    // Only a downward start moves the frame.
                    if (e.TotalY > 0)
                    {
                        await RecordPlayFrame.TranslateTo(0, e.TotalY, 250);
                        Verticaltransition = e.TotalY;
                    }

                    break;

                case GestureStatus.Running:

                    Verticaltransition = e.TotalY;
                    // Past 75 units down, the frame slides to 200 and the top popup is popped; the
                    // stack check avoids popping an empty stack. Smaller or upward offsets make
                    // the frame follow the finger.
                    if (Verticaltransition > 75)
                    {
                        await RecordPlayFrame.TranslateTo(0, 200, 100);
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAsync(true);
                        }


                    }
                    else
                    {
                        await RecordPlayFrame.TranslateTo(0, e.TotalY, 250);

                    }


                    break;


                case GestureStatus.Canceled:

                    // A cancelled drag leaves the frame at its last offset.
                    break;

                case GestureStatus.Completed:

                    // Releasing before the threshold snaps the frame back to its resting place.
                    Verticaltransition = 0;
                    await RecordPlayFrame.TranslateTo(0, 0, 250);
                    break;
            }
        }



    }
}
