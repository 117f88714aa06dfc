/*
 * Builds a Lal Kitab horoscope page for the current birth data held in clsAstroCalc. On first
 * appearance it fetches definitions from a web API and shows the name, date and place. It then
 * fills the chart grids in the Northern or South style, deriving a shifted moon chart for the
 * Northern style. Finally it adds an ordinary planet-position table and a Lal Kitab one built from
 * the fetched definitions.
 */
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.ContentViews.Lalkitab;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Lalkitab : ContentPage
    {
        NorthChart1 chart;
        PlanetPositions pp;
        planetposLalkitab pplalkitab;
        public Lalkitab()
        {
            InitializeComponent();
            Title = clsLanguage.getLanguageString("Lal Kitab Kundli");
            clsGen.CurrentPage = "Lalkitab";
        }
        /// <summary>
        /// Set after the first build so that returning to the page does not add the charts and
        /// tables to the grids a second time.
        /// </summary>
        public bool appear = false;
        clsAstroCalc astro = new clsAstroCalc();
        protected override void OnAppearing()
        {
            if (!appear)
            {
                appearPage();
                appear = true;
            }
        }
        public void appearPage()
        {
            // Runs synchronously when the page first appears. The JSON reply must be a flat
            // string-to-string object, which goes to planetposLalkitab.
            string json = clsApi.PostApijson("Lalkitab/getParibhasha", JsonConvert.SerializeObject(clsAstroCalc.currentBirthdta), "https://api.example/");
            var Parib = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            string lagnaTitle = clsLanguage.getLanguageString("Lagna Chart");
            string lagnachr = clsLanguage.getLanguageString("Lal Kitab") + " " + lagnaTitle;
            string lagnachr1 = clsLanguage.getLanguageString("Lal Kitab") + " " + clsLanguage.getLanguageString("Moon Chart");
            string lal = clsLanguage.getLanguageString("Planet Positions");

            string lalkitabpp = clsLanguage.getLanguageString("Lal Kitab") + " " + clsLanguage.getLanguageString("Planet Positions");

            torsatro birth = clsAstroCalc.currentBirthdta;

            lblname.Text = birth.Name + " " + birth.Date + "/" + birth.Month + "/" + birth.Year + " " + birth.Hour + ":" + birth.Minutes + ":" + birth.Seconds + " Hrs";
            lblplace.Text = birth.Place + " " + birth.Country + " " + birth.Lattitude + "  " + birth.Longitude + "  " + birth.TimeZone;

            // Copies each house dictionary so later edits leave clsAstroCalc.lagnachart unchanged.
            var lagna = clsAstroCalc.lagnachart.Select(x => new Dictionary<string, string>(x)).ToList();
            var dicpp = astro.getpp(clsAstroCalc.pp);

            if(clsAppSettings.ChartStyle==chartstyle.Northern)
			{
                // Reads the first entry's Rashi, which requires at least one entry; the chart is
                // drawn with this value plus one.
                int lagnarashi = Convert.ToInt32(lagna[0]["Rashi"]);
                gridLagnaChart.Children.Add(new NorthChart1(lagna, lagnarashi + 1, lagnaTitle,charttype:Tooltype.lagnachart));

                chart = new NorthChart1(lagna, lagnarashi + 1, lagnachr,charttype:Tooltype.lagnachart);
                //Calculate lalkitab moon chart
                var moonchart = lagna.Select(x => new Dictionary<string, string>(x)).ToList();
                int moonrasi = Convert.ToInt32(moonchart.FirstOrDefault(x => x["Planets"] == "2")["Rashi"]);

                int difference = lagnarashi - moonrasi;

                foreach (var pp in moonchart)
                {
                    // Example: lagnarashi 3 and moonrasi 7 give difference -4, so Rashi 7 becomes
                    // 2, and Rashi 0 becomes -5, which wraps to 7.
                    int Rashi = Convert.ToInt32(pp["Rashi"]) + difference-1;
                    if (Rashi >= 12)
                        Rashi = Rashi - 12;
                    else if (Rashi < 0)
                        Rashi = Rashi + 12;
                    pp["Rashi"] = Rashi.ToString();
                }

                var mchart = new NorthChart1(moonchart, 0, lagnachr1,charttype:Tooltype.lagnachart);

                gridLalkitabLagnaChart.Children.Add(chart);
                gridMoonChart.Children.Add(mchart);
                // Both Lal Kitab charts get setRashiNo(1) only after they have been added to their
                // grids.
                mchart.setRashiNo(1);
                chart.setRashiNo(1);
            }
            else if(clsAppSettings.ChartStyle == chartstyle.South)
			{                
                // All three South charts use the same lagna data; only the title and Tooltype set
                // the moon chart apart.
                gridLalkitabLagnaChart.Children.Add(new SouthChart(lagna, lagnachr, charttype: Tooltype.lagnachart));
                gridMoonChart.Children.Add(new SouthChart(lagna, lagnachr1, charttype: Tooltype.moonchart));
                gridLagnaChart.Children.Add(new SouthChart(lagna, Heading: lagnaTitle, charttype: Tooltype.lagnachart));
            }


            // Any other chart style adds no charts, but these tables are still added.
            pp = new PlanetPositions(dicpp, lal);

            pplalkitab = new planetposLalkitab(Parib, lagna, lalkitabpp);
            gridlalkitabpp.Children.Add(pplalkitab);
            gridPlanetPos.Children.Add(pp);
        }
    }
}
