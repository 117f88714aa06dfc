/*
 * Builds a moon chart and a navamsa chart from the same lagna data and draws them in the chart
 * style chosen in app settings (Northern, South or Bangla). When the page appears, setData runs
 * unless an earlier run has already finished. It clears both grids, shows a spinner, and loads the
 * torsatro record saved in application properties, or builds one from the current time and fixed
 * coordinates. It then passes that record to vbasic, refreshes planet positions held statically in
 * clsAstroCalc, and adds one chart view to each grid. Northern charts report rotation through
 * chartRotate, and the quick-show and symbol handlers rebuild everything by calling setData again.
 */
using System;
using System.Collections.Generic;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using Newtonsoft.Json;
using torsaTro;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace GARVOZA.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgMoonAndNavChart : ContentPage
	{
        #region  -- local Variables --
        /// <summary>
        /// These Northern-style views are replaced on every Northern setData run, and each one gets
        /// its own chartRotate subscription.
        /// </summary>
        NorthChart1 chart, Navchart;
        SouthChart schart;
        clsAstroCalc astro = new clsAstroCalc();
        clsLanguage lang = new clsLanguage();
       
        List<List<Dictionary<string, string>>> lst = new List<List<Dictionary<string, string>>>();
        torsatro bd = new torsatro();
        int lblplnetno = 1;
        bdshort bds = new bdshort();
        /// <summary>
        /// This flag is static, so every instance of the page shares its value.
        /// </summary>
        public static bool blnCheckSignificator = false;
        
        string textWhatsapp = string.Empty;
        /// <summary>
        /// This becomes true only after chart building reaches the end of the try block, so
        /// Appearing will not rebuild the charts again.
        /// </summary>
        public bool appear = false;
        double[,] centerpoints;
        string[] plnames;
        private static double height,widdth;
        #endregion
        public pgMoonAndNavChart()
		{
			InitializeComponent();
            clsGen.CurrentPage = "pgMoonAndNavChart";

        }       
        /// <summary>
        /// Awaiting the delay hands control back to the UI loop, so the spinner can be drawn before
        /// the chart building that follows.
        /// </summary>
        private async System.Threading.Tasks.Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await System.Threading.Tasks.Task.Delay(200);
        }
        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        /// <summary>
        /// After one successful build, later visits to the page keep the charts already drawn.
        /// </summary>
        void ContentPage_Appearing(object sender, EventArgs e)
        {
            
                if (!appear)
                    setData();
        }

        /// <summary>
        /// This method is async void, so callers cannot await it. The grids are cleared before the
        /// spinner starts, so old charts disappear even if the rebuild fails.
        /// </summary>
        public async void setData()
        {
            gridNavChart.Children.Clear();
            gridMoonChart.Children.Clear();         
            await startindicator();
            
			
                // This local variable hides the field of the same name, so the field is never
                // updated here.
                torsatro bd = null;
                // The fallback below runs both when the key is missing and when the stored JSON
                // deserializes to null.
                if (clsGen.CheckPropertiesContains("bd"))
                    bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
                if(bd==null)
                {
                bd = new torsatro();


                // A single captured DateTime keeps the birth fields and the transit fields
                // identical, down to the second.
                DateTime dt = DateTime.Now;
                bd.Date = dt.Day.ToString();
                bd.Month = dt.Month.ToString();
                bd.Year = dt.Year.ToString();
                bd.Hour = dt.Hour.ToString();
                bd.Minutes = dt.Minute.ToString();
                bd.Seconds = dt.Second.ToString();
                bd.Lattitude = "28.40N";
                bd.Longitude="77.13E";
                // The time zone is passed as a string like the coordinates, so the format here
                // must match what torsatro consumers parse.
                bd.TimeZone = "5.30";
                bd.ayanmasa = clsAppSettings.Ayanamsha;
                bd.rahuketu = clsAppSettings.rahuketu;
                bd.WarTimeHour = 0;
                bd.WarTimeMin = 0;
                bd.WartimeSign = "0";
                bd.TransitDate = dt.Day.ToString();
                bd.TransitMonth = dt.Month.ToString();
                bd.TransitYear = dt.Year.ToString();
                bd.TransitHour = dt.Hour.ToString();
                bd.TransitMinutes = dt.Minute.ToString();
                bd.TransitSeconds = dt.Second.ToString();
                bd.TransitLattitude = "28.40N";
                bd.TransitLongitude = "77.13E";
                bd.TransitTimeZone = "5.30";
                }





            // vbasic receives the record before any chart is built from it.
            vbasic.SetValues(bd);
                string dateofbirth = clsLanguage.getDateofBirthString(bd.Date,bd.Month,bd.Year,bd.Hour,bd.Minutes,bd.Seconds,true);



                string strmoonchart = clsLanguage.getLanguageString("Moon Chart");
                
                string strnavachart = clsLanguage.getLanguageString("Navamsa Chart");

           

                try
            {
                // The lagna chart comes from static clsAstroCalc state and is not recalculated
                // here. Entry 0's Rashi plus one becomes the chart's sign argument, so a Rashi of
                // "3" passes 4.
                List<Dictionary<string, string>> lagnachart = clsAstroCalc.lagnachart;

                // The converted position list is written back to static state that the chart views
                // may read.
                clsAstroCalc.lstPP=astro.getpp(clsAstroCalc.pp,true);

                 // This is called for its effect on astro, and its return value, if any, is not
                 // kept.
                 astro.getBhavMiddle(clsAstroCalc.ppF2,true);
                if (clsAppSettings.ChartStyle == chartstyle.Northern)
                    {
                        try
                        {
                           // Each chart gets half the screen height minus 30, so a height of 800
                           // gives 370 and both charts fit. The final argument is 1 for the moon
                           // chart and 0 for the navamsa chart, in all three styles.
                           chart = new NorthChart1(lagnachart, null, bd, Convert.ToInt32(lagnachart[0]["Rashi"]) + 1, strmoonchart, false, App.ScreenHeight/2-30,App.ScreenWidth, Tooltype.moonchart,false,false,false,1);
                        chart.rotateChart += chartRotate;
                        gridMoonChart.Children.Add(chart);
                    }
                    catch { }
                    // If the moon chart fails, the error is swallowed with no message, and the
                    // navamsa chart is still attempted.
                    try
                        { 
                        Navchart = new NorthChart1(lagnachart, null, bd, Convert.ToInt32(lagnachart[0]["Rashi"]) + 1, strnavachart, false, App.ScreenHeight / 2 - 30, App.ScreenWidth, Tooltype.NavamsaChart,false,false,false,0);
                        Navchart.rotateChart += chartRotate;
                        gridNavChart.Children.Add(Navchart);
                    }
                    catch(Exception)
                    {
                        DependencyService.Get<IToastMessage>().Show("Error While Generating Charts");
                    }
                   
                    }
                    else if (clsAppSettings.ChartStyle == chartstyle.South)
                    {
                        // The moon and navamsa rows are computed from the chart (no list is passed).
                        schart = new SouthChart(lagnachart, null, bd, strmoonchart, Tooltype.moonchart, false, 1);
                        gridMoonChart.Children.Add(schart);
                        gridNavChart.Children.Add(new SouthChart(lagnachart, null, bd, strnavachart, Tooltype.NavamsaChart, false, 0));

                        
                    }
                    else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                    {
                        // Bangla and South charts get no rotate handler.
                        gridMoonChart.Children.Add(new BanglaChart(lagnachart, null, bd, strmoonchart, Tooltype.moonchart, 1));
                        gridNavChart.Children.Add(new BanglaChart(lagnachart, null, bd, strnavachart, Tooltype.NavamsaChart, 0));

                    }


                    // This line is also reached when ChartStyle matches none of the three
                    // branches, which leaves both grids empty.
                    appear = true;
               
                
            
            }
            catch (Exception ex)
            {
                // Here appear stays false, so the next Appearing event tries the build again.
                DependencyService.Get<IToastMessage>().Show("Error While Generating Charts");
            }
            // This runs after both the success path and the catch path.
            stopindicator() ;
        }

        void showSignifications(System.Object sender, System.EventArgs e)
        {
        }
        private void showsymbols(object sender, EventArgs e)
        {
            setData();

          
        }
        /// <summary>
        /// The loading page is shown for only about 20 ms, which gives a brief visual cue during
        /// rotation.
        /// </summary>
        async void chartRotate(System.Object sender, System.EventArgs e)
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Rotating..");
            await System.Threading.Tasks.Task.Delay(20);
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();

        }
        void loadBhav(List<Dictionary<string,string>> lst)
        {
        }
        
        
        
        public void ClickShare()
        {
        }

        /// <summary>
        /// The text is normally the translated str. With addcolor, str must parse as an Int16 index
        /// into plnames, which must already be filled; the text is then replaced by that planet
        /// name and colored with its planet color.
        /// </summary>
        private void setLabel(string str, int row, int col, Grid grid,bool addcolor=false)
        {

            Label lbl = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                Text =clsLanguage.getLanguageString( str),
             

            };
            if (addcolor)
            {
                lbl.Text =  this.plnames[Convert.ToInt16(str)];
                lbl.TextColor = Color.FromRgb(clsGen.getPlanetColor(str).R, clsGen.getPlanetColor(str).G, clsGen.getPlanetColor(str).B);
            }
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
        }

        
        /// <summary>
        /// This serializes the record as the POST body. The query carries the language index, the
        /// integer value of the short-name setting, the ShowUraNepPlu flag and blnretnum=true, and
        /// the raw response string is returned.
        /// </summary>
        private string getResult(torsatro bd)
        {

            string str3 = JsonConvert.SerializeObject(bd);


            string str = clsApi.PostApijson("Horo/getppPage?lang=" + clsGen.getselectLangIndex().ToString() + "&shortname=" + ((int)clsAppSettings.plShortname).ToString() + "&showuranepplu=" + clsAppSettings.ShowUraNepPlu.ToString() + "&blnretnum=true", str3, "https://astro-api.example/", false);
            return str;
        }

        /// <summary>
        /// Unlike Appearing, this handler ignores appear and always rebuilds.
        /// </summary>
        void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
            
        }

        void imgHome_Tapped(System.Object sender, System.EventArgs e)
        {
            // The pop is not awaited, so this handler returns before navigation finishes.
            Navigation.PopAsync();
        }
    }
}
