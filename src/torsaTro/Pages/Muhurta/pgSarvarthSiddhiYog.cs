using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro.Pages.Muhurta
{
    /// <summary>
    /// The Sarvarth Siddhi Yog page of the muhurta menu: this month's days of the yog at the
    /// default place, from the server (muhurta/SarvarthSiddhiYog).
    /// </summary>
    public class pgSarvarthSiddhiYog : ContentPage
    {
        StackLayout stk = new StackLayout { Padding = 10 };

        public pgSarvarthSiddhiYog()
        {
            Title = clsLanguage.getLanguageString("Sarvarth Siddhi Yog");
            stk.Children.Add(new Label { Text = Title, FontSize = 20 });
            Content = new ScrollView { Content = stk };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            listMonth(stk, "muhurta/SarvarthSiddhiYog", "Date", "Day", "Nakshatra", "Till");
        }

        /// <summary>
        /// Asks route for the days of this month at the default place (the request is the
        /// torsatro of now) and lists each reply row's keys on one line below the heading.
        /// </summary>
        internal static void listMonth(StackLayout stk, string route, params string[] keys)
        {
            while (stk.Children.Count > 1)
                stk.Children.RemoveAt(1);
            DateTime dt = DateTime.Now;
            placeList pl = clsGen.GetDefaultPlace();
            torsatro bd = new torsatro
            {
                Date = dt.Day.ToString(), Month = dt.Month.ToString(), Year = dt.Year.ToString(),
                Hour = dt.Hour.ToString(), Minutes = dt.Minute.ToString(), Seconds = dt.Second.ToString(),
                Lattitude = pl.latitude + pl.latsign, Longitude = pl.longitude + pl.longsign, TimeZone = pl.Timezone,
                Place = pl.placename, Country = pl.country, City = pl.cityname,
            };
            stk.Children.Add(new Label { Text = dt.ToString("MMMM yyyy") + "  " + bd.City + ", " + bd.Country });
            try
            {
                string s = clsApi.PostApijson(route + "?lang=" + clsGen.getselectLangIndex().ToString(), JsonConvert.SerializeObject(bd), "https://astro-api.example/", false);
                var rows = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(s);
                foreach (var row in rows)
                {
                    var parts = new List<string>();
                    foreach (string k in keys)
                        parts.Add(k == "Till" ? clsLanguage.getLanguageString("Till") + " " + row[k] : clsLanguage.getLanguageString(row[k]));
                    stk.Children.Add(new Label { Text = string.Join("  ", parts) });
                }
                if (rows.Count == 0)
                    stk.Children.Add(new Label { Text = clsLanguage.getLanguageString("None this month") });
            }
            catch (Exception)
            {
                stk.Children.Add(new Label { Text = "Not available" });
            }
        }
    }
}
