/*
 * Builds a plain-text astrology report and hands it to the platform share sheet from a popup with
 * three buttons. The kundli button uses the current birth data or a default. The panchang button
 * builds birth data for today at 05:30 at the default place. Each path then appends sections from
 * helpers that post JSON to a remote chart service, format the reply with localized labels, and
 * pass one string along through ref parameters. Header and footer lines come from a saved
 * preference, and both report paths complete PopupClosedTask with true before popping the popup.
 */
using torsaTro;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro_Lordenex.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupShare : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Created in the constructor and completed with true only by the two report paths, just
        /// before the popup is popped. Early returns and the app-link button leave it pending.
        /// </summary>
        TaskCompletionSource<bool> taskCompletionSource;
        /// <summary>
        /// Lets the opener await the end of a share; a caller awaiting it after an early return
        /// keeps waiting.
        /// </summary>
        public Task<bool> PopupClosedTask
        {
            get { return taskCompletionSource.Task; }
        }
        public PopupShare()
        {
            InitializeComponent();

            // Must exist before any click handler runs, since both report paths call TrySetResult
            // on it.
            taskCompletionSource = new TaskCompletionSource<bool>();

            // Captions come from the language table, so the visible text follows the selected
            // language.
            btnShareKundli.Text = clsLanguage.getLanguageString("Share Kundli");
            btnSharePanchang.Text = clsLanguage.getLanguageString("Share Daily Panchang");
            btnShareApp.Text = clsLanguage.getLanguageString("Share Kundli Chakra");

        }
        /// <summary>
        /// Shares the report for the loaded chart through the chart step. It stops without sharing
        /// or closing the popup if the permission check fails or there is no network.
        /// </summary>
        private async void btnShareKundli_Clicked(object sender, EventArgs e)
        {
            if (! await clsGen.checkPermission()) return;
            if (!clsGen.NetConnected)
            {
                await DisplayAlert("Kundli Chakra 2023", "Internet Required", "OK");
                return;
            }

            string Header = "";
            string Footer = "";
            // The saved value is a JSON object of strings. The header and footer flags go through
            // Convert.ToBoolean, so every key read here must be present and the flags must parse
            // as booleans, or the lookup or conversion throws. The three lines of each are joined
            // with no separator. The header gets one trailing newline and the footer one leading
            // newline.
            if (Preferences.ContainsKey("HeaderFooter"))
            {
                Dictionary<string, string> parameters = JsonConvert.DeserializeObject<Dictionary<string, string>>(Preferences.Get("HeaderFooter", ""));
                if (Convert.ToBoolean(parameters["header"]))
                {
                    Header += parameters["hLine1"];
                    Header += parameters["hLine2"];
                    Header += parameters["hLine3"] + "\n";
                }
                if (Convert.ToBoolean(parameters["footer"]))
                {
                    Footer += "\n" + parameters["fLine1"];
                    Footer += parameters["fLine2"];
                    Footer += parameters["fLine3"];
                }
            }

            // Falls back to a default birth record when no chart is loaded, so bd is not null
            // below.
            torsatro bd = clsAstroCalc.currentBirthdta;
            if (bd == null) bd = clsGen.getdefaultBd();

            // One snapshot taken before any helper runs. Avakhada, ghat and the chart fetch all
            // send this same text, so changes made to a bd object later do not reach them.
            string jsonbd = JsonConvert.SerializeObject(bd);

            string[] planets = clsAstroCalc.getPlanetNames(true);

            string text = Header;
            string datetime = clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds);

            text += "🌞🌞🌞🌞🌞🌞🌞🌞\n";
            text += bd.Name + "\n";

            text += datetime + "\n " + bd.City + ", " + bd.Place + ", " + bd.Country + "\n";

            // Section order in the shared text is planet positions, panchang, avakhada, then ghat
            // chakra. Each helper appends to text only when its own call succeeds, so a failed
            // section is just missing.
            getPlanetPosition(ref text, bd, planets);
            // getPAnchang may overwrite the place fields of the object it is given with the saved
            // transit place, so it is given a copy of bd here.
            getPAnchang(ref text, JsonConvert.DeserializeObject<torsatro>(jsonbd), datetime);
            getAvakhada(ref text, jsonbd);
            getGhat(ref text, jsonbd);

            text += Footer;

            // The text is shared inside kundliShare, and only once a lagna chart list is
            // available.
            kundliShare(text, jsonbd);

        }
        /// <summary>
        /// Gets the lagna chart list from the static cache if set, or else from the chart endpoint
        /// with str as the body. It briefly hosts a hidden chart view of the configured style in
        /// grid, then shares text. If no list can be had, nothing is shared, yet the task is still
        /// completed and the popup closed.
        /// </summary>
        private async void kundliShare(string text, string str)
        {
            torsaTro.ContentViews.NorthChart1 nchart = null;

            torsaTro.ContentViews.SouthChart schart = null;

            torsaTro.ContentViews.BanglaChart bchart = null;

            List<Dictionary<string, string>> lagnachart = clsAstroCalc.lagnachart;

            // Only the string "1" in the first status slot counts as success here; any other
            // status leaves lagnachart null and skips sharing.
            if (clsAstroCalc.lagnachart == null)
            {
                string response = clsApi.PostApijson("horo/getchart?lang=" + clsGen.getselectLangIndex() + "&blnretnum=" + true, str, "https://api.chartservice.example/", false);
                if (clsApi.chkErrstatus(response)[0] == "1")
                {
                    lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(response);
                }
            }
            if (lagnachart != null)
            {
                // Only the three named styles create a view; any other style goes straight to
                // sharing.
                if (clsAppSettings.ChartStyle == torsaTro.Models.chartstyle.Northern)
                {
                    // The Northern view is given the first entry's Rashi plus one, so a Rashi of
                    // "0" passes 1. The Rashi must parse as an integer, or the conversion throws.
                    nchart = new torsaTro.ContentViews.NorthChart1(lagnachart,
                    Convert.ToInt32(lagnachart[0]["Rashi"]) + 1, clsLanguage.getLanguageString("Lagna Chart"), false);
                    nchart.VerticalOptions = LayoutOptions.End;
                    nchart.HorizontalOptions = LayoutOptions.Center;
                    nchart.BackgroundColor = Color.White;
                    grid.Children.Add(nchart);
                    // Each view is added hidden and given 100 ms to lay out before its OnDrawing
                    // callback is invoked. It is then removed, so no chart view stays in the grid.
                    nchart.IsVisible = false;
                    await System.Threading.Tasks.Task.Delay(100);
                    nchart.OnDrawing?.Invoke((byte[] bytes) =>
                    {
                        new MemoryStream(bytes);
                    });

                    grid.Children.Remove(nchart);
                    nchart = null;

                }
                else
                    if (clsAppSettings.ChartStyle == torsaTro.Models.chartstyle.South)
                {
                    schart = new torsaTro.ContentViews.SouthChart(lagnachart,
                    clsLanguage.getLanguageString("Lagna Chart"));
                    schart.VerticalOptions = LayoutOptions.End;
                    schart.HorizontalOptions = LayoutOptions.Center;
                    schart.BackgroundColor = Color.White;
                    grid.Children.Add(schart);
                    schart.IsVisible = false;
                    await System.Threading.Tasks.Task.Delay(100);
                    schart.OnDrawing?.Invoke((byte[] bytes) =>
                    {
                        new MemoryStream(bytes);
                    });

                    grid.Children.Remove(schart);
                    schart = null;

                }
                else
            if (clsAppSettings.ChartStyle == torsaTro.Models.chartstyle.Bangla)
                {
                    bchart = new torsaTro.ContentViews.BanglaChart(lagnachart, clsLanguage.getLanguageString("Lagna Chart"));

                    bchart.VerticalOptions = LayoutOptions.End;
                    bchart.HorizontalOptions = LayoutOptions.Center;
                    bchart.BackgroundColor = Color.White;
                    grid.Children.Add(bchart);
                    bchart.IsVisible = false;
                    await System.Threading.Tasks.Task.Delay(100);
                    bchart.OnDrawing?.Invoke((byte[] bytes) =>
                    {
                        new MemoryStream(bytes);
                    });

                    grid.Children.Remove(bchart);
                    bchart = null;
                }
                // Placed after the style branches so the text is shared for every style, including
                // ones that create no view.
                DependencyService.Get<IShare>().Share(text);
            }
            // Completes the awaiting caller before the popup is popped. A second completion of the
            // same source is ignored.
            taskCompletionSource.TrySetResult(true);
            // The result is set before the pop, so an awaiting caller resumes even if popping
            // fails.
            await PopupNavigation.Instance.PopAsync();
        }
        /// <summary>
        /// Shares a report for today at the saved default place. Unlike the kundli path, it makes
        /// no permission check and shares directly instead of going through the chart step.
        /// </summary>
        private async void btnSharePanchang_Clicked(object sender, EventArgs e)
        {
            if (!clsGen.NetConnected)
            {
                await DisplayAlert("Kundli Chakra 2023", "Internet Required", "OK");
                return;
            }

            string Header = "";
            string Footer = "";
            if (Preferences.ContainsKey("HeaderFooter"))
            {
                Dictionary<string, string> parameters = JsonConvert.DeserializeObject<Dictionary<string, string>>(Preferences.Get("HeaderFooter", ""));
                if (Convert.ToBoolean(parameters["header"]))
                {
                    Header += parameters["hLine1"];
                    Header += parameters["hLine2"];
                    Header += parameters["hLine3"] + "\n";
                }
                if (Convert.ToBoolean(parameters["footer"]))
                {
                    Footer += "\n" + parameters["fLine1"];
                    Footer += parameters["fLine2"];
                    Footer += parameters["fLine3"];
                }
            }

            DateTime today = DateTime.Now;
            string cityname = Preferences.Get("DefaultPlace", "");
            placeList place = clsGen.GetDefaultPlace();

            // Time is fixed at 05:30:00 with a zero war-time offset. Latitude and longitude are
            // built by joining the stored value text with its sign string.
            torsatro bd = new torsatro()
            {
                Date = today.Day.ToString(),
                Month = today.Month.ToString(),
                Year = today.Year.ToString(),
                Hour = "5",
                Minutes = "30",
                Seconds = "0",
                ayanmasa = Ayanamsa.ayanNCLahari,
                Lattitude = place.latitude + place.latsign,
                Longitude = place.longitude + place.longsign,
                TimeZone = place.Timezone,
                WarTimeHour = 0,
                WarTimeMin = 0,
                WartimeSign = "+",
                Place = place.placename,
                Country = place.country,
                City = place.cityname
            };


            // Serialized before getPAnchang can overwrite bd with a saved transit place, so hora,
            // avakhada and ghat use the default place. getPlanetPosition serializes bd itself
            // afterwards, so it sees any transit-place values.
            string jsonbd = JsonConvert.SerializeObject(bd);

            string[] planets = clsAstroCalc.getPlanetNames(true);

            string text = Header;
            string datetime = clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds);

            text += "🌞🌞🌞🌞🌞🌞🌞🌞\n";

            text += datetime + "\n " + bd.City + ", " + bd.Place + ", " + bd.Country + "\n";

            // bd itself is passed here, not a copy as in the kundli path. Its place fields may
            // change before getPlanetPosition runs.
            getPAnchang(ref text, bd, datetime);
            getHora(ref text, jsonbd, planets);
            getPlanetPosition(ref text, bd, planets);
            // Section order here is panchang, hora, planet positions, avakhada, then ghat chakra.
            getAvakhada(ref text, jsonbd);

            getGhat(ref text, jsonbd);

            text += Footer;
            // This path shares through ShareTest, while the kundli path uses the IShare dependency
            // service.
            ShareTest sh = new ShareTest();
            sh.ShareText(text);

            taskCompletionSource.TrySetResult(true);
            await PopupNavigation.Instance.PopAsync();
            // Hides a loading page only after the popup has been popped.
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
        /// <summary>
        /// Appends the panchang section: vikram and saka years, month and paksha, then sun, moon,
        /// tithi, nakshatra, yoga and karan at the given time and at sunrise, followed by ending
        /// times. A status of "0" or a reply that fails to read as JSON leaves text unchanged.
        /// </summary>
        private void getPAnchang(ref string text, torsatro bd, string datetime)
        {
            // Taken before the transit block, so the request carries the place bd had on entry.
            // The block changes only the caller's object.
            string bdjson = JsonConvert.SerializeObject(bd);
            // When a transit place is saved, it replaces coordinates, place names, time zone and
            // war-time fields on bd.
            if (Preferences.ContainsKey("TransitPlace"))
            {
                placeList tplace = JsonConvert.DeserializeObject<placeList>(Preferences.Get("TransitPlace", ""));

                bd.Lattitude = tplace.latitude + tplace.latsign;
                bd.Longitude = tplace.longitude + tplace.longsign;
                bd.Place = tplace.placename;
                bd.Country = tplace.country;
                bd.TimeZone = tplace.Timezone;
                bd.City = tplace.cityname;
                bd.WartimeSign = tplace.wtSign;
                bd.WarTimeHour = tplace.wtHour;
                bd.WarTimeMin = tplace.wtMinute;


            }
            string response = clsApi.PostApijson("panchang/getPanchangDetails?lang=" + clsGen.getselectLangIndex(), bdjson, "https://api.chartservice.example/", false);
            if (clsApi.chkErrstatus(response)[0] == "0") return;
            JContainer jc;
            try
            {
                // The reply is read as a generic JSON tree, then reparsed as an object so fields
                // can be fetched by name with SelectToken. A missing field casts to a null string
                // before translation.
                jc = (JContainer)JsonConvert.DeserializeObject(response);
            }
            catch (JsonReaderException)
            {
                return;
            }

            JObject jobj = JObject.Parse(jc.ToString());

            text = text + "\n------------ *" + clsLanguage.getLanguageString("Panchang") + "* -----------\n";
            text = text + clsLanguage.getLanguageString("Vikram Samvat") + "----------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Vikram_Samvat")) + "\n";
            text = text + clsLanguage.getLanguageString("Saka Samvat") + "------------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Saka_Samvat")) + "\n";
            text = text + clsLanguage.getLanguageString("Month") + "------------------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Month")) + "\n";
            text = text + clsLanguage.getLanguageString("Paksha") + "-----------------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Paksha")) + "\n";
            text = text + "\n🌺 At " + datetime + " \n";
            text = text + clsLanguage.getLanguageString("Sun") + "------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Sun_At_Birth")) + "\n";
            text = text + clsLanguage.getLanguageString("Moon") + "------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Moon_At_Birth")) + "\n";
            text = text + clsLanguage.getLanguageString("Tithi") + "------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Tithi_At_Birth")) + "\n";
            text = text + clsLanguage.getLanguageString("Nakshatra") + "------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Nak_At_Birth")) + "\n";
            text = text + clsLanguage.getLanguageString("Yoga") + "------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Yoga_At_Birth")) + "\n";
            text = text + clsLanguage.getLanguageString("Karan") + ":               " + clsLanguage.getLanguageString((string)jobj.SelectToken("Karan_At_Birth")) + "\n";
            // The sunrise time is appended as sent, without translation.
            text = text + "\n🌞 At Sunrise " + (string)jobj.SelectToken("Sunrise_Time") + "\n";
            text = text + clsLanguage.getLanguageString("Sun") + "------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Sun_At_Sunrise")) + "\n";
            text = text + clsLanguage.getLanguageString("Moon") + "------------" + clsLanguage.getLanguageString((string)jobj.SelectToken("Moon_At_Sunrise")) + "\n";
            text = text + clsLanguage.getLanguageString("Tithi") + ":                 " + clsLanguage.getLanguageString((string)jobj.SelectToken("Tithi_At_Sunrise")) + "\n";
            text = text + clsLanguage.getLanguageString("Nakshatra") + ":               " + clsLanguage.getLanguageString((string)jobj.SelectToken("Nak_At_Sunrise")) + "\n";
            text = text + clsLanguage.getLanguageString("Yoga") + ":                  " + clsLanguage.getLanguageString((string)jobj.SelectToken("Yoga_At_Sunrise")) + "\n";
            text = text + clsLanguage.getLanguageString("Karan") + ":                " + clsLanguage.getLanguageString((string)jobj.SelectToken("Karan_At_Sunrise")) + "\n";
            text = text + "\n⏱ " + clsLanguage.getLanguageString("Ending Time") + "  \n";
            text = text + clsLanguage.getLanguageString("Tithi") + ":                " + clsLanguage.getLanguageString((string)jobj.SelectToken("Titi_Endign_Time")) + "\n";
            text = text + clsLanguage.getLanguageString("Nakshatra") + ":               " + clsLanguage.getLanguageString((string)jobj.SelectToken("Nak_Ending_Time")) + "\n";
            text = text + clsLanguage.getLanguageString("Yoga") + ":                 " + clsLanguage.getLanguageString((string)jobj.SelectToken("Yoga_Ending_Time")) + "\n";
            text = text + clsLanguage.getLanguageString("Karan") + ":                " + clsLanguage.getLanguageString((string)jobj.SelectToken("Karan_Ending_Time")) + "\n";
        }
        /// <summary>
        /// Appends day and night hora tables from a two-dimensional string array reply. Rows 1 to
        /// 12 are the day hours and rows 13 to 24 the night hours; row 0 is not read. Column 0 is a
        /// number indexing planets and column 1 is printed as is, so a column 0 of "2" prints the
        /// localized name at planets[2]. The reply needs at least 25 rows, or indexing throws.
        /// </summary>
        private void getHora(ref string text, string jsonbd, string[] planets)
        {
            // The blank lines are added before the status check, so a failed call still leaves
            // them in text.
            text = text + "\n\n";
            string resjob = clsApi.PostApijson("panchang/hora?lang=" +
                                                    clsGen.getselectLangIndex(), jsonbd, "https://api.chartservice.example/", false);
            if (clsApi.chkErrstatus(resjob)[0] == "0") return;
            string[,] htable;
            try
            {
                htable = JsonConvert.DeserializeObject<string[,]>(resjob);
            }
            catch (JsonException)
            {
                return;
            }

            text = text + "🌄 *" + clsLanguage.getLanguageString("Day Hora") + "* 🌄\n";

            for (int half = 1; half <= 12; half++)
            {
                text = text + clsLanguage.getLanguageString(planets[Convert.ToInt32(htable[half, 0])]) + "             " + htable[half, 1] + "\n";
            }

            text = text + "\n\n";

            text = text + "🌙 *" + clsLanguage.getLanguageString("Night Hora") + "* 🌙\n";

            for (int half = 13; half <= 24; half++)
            {
                text = text + clsLanguage.getLanguageString(planets[Convert.ToInt32(htable[half, 0])]) + "             " + htable[half, 1] + "\n";
            }
        }
        /// <summary>
        /// Appends every key/value pair of the ghat reply, both sides localized, in the
        /// dictionary's enumeration order. The two leading newlines are added even when the call
        /// fails.
        /// </summary>
        private void getGhat(ref string text, string jsonbd)
        {
            text = text + "\n\n";
            string resp = clsApi.PostApijson("GhatChakra/getGhat?lang=" +
                                                    clsGen.getselectLangIndex(), jsonbd, "https://api.chartservice.example/", false);
            if (clsApi.chkErrstatus(resp)[0] == "0") return;
            // The reply must be a flat JSON object of strings to deserialize into this dictionary.
            Dictionary<string, string> Keyval = JsonConvert.DeserializeObject<Dictionary<string, string>>(resp);
            text = text + "❄️ *Ghat Chakra* ❄️";
            for (int i = 0; i < Keyval.Count; i++)
                text = text + clsLanguage.getLanguageString(Keyval.ElementAt(i).Key) + ":          " + clsLanguage.getLanguageString(Keyval.ElementAt(i).Value) + "\n";
        }
        /// <summary>
        /// Posts bd as serialized at call time and turns the returned number array into per-planet
        /// dictionaries with getpp. For each planet it prints the name, degree, rashi, nakshatra,
        /// nakshatra lord and sub lord. Every index field must parse to a number within its name
        /// array.
        /// </summary>
        private void getPlanetPosition(ref string text, torsatro bd, string[] planets)
        {
            clsAstroCalc ac = new clsAstroCalc();
            string response = clsApi.PostApijson("Horo/plntseq",
                                                    JsonConvert.SerializeObject(bd), "https://api.chartservice.example/", false);
            if (clsApi.chkErrstatus(response)[0] == "0") return;
            double[] p = JsonConvert.DeserializeObject<double[]>(response);
            List<Dictionary<string, string>> pp = ac.getpp(p, true);

            string[] nak = clsAstroCalc.getNakNamesR();
            string[] rashi = clsAstroCalc.getRashiNames(true);

            text = text + "\n\n";

            text = text + "🌎 *" + clsLanguage.getLanguageString("Planet Positions") + "* 🌎\n";
            for (int i = 0; i < pp.Count; i++)
            {
                Dictionary<string, string> Dir = pp[i];
                // The degree text loses its last three characters, so "12:34:56" would print as
                // "12:34". A degree shorter than three characters makes Substring throw.
                text = text + clsLanguage.getLanguageString(planets[(Int16)Convert.ToInt16(Dir["Planet"])]) + ":    " +
                        Dir["Degree"].Substring(0, Dir["Degree"].Length - 3) + "    ";
                text = text + clsLanguage.getLanguageString(rashi[Convert.ToInt32(Dir["Rashi"])]);
                text = text + "    " + clsLanguage.getLanguageString(nak[Convert.ToInt32(Dir["Nakshatra"])]) +
                "    " + clsLanguage.getLanguageString(planets[Convert.ToInt32(Dir["NakshatraLord"])]) +
                "    " + clsLanguage.getLanguageString(planets[Convert.ToInt32(Dir["SubLord"])]) + "\n";
            }
        }
        /// <summary>
        /// Appends the avakhada section, with fields read by name from the reply. There is no
        /// status check here; only a JSON reader error skips the section, and it does so before the
        /// blank lines are added.
        /// </summary>
        private void getAvakhada(ref string text, string jsonbd)
        {
            string resp = clsApi.PostApijson("AvakhdaChakra/getAvakhda?lang=" + clsGen.getselectLangIndex()
                                           , jsonbd, "https://api.chartservice.example/", false);
            JContainer jc;
            try
            {
                jc = (JContainer)JsonConvert.DeserializeObject(resp);
            }
            catch (JsonReaderException)
            {
                return;
            }
            // Reparsed as an object so SelectToken can fetch fields by name; a missing field
            // yields a null string for the translator.
            JObject jobj = JObject.Parse(jc.ToString());


            text = text + "\n\n";
            text = text + "🌻 *" + clsLanguage.getLanguageString("Avkahda") + "* 🌻\n";
            text = text + clsLanguage.getLanguageString("Varna") + ":                       " + clsLanguage.getLanguageString((string)jobj.SelectToken("Varna")) + "\n";
            text = text + clsLanguage.getLanguageString("Vashya") + ":                     " + clsLanguage.getLanguageString((string)jobj.SelectToken("Vashya")) + "\n";
            text = text + clsLanguage.getLanguageString("Tara") + ":                        " + clsLanguage.getLanguageString((string)jobj.SelectToken("Tara")) + "\n";
            text = text + clsLanguage.getLanguageString("Yoni") + ":                       " + clsLanguage.getLanguageString((string)jobj.SelectToken("Yoni")) + "\n";
            text = text + clsLanguage.getLanguageString("Graha Maitri") + ":            " + clsLanguage.getLanguageString((string)jobj.SelectToken("Graha_Maitri")) + "\n";
            text = text + clsLanguage.getLanguageString("Graha Gana") + ":             " + clsLanguage.getLanguageString((string)jobj.SelectToken("Graha_Gana")) + "\n";
            text = text + clsLanguage.getLanguageString("Bhakoot") + ":                " + clsLanguage.getLanguageString((string)jobj.SelectToken("Bhakoot")) + "\n";
            text = text + clsLanguage.getLanguageString("Nadi") + ":                      " + clsLanguage.getLanguageString((string)jobj.SelectToken("Nadi")) + "\n";
            text = text + clsLanguage.getLanguageString("Yunja") + ":                     " + clsLanguage.getLanguageString((string)jobj.SelectToken("Yunja")) + "\n";
            text = text + clsLanguage.getLanguageString("Hansak") + ":                    " + clsLanguage.getLanguageString((string)jobj.SelectToken("Hansak")) + "\n";
            text = text + clsLanguage.getLanguageString("Alphabet") + ":      " + clsLanguage.getLanguageString((string)jobj.SelectToken("Janam_Alphabet")) + "\n";
            text = text + clsLanguage.getLanguageString("Namakshar Varga") + ":    " + clsLanguage.getLanguageString((string)jobj.SelectToken("Namakshar_Varga")) + "\n";
            text = text + clsLanguage.getLanguageString("Rashi paya") + ":    " + clsLanguage.getLanguageString((string)jobj.SelectToken("Janam_Rashi_paya")) + "\n";
            text = text + clsLanguage.getLanguageString("Nak Paya") + ":      " + clsLanguage.getLanguageString((string)jobj.SelectToken("Janam_Nak_Paya")) + "\n";
            text = text + clsLanguage.getLanguageString("Rashi Lord") + ":   " + clsLanguage.getLanguageString((string)jobj.SelectToken("Janam_Rashi_Lord")) + "\n";
            text = text + clsLanguage.getLanguageString("Nakshatra Charan") + ":    " + clsLanguage.getLanguageString((string)jobj.SelectToken("Janam_Nak_Charan")) + "\n";
            text = text + clsLanguage.getLanguageString("Nak Lord") + ":       " + clsLanguage.getLanguageString((string)jobj.SelectToken("Janam_Nak_Lord")) + "\n";
        }





        /// <summary>
        /// Shares a fixed store link only. It neither completes PopupClosedTask nor closes the
        /// popup.
        /// </summary>
        private void btnShareApp_Clicked(object sender, EventArgs e)
        {
            ShareTest sh = new ShareTest();
            sh.ShareUri("https://play.google.com/store/apps/details?id=com.elsato.kundliChakraPro2021");
        }
    }
}
