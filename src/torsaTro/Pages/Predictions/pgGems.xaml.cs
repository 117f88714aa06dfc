/*
 * Shows a gem prediction page: on first appearance it draws the lagna chart in the style chosen in
 * app settings and fills three labels with the stone for the lords of the first, fifth and ninth
 * houses. The constructor records the page's type name in clsGen.CurrentPage. setData reads
 * clsAstroCalc data and clsPredictions output. The ask button sends a logged-in user to
 * AskQuestions and anyone else to the login page.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;

namespace torsaTro.Pages.Predictions {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgGems : ContentPage {
        /// <summary>
        /// Only assigned in the Northern chart branch; South and Bangla charts are added to the
        /// grid without being kept here.
        /// </summary>
        NorthChart1 lagnachart;

        public pgGems() {
            InitializeComponent();
            clsGen.CurrentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
        }
        public bool appear;
        protected override void OnAppearing() {
            // The appear flag makes setData run only on the first OnAppearing, so returning to the
            // page keeps the chart and labels already built.
            if (!appear) {
                setData();
                appear = true;
            }
        }
        public void setData() {
            try {
                string chartTitle = clsLanguage.getLanguageString("Lagna Chart");
                var lagnachartdata = clsAstroCalc.lagnachart;
                // Clearing first keeps a single chart in the grid.
                gridLagnaChart.Children.Clear();
                if (clsAppSettings.ChartStyle == chartstyle.Northern) {
                    // The second argument is the first entry's "Rashi" value plus one, so a
                    // "Rashi" of 4 passes 5.
                    lagnachart = new NorthChart1(lagnachartdata, Convert.ToInt32(lagnachartdata[0]["Rashi"]) + 1, chartTitle, false, 0, 300, Tooltype.lagnachart, false, false, false);
                    gridLagnaChart.Children.Add(lagnachart);
                }
                else if (clsAppSettings.ChartStyle == chartstyle.South)
                    gridLagnaChart.Children.Add(new SouthChart(lagnachartdata, chartTitle, Tooltype.lagnachart, false));
                else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                    gridLagnaChart.Children.Add(new BanglaChart(lagnachartdata, chartTitle, Tooltype.lagnachart));

                var data = clsPredictions.getGemsPrediction(clsAstroCalc.pp);


                string[] plName = clsAstroCalc.getPlanetNames(false);
                string[] rashiName = clsAstroCalc.getRashiNames(false);
                // Row 0 is the first house, row 1 the fifth and row 2 the ninth. Column 0 holds a
                // planet index, column 1 a sign index, and column 2 a "stone_reason" string.
                string ln = plName[Convert.ToInt32(data[0, 0])];
                string hf = plName[Convert.ToInt32(data[1, 0])];
                string hn = plName[Convert.ToInt32(data[2, 0])];

                lblrashidetails.Text = "Sign of First House is " + rashiName[Convert.ToInt32(data[0, 1])] + " and Its lord is " + ln + "\n" +
                    "\nSign of Fifth House is " + rashiName[Convert.ToInt32(data[1, 1])] + " and Its lord is " + hf + "\n" +
                    "\nSign of Ninth House is " + rashiName[Convert.ToInt32(data[2, 1])] + " and Its lord is " + hn;

                // Each "stone_reason" string splits on the underscore, so "A_B" gives "A" as the
                // stone and "B" as the reason; a string with no underscore makes index 1 throw,
                // and the catch below ends setData with the labels set up to that point.
                var o1 = data[0, 2].Split('_');
                var o2 = data[1, 2].Split('_');
                var o3 = data[2, 2].Split('_');
                lblFisrtHouse.Text = "The stone of " + ln + "..i.e.." + o1[0] + " is for.." + o1[1];
                lblFifthHouse.Text = "The stone of " + hf + "..i.e.." + o2[0] + " is for.." + o2[1];
                lblNinthtHouse.Text = "The stone of " + hn + "..i.e.." + o3[0] + " is for.." + o3[1];
            }
            catch (Exception r) {
            }
        }
        /// <summary>
        /// The login page is built with false.
        /// </summary>
        private async void btnAsknow_Clicked(object sender, EventArgs e) {
            if (clsGen.isUserLogin) {
                await Application.Current.MainPage.Navigation.PushAsync(new AskQuestions());
            }
            else {
                Application.Current.MainPage.Navigation.PushAsync(new loginuser(false));
            }
        }
    }
}
