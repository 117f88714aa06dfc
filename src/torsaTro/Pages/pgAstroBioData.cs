/*
 * Shows one person's astro bio data and lets the user change the person or the place. bd is the
 * record shown and json is the cached chart reply for it. Each way of changing bd either supplies
 * a matching reply (the birth-details popup) or sets json to null, so that showBioData fetches a
 * fresh one. OnAppearing picks up a record or place that another page left in
 * Application.Current.Properties, removes the key so it is applied once, and redraws. showBioData
 * writes the name, date and place, then reads the lagna, rashi, nakshatra and tithi from the
 * reply.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Popups;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// Astro bio data of one person: name, date and time, and place, then the lagna, rashi,
    /// nakshatra and tithi of the chart data (Horo/getbasicval). The person is the current birth
    /// data (clsAstroCalc.currentBirthdta, else the default birth data) until one is entered in
    /// PopupBD 11 (its JsoncResult is that chart data), chosen on openTorsatro "AstroBioData"
    /// (Properties "selectedAstroBioData") or stored by PopupBD 12 (Properties "AstroBD");
    /// searchplace SavingType 11 (Properties "AstroPlace") changes the place.
    /// </summary>
    public class pgAstroBioData : ContentPage
    {
        torsatro bd;
        string json;
        StackLayout stk = new StackLayout();

        public pgAstroBioData()
        {
            Title = clsLanguage.getLanguageString("Astro Bio Data");
            // bd starts as a reference to the shared record, not a copy, so a place picked later
            // in OnAppearing is written into that shared object as well.
            bd = clsAstroCalc.currentBirthdta;
            if (bd == null)
            {
                bd = clsGen.getdefaultBd();
            }
            var btnBd = new Button { Text = clsLanguage.getLanguageString("Birth Details") };
            btnBd.Clicked += btnBd_Clicked;
            var btnOpen = new Button { Text = clsLanguage.getLanguageString("Open") };
            btnOpen.Clicked += async (s, e) => await Navigation.PushAsync(new openTorsatro("AstroBioData"));
            var btnPlace = new Button { Text = clsLanguage.getLanguageString("Place") };
            btnPlace.Clicked += async (s, e) => await Navigation.PushAsync(new searchplace { SavingType = 11 });
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = 10,
                    Children = { new StackLayout { Orientation = StackOrientation.Horizontal, Children = { btnBd, btnOpen, btnPlace } }, stk }
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Both keys are checked in this order, so when both are present the "AstroBD" record
            // wins. Each key is removed after reading, so a record is applied once and not on
            // every return to the page.
            foreach (var key in new[] { "selectedAstroBioData", "AstroBD" })
            {
                if (Application.Current.Properties.ContainsKey(key))
                {
                    bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties[key].ToString());
                    Application.Current.Properties.Remove(key);
                    // The cached reply belongs to the previous record, so it is dropped and
                    // showBioData requests a new one.
                    json = null;
                }
            }
            if (Application.Current.Properties.ContainsKey("AstroPlace"))
            {
                // The place is stored as a placeList object rather than JSON, so it is cast and
                // not deserialized.
                var pl = (placeList)Application.Current.Properties["AstroPlace"];
                Application.Current.Properties.Remove("AstroPlace");
                bd.Place = pl.placename;
                bd.City = pl.cityname;
                bd.Country = pl.country;
                // Each coordinate is the number text followed directly by its sign text.
                bd.Lattitude = pl.latitude + pl.latsign;
                bd.Longitude = pl.longitude + pl.longsign;
                bd.TimeZone = pl.Timezone;
                // The place and time zone have changed, so the old chart reply no longer matches.
                json = null;
            }
            showBioData();
        }

        async void btnBd_Clicked(object sender, EventArgs e)
        {
            // a copy: the page keeps its record and reply until the popup's Ok
            var popup = new PopupBD(11) { bd = bd.ShallowCopy() };
            // Only on "Ok" does the popup's record replace bd, together with its JsoncResult, so
            // no second request is made; any other answer leaves the page as it was.
            if (await popup.ShowUntilClosed(this) == "Ok")
            {
                bd = popup.bd;
                json = popup.JsoncResult;
                showBioData();
            }
        }

        void showBioData()
        {
            stk.Children.Clear();
            stk.Children.Add(new Label { Text = bd.Name, FontSize = 20 });
            stk.Children.Add(new Label { Text = clsGen.getDateTime(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds) });
            stk.Children.Add(new Label { Text = bd.City + ", " + bd.Place + ", " + bd.Country });
            try
            {
                // The service is called only when no reply is cached, so a redraw after a popup
                // edit reuses the popup's result.
                if (json == null)
                {
                    json = clsApi.PostApijson("Horo/getbasicval", JsonConvert.SerializeObject(bd), "https://astro.horoapi.example/", false);
                }
                var x = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                // lagnachartdetailed is itself a JSON string inside the reply, so it is parsed a
                // second time into rows.
                var rows = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(x["lagnachartdetailed"]);
                string[] rashi = clsAstroCalc.getRashiNames(false);
                // Row 0 gives the lagna sign; row 2 gives the rashi, nakshatra and pad. The Rashi
                // and Nakshatra values are indexes into the name arrays.
                stk.Children.Add(new Label { Text = clsLanguage.getLanguageString("Lagna") + ": " + rashi[Convert.ToInt32(rows[0]["Rashi"])] });
                stk.Children.Add(new Label { Text = clsLanguage.getLanguageString("Rashi") + ": " + rashi[Convert.ToInt32(rows[2]["Rashi"])] });
                stk.Children.Add(new Label { Text = clsLanguage.getLanguageString("Nakshatra") + ": " + clsAstroCalc.getNakNamesFull()[Convert.ToInt32(rows[2]["Nakshatra"])] + " (" + rows[2]["Pad"] + ")" });
                stk.Children.Add(new Label { Text = clsLanguage.getLanguageString("Tithi") + ": " + clsLanguage.getLanguageString(x["TithiName"]) });
            }
            catch (Exception)
            {
                // A failed request, a parse error, a missing key or an out-of-range index ends
                // here; the name, date and place labels already added stay above this line.
                stk.Children.Add(new Label { Text = "Not available" });
            }
        }
    }
}
