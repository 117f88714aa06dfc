/*
 * Each time the page appears, it shows the lagna and planet signs for the present moment at the
 * transit place, followed by the lagna signs through the day. It builds a torsatro record from the
 * current date and time plus the place's coordinates and time zone, posts it, and reads two
 * JSON-string fields of the reply. The work is redone on every appearance, so the list reflects
 * the moment the page was last shown.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// Today's lagna and planet signs at the transit place, from the horo/getBasicValues reply's
    /// BasicChart rows (Planet_Name, Rashi_Name), as HomePage.getalertDetails asks for them, then
    /// the lagna through the day (DailyLagna rows as clsDailyPanchang).
    /// </summary>
    public class pgDailyLagnaRashi : ContentPage
    {
        StackLayout stk = new StackLayout { Padding = 10 };

        public pgDailyLagnaRashi()
        {
            Title = clsLanguage.getLanguageString("Daily Lagna Rashi");
            Content = new ScrollView { Content = stk };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Cleared because OnAppearing runs on every return to the page; otherwise each visit
            // would append another list.
            stk.Children.Clear();
            var dated = DateTime.Now;
            var d = clsGen.getTransitPlace();
            // Only the date, time, coordinates and time zone are set; the other fields keep their
            // defaults.
            torsatro bd = new torsatro() { Date = dated.Day.ToString(), Month = dated.Month.ToString(), Year = dated.Year.ToString(), Hour = dated.Hour.ToString(), Minutes = dated.Minute.ToString(), Seconds = dated.Second.ToString(), Lattitude = d.latitude + d.latsign, Longitude = d.longitude + d.longsign, TimeZone = d.Timezone };
            stk.Children.Add(new Label { Text = clsGen.getDateTime(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds) + "  " + d.cityname + ", " + d.country });
            try
            {
                var res = clsApi.PostApijson("horo/getBasicValues", JsonConvert.SerializeObject(bd), "https://astro.astroservice.example/", false);
                var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                // BasicChart is a JSON string inside the reply, so it is parsed again into rows
                // keyed by column name.
                var basiChart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dict["BasicChart"]);
                foreach (var row in basiChart)
                {
                    stk.Children.Add(new Label { Text = clsLanguage.getLanguageString(row["Planet_Name"]) + "    " + clsLanguage.getLanguageString(row["Rashi_Name"]) });
                }
                // The lagna through the day: each sign from the time it rises.
                var daily = JsonConvert.DeserializeObject<List<clsDailyPanchang>>(dict["DailyLagna"]);
                string[] rashis = torsaTro.AstroClasses.clsAstroCalc.getRashiNames(false);
                stk.Children.Add(new Label { Text = clsLanguage.getLanguageString("Daily Lagna"), FontAttributes = FontAttributes.Bold });
                foreach (var lagna in daily)
                {
                    // rashi is an index into the rashi names array, and dt is shown as 24-hour
                    // time.
                    stk.Children.Add(new Label { Text = lagna.dt.ToString("HH:mm") + "    " + rashis[lagna.rashi] });
                }
            }
            catch (Exception)
            {
                // Any request, parse or index failure adds this line after whatever labels were
                // already shown.
                stk.Children.Add(new Label { Text = "Not available" });
            }
        }
    }
}
