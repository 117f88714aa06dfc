/*
 * Shows a 9x9 grid whose 28 outer cells each hold a nakshatra name and the planets placed in it,
 * with birth planets in red and transit planets in blue. The constructor builds the grid and the
 * cells, then calls loadsbc(true). That call posts the current birth data to "Horo/getSBC" on a
 * worker thread, stores the decoded lists in fields and places the planets through loadPP on the
 * main thread. Checkbox changes call loadsbc(false), which clears the cells and re-places the
 * planets from the stored lists using the current checkbox states.
 */
using torsaTro.AstroClasses;
using torsaTro.Models;
using torsaTro.Layouts;
using Newtonsoft.Json;
using Plugin.ContactService.Shared;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Supremes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AS = torsaTro.AstroClasses;
using Gen = torsaTro.Gen_Classes.clsGen;

namespace torsaTro.ContentViews
{
    public partial class viewSBC : ContentPage
    {
        torsatro bd;
        /// <summary>
        /// Raw arrays decoded from the service response on each fetch.
        /// </summary>
        double[] ppBirth1, ppBirth2, ppTransit1, ppTransit2;
        /// <summary>
        /// Per-planet rows for birth and transit plus the chart lists; they stay null until the
        /// first fetch sets them, which chkPlanets_CheckedChanged checks. loadPP reads the "Rashi"
        /// and "Degree" keys of each row.
        /// </summary>
        List<Dictionary<string, string>> lstBirth, lstChartBirth, lstTransit, lstChartTransit;
        // Vedha lines drawn over the chakra.
        List<Xamarin.Forms.Shapes.Line> lineOnved = new List<Xamarin.Forms.Shapes.Line>();
        // The 28 nakshatra cells of the outer ring, index = SBC nakshatra number - 1; each holds
        // the nakshatra name and below it the planets in it.
        FlexLayout[] stkpnls = new FlexLayout[28];

        public viewSBC()
        {
            InitializeComponent();
            string[] naknames = AS.clsAstroCalc.getSBCNak();
            // The outer ring clockwise from the top left, starting at Krittika (SBC nakshatra 3):
            // 7 cells along each side between the corners.
            var ring = new List<int[]>();
            // Worked order: ring[0] is row 0 col 1, ring[7] is row 1 col 8, ring[14] is row 8 col
            // 7 and ring[21] is row 7 col 0. The corners are skipped, so four runs of 7 give
            // exactly 28 cells.
            for (int c = 1; c <= 7; c++) ring.Add(new[] { 0, c });
            for (int r = 1; r <= 7; r++) ring.Add(new[] { r, 8 });
            for (int c = 7; c >= 1; c--) ring.Add(new[] { 8, c });
            for (int r = 7; r >= 1; r--) ring.Add(new[] { r, 0 });
            // A white BoxView under each of the 81 cells, corners and inner 7x7 included, gives
            // the grid its background. The nakshatra stacks added later lie on top.
            for (int i = 0; i < 9; i++)
                for (int j = 0; j < 9; j++)
                    grdSBC.Children.Add(new BoxView { Color = Color.White }, j, i);
            for (int n = 0; n < 28; n++)
            {
                // Shifts by two so that nakshatra 3 (n = 2) lands on ring[0]. n = 0 wraps to
                // ring[26] (row 2, col 0) and n = 1 to ring[27] (row 1, col 0). Adding 28 keeps
                // the index non-negative before the modulo.
                int[] cell = ring[(n - 2 + 28) % 28];
                var stk = new StackLayout { Spacing = 0 };
                // Names longer than four characters are cut to their first four.
                stk.Children.Add(new Label { Text = naknames[n].Length > 4 ? naknames[n].Substring(0, 4) : naknames[n], FontSize = 10, HorizontalTextAlignment = TextAlignment.Center });
                stkpnls[n] = new FlexLayout { Wrap = FlexWrap.Wrap, JustifyContent = FlexJustify.Center };
                stk.Children.Add(stkpnls[n]);
                // Grid.Children.Add takes the column before the row, hence cell[1] before cell[0].
                grdSBC.Children.Add(stk, cell[1], cell[0]);
            }
            // Starts the first fetch without awaiting it, so the constructor returns while loadsbc
            // runs.
            loadsbc(true);
        }

        private void chkPlanets_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Redraws from the lists of the last fetch, once there is one.
            if (lstBirth != null)
                loadsbc(false);
        }

        private Task startindicator() => Gen.startindicator();

        private void stopindicator() => Gen.stopindicator();

        /// <summary>
        /// Removes the planets from every nakshatra cell.
        /// </summary>
        private void ClearAllstkpnls()
        {
            foreach (var stk in stkpnls)
                stk.Children.Clear();
        }

        /// <summary>
        /// Puts each planet of lst in the cell of its nakshatra (from Rashi and Degree), in colour
        /// clr; name says whose planets they are.
        /// </summary>
        private void loadPP(List<Dictionary<string, string>> lst, string name, bool visible, Color clr)
        {
            string[] plnames = AS.clsAstroCalc.getPlanetNames(true);
            // Rows are in planet index order, 0 the ascendant.
            for (int i = 0; i < lst.Count && i < 13; i++)
            {
                var dict = lst[i];
                string planet = i.ToString();
                // Indices 10 to 12 are placed only when ShowAllPlanets is on.
                if (!Models.clsAppSettings.ShowAllPlanets && (planet == "10" || planet == "11" || planet == "12")) continue;
                string[] arr = Gen.DMStoArray(dict["Degree"]);
                // Longitude is the sign times 30 plus the degrees and minutes of Degree. For
                // example, Rashi 2 with 15 degrees and 30 minutes gives 60 + 15 + 0.5 = 75.5.
                double lon = Convert.ToInt32(dict["Rashi"]) * 30 + Convert.ToDouble(arr[0]) + Convert.ToDouble(arr[1]) / 60;
                // GetNakNumSBC returns a 1-based number, hence the -1 when indexing stkpnls.
                int nak = AS.clsAstroCalc.GetNakNumSBC(lon, true);
                // ClassId tags the label with its owner. IsVisible holds the checkbox state at
                // drawing time, so a toggle redraws every label rather than flipping the existing
                // ones.
                stkpnls[nak - 1].Children.Add(new Label { Text = plnames[Convert.ToInt32(planet)], TextColor = clr, FontSize = 10, IsVisible = visible, ClassId = name, Margin = new Thickness(1, 0) });
            }
        }

        public async void loadsbc(bool GetValues = false)
        {
            // Both modes start from empty cells, so a redraw never adds a planet twice.
            ClearAllstkpnls();
            lineOnved.Clear();
            try
            {
                // The checkbox states are read here, before any worker-thread code runs, and are
                // passed into loadPP.
                var BIrthPlVisi = chkBirth.IsChecked;
                var TransotPlVisi = chkTransit.IsChecked;

                if (GetValues)
                {
                    startindicator();
                    await Task.Run(() =>
                                   {
                                       bd = clsAstroCalc.currentBirthdta;
                                       // The blocking network call runs inside Task.Run, off the
                                       // UI thread. The response is a dictionary of JSON strings
                                       // decoded below by key, so a missing key throws and lands
                                       // in the catch.
                                       var pp = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("Horo/getSBC", JsonConvert.SerializeObject(bd), "https://astro-service.example/", false));

                                       ppBirth1 = JsonConvert.DeserializeObject<double[]>(pp["rawBirth"]);
                                       ppBirth2 = JsonConvert.DeserializeObject<double[]>(pp["rawbirth2"]);

                                       ppTransit1 = JsonConvert.DeserializeObject<double[]>(pp["rawTransit"]);
                                       ppTransit2 = JsonConvert.DeserializeObject<double[]>(pp["rawTranist2"]);

                                       lstBirth = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(pp["ppbirth"]);
                                       lstChartBirth = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(pp["lagnabirth"]);

                                       lstTransit = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(pp["ppTransit"]);
                                       lstChartTransit = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(pp["lagnaTransit"]);

                                       // Labels are added on the main thread, so placement is
                                       // posted there after the fields are set.
                                       Dispatcher.BeginInvokeOnMainThread(() =>
                                                  {
                                                      loadPP(lstBirth, "Birth", BIrthPlVisi, Color.Red);

                                                      loadPP(lstTransit, "Transit", TransotPlVisi, Color.Blue);
                                                  });
                                   });
                }
                else
                {
                    startindicator();
                   // No fetch here; the planets are re-placed from the lists stored by the last
                   // fetch.
                   await Task.Run(() =>
                    {
                        Dispatcher.BeginInvokeOnMainThread(() =>
                        {
                            loadPP(lstBirth, "Birth", BIrthPlVisi, Color.Red);

                            loadPP(lstTransit, "Transit", TransotPlVisi, Color.Blue);
                        });
                    });
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on success and on failure alike, once the awaited task has returned.
                stopindicator();
            }
        }
    }



}
