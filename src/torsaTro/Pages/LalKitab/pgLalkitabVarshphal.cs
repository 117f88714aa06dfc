using System;
using System.Collections.Generic;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace torsaTro.Pages.LalKitab
{
    /// <summary>
    /// Lal Kitab varshphal: the annual chart for a chosen year of life (1 to 120) of the current
    /// birth data. The chart comes from the server ("Lalkitab/getVarshphal", birth data as the
    /// body, the year in the query) as rows of Rashi/Planets/House, the shape of lagnachart.
    /// </summary>
    public class pgLalkitabVarshphal : ContentPage
    {
        Picker pkrYear = new Picker();
        Grid gridChart = new Grid();

        public pgLalkitabVarshphal()
        {
            Title = clsLanguage.getLanguageString("Lal Kitab Varshphal");
            clsGen.CurrentPage = "pgLalkitabVarshphal";
            for (int i = 1; i <= 120; i++)
            {
                pkrYear.Items.Add(i.ToString());
            }
            torsatro bd = clsAstroCalc.currentBirthdta;
            // The year of life now running: 1 in the first year after birth.
            int age = DateTime.Now.Year - Convert.ToInt32(bd.Year) + 1;
            pkrYear.SelectedIndex = Math.Min(Math.Max(age, 1), 120) - 1;
            pkrYear.SelectedIndexChanged += (s, e) => showChart();
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        new StackLayout { Orientation = StackOrientation.Horizontal, Margin = 10,
                            Children = { new Label { Text = clsLanguage.getLanguageString("Year"), VerticalTextAlignment = TextAlignment.Center }, pkrYear } },
                        gridChart
                    }
                }
            };
            showChart();
        }

        void showChart()
        {
            gridChart.Children.Clear();
            string year = pkrYear.SelectedItem.ToString();
            string title = clsLanguage.getLanguageString("Lal Kitab Varshphal") + " " + year;
            try
            {
                string json = clsApi.PostApijson("Lalkitab/getVarshphal?year=" + year, JsonConvert.SerializeObject(clsAstroCalc.currentBirthdta), "https://api.example/");
                var chart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(json);
                if (clsAppSettings.ChartStyle == chartstyle.South)
                    gridChart.Children.Add(new SouthChart(chart, title, Tooltype.lagnachart));
                else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                    gridChart.Children.Add(new BanglaChart(chart, title, Tooltype.lagnachart));
                else
                {
                    // As on the Lal Kitab kundli page, house 1 is numbered 1.
                    var nchart = new NorthChart1(chart, 1, title, charttype: Tooltype.lagnachart);
                    gridChart.Children.Add(nchart);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
