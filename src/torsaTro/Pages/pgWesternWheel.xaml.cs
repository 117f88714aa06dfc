/*
 * Shows a western wheel chart with its aspects and planet positions. Each time the page appears
 * while appear is false, setData loads birth details saved as JSON under the "bd" application
 * property, or builds a default set from the current clock, and hands them to vbasic. It then
 * empties three grids and refills them with a chart, an aspects view and a planet-position table.
 * The chart and table are built from static members of clsAstroCalc as they stand after that call.
 */
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using GARVOZA.ContentViews;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Models;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgWesternWheel : ContentPage
    {
        public bool appear = false;
        public pgWesternWheel()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            // Since appear starts false and this page never sets it, the rebuild repeats on every
            // appearance.
            if (!appear)
            {
                setData();
            }
        }
        private void setData()
        {
            torsatro objbd = null;
            if (clsGen.CheckPropertiesContains("bd"))
            {
                objbd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
            }
            // Catches both a missing key and stored JSON that deserializes to null.
            if (objbd == null)
            {
                objbd = new torsatro();
                DateTime dt = DateTime.Now;
                objbd.Date = dt.Day.ToString();
                objbd.Month = dt.Month.ToString();
                objbd.Year = dt.Year.ToString();
                objbd.Hour = dt.Hour.ToString();
                objbd.Minutes = dt.Minute.ToString();
                objbd.Seconds = dt.Second.ToString();
                objbd.Lattitude = "28.40N";
                objbd.Longitude = "77.13E";
                objbd.TimeZone = "5.30";
                objbd.ayanmasa = clsAppSettings.Ayanamsha;
                objbd.rahuketu = clsAppSettings.rahuketu;
                objbd.WarTimeHour = 0;
                objbd.WarTimeMin = 0;
                objbd.WartimeSign = "0";
                // Transit fields copy the same clock reading and location, so both moments start
                // out equal.
                objbd.TransitDate = dt.Day.ToString();
                objbd.TransitMonth = dt.Month.ToString();
                objbd.TransitYear = dt.Year.ToString();
                objbd.TransitHour = dt.Hour.ToString();
                objbd.TransitMinutes = dt.Minute.ToString();
                objbd.TransitSeconds = dt.Second.ToString();
                objbd.TransitLattitude = "28.40N";
                objbd.TransitLongitude = "77.13E";
                objbd.TransitTimeZone = "5.30";
            }
            vbasic.SetValues(objbd);
            // Clearing first stops repeated appearances from stacking a second set of views.
            gridChart.Children.Clear();
            gridPP.Children.Clear();
            gridAspects.Children.Clear();
            // The planet table of the current chart, as kund computes it.
            clsAstroCalc.lstPP = new clsAstroCalc().getpp(clsAstroCalc.pp);
            westernChart chart = new westernChart(clsAstroCalc.lagnachart);
            viewAspects aspects = new viewAspects();
            PlanetPositions pps = new PlanetPositions(clsAstroCalc.lstPP,clsLanguage.getLanguageString("Planet Positions"),true);
            gridChart.Children.Add(chart);
            gridAspects.Children.Add(aspects);
            gridPP.Children.Add(pps);
        }
    }
}
