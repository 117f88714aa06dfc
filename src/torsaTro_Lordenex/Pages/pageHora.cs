using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using torsaTro;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro_Lordenex.Pages
{
    /// <summary>
    /// Today's day and night hora at the chosen place (else the default place), from the panchang/hora reply (rows 1-12
    /// day, 13-24 night; column 0 a planet index, column 1 the time), as HomePage's panchang share
    /// reads it.
    /// </summary>
    public class pageHora : ContentPage
    {
        StackLayout stk = new StackLayout { Padding = 10 };

        public pageHora()
        {
            Title = clsLanguage.getLanguageString("Hora");
            Content = new ScrollView { Content = stk };
            // The place is chosen on searchplace, which keeps it as "HoraPlace" (SavingType 3).
            ToolbarItems.Add(new ToolbarItem(clsLanguage.getLanguageString("Change Place"), null, () => Navigation.PushAsync(new torsaTro.Pages.searchplace { SavingType = 3 })));
        }

        /// <summary>
        /// Rebuilt on every appearing for the current moment, so coming back from searchplace shows
        /// the new place.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            stk.Children.Clear();
            DateTime dt = DateTime.Now;
            // "HoraPlace" holds a placeList object for the app session. Without it the default
            // place is used each time.
            placeList pl = Application.Current.Properties.ContainsKey("HoraPlace") ? (placeList)Application.Current.Properties["HoraPlace"] : clsGen.GetDefaultPlace();
            torsatro bd = new torsatro
            {
                Date = dt.Day.ToString(),
                Month = dt.Month.ToString(),
                Year = dt.Year.ToString(),
                Hour = dt.Hour.ToString(),
                Minutes = dt.Minute.ToString(),
                Seconds = dt.Second.ToString(),
                Lattitude = pl.latitude + pl.latsign,
                Longitude = pl.longitude + pl.longsign,
                TimeZone = pl.Timezone,
                Place = pl.placename,
                Country = pl.country,
                City = pl.cityname,
            };
            stk.Children.Add(new Label { Text = bd.City + ", " + bd.Place + ", " + bd.Country });
            try
            {
                string s = clsApi.PostApijson("panchang/hora?lang=" + clsGen.getselectLangIndex().ToString(), JsonConvert.SerializeObject(bd), "https://astro-api.example/", false);
                // The reply is a 2-D string array. Row 0 is not read, and rows up to 24 with two
                // columns must exist or the failure message shows.
                string[,] rows = JsonConvert.DeserializeObject<string[,]>(s);
                string[] planets = torsaTro.AstroClasses.clsAstroCalc.getPlanetNames();
                // Labels are collected first and added only after all 24 rows parse, so a failure
                // midway adds none of them.
                var lst = new List<Label>();
                lst.Add(new Label { Text = clsLanguage.getLanguageString("Day Hora"), FontAttributes = FontAttributes.Bold });
                for (int i = 1; i <= 12; i++)
                {
                    // Column 0 is an index into getPlanetNames; the name is then localized.
                    lst.Add(new Label { Text = clsLanguage.getLanguageString(planets[Convert.ToInt32(rows[i, 0])]) + "    " + rows[i, 1] });
                }
                lst.Add(new Label { Text = clsLanguage.getLanguageString("Night Hora"), FontAttributes = FontAttributes.Bold });
                for (int i = 13; i <= 24; i++)
                {
                    lst.Add(new Label { Text = clsLanguage.getLanguageString(planets[Convert.ToInt32(rows[i, 0])]) + "    " + rows[i, 1] });
                }
                foreach (var lbl in lst)
                {
                    stk.Children.Add(lbl);
                }
            }
            catch (Exception)
            {
                stk.Children.Add(new Label { Text = "Hora not available" });
            }
        }
    }
}
