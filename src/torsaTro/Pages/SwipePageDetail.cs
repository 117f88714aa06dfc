/*
 * On each appearance the page rebuilds its list. It reads the place, builds a torsatro for the
 * present moment at that place, and posts it to the service. It then writes the tithi and one line
 * per planet row. The button shows the chosen place and opens place search; coming back from that
 * search raises OnAppearing again, so the new place and values are shown.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// The side page of HomeCarouselPage, next to the home page: today's tithi and the planets'
    /// signs (horo/getBasicValues, as HomePage.getalertDetails asks for them) at this page's own
    /// default place, Preferences "SwipeDefaultPlace" (written by searchplace SavingType 5; until
    /// one is chosen, the app's default place). Back on this page raises backpress, and the
    /// carousel then swipes back to the home page.
    /// </summary>
    public class SwipePageDetail : ContentPage
    {
        /// <summary>
        /// Raised from the back button; the subscriber decides where to go, since this page never
        /// pops itself.
        /// </summary>
        public event EventHandler backpress;
        Button btnPlace = new Button();
        StackLayout stk = new StackLayout();

        public SwipePageDetail()
        {
            Title = "Kundli Chakra 2023";
            btnPlace.Clicked += btnPlace_Clicked;
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = 20,
                    Children =
                    {
                        new Label { Text = "Kundli Chakra 2023", FontSize = 22, HorizontalTextAlignment = TextAlignment.Center },
                        btnPlace,
                        stk
                    }
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The preference holds a placeList as JSON; without that key, the app's default place
            // is used.
            placeList pl = Preferences.ContainsKey("SwipeDefaultPlace") ? JsonConvert.DeserializeObject<placeList>(Preferences.Get("SwipeDefaultPlace", "")) : clsGen.GetDefaultPlace();
            btnPlace.Text = pl.placename + ", " + pl.country;
            stk.Children.Clear();
            var dated = DateTime.Now;
            // Latitude and longitude go out as the number text and sign text joined, and the time
            // is the device's local clock.
            torsatro bd = new torsatro() { Date = dated.Day.ToString(), Month = dated.Month.ToString(), Year = dated.Year.ToString(), Hour = dated.Hour.ToString(), Minutes = dated.Minute.ToString(), Seconds = dated.Second.ToString(), Lattitude = pl.latitude + pl.latsign, Longitude = pl.longitude + pl.longsign, TimeZone = pl.Timezone };
            stk.Children.Add(new Label { Text = clsGen.getDateTime(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds) });
            try
            {
                var res = clsApi.PostApijson("horo/getBasicValues", JsonConvert.SerializeObject(bd), "https://astro.astroservice.example/", false);
                var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                stk.Children.Add(new Label { Text = clsLanguage.getLanguageString("Tithi") + ": " + clsLanguage.getLanguageString(dict["TithiName"]) });
                // BasicChart arrives as a JSON string inside the reply, so it is parsed a second
                // time into rows.
                foreach (var row in JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dict["BasicChart"]))
                {
                    stk.Children.Add(new Label { Text = clsLanguage.getLanguageString(row["Planet_Name"]) + "    " + clsLanguage.getLanguageString(row["Rashi_Name"]) });
                }
            }
            catch (Exception)
            {
                // A failed call, bad JSON or a missing key all end here; lines added before the
                // failure stay on screen.
                stk.Children.Add(new Label { Text = "Not available" });
            }
        }

        async void btnPlace_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new searchplace { SavingType = 5 });
        }

        protected override bool OnBackButtonPressed()
        {
            backpress?.Invoke(this, EventArgs.Empty);
            // Returning true consumes the back press, so the platform does not pop the page and
            // the event handler decides instead.
            return true;
        }
    }
}
