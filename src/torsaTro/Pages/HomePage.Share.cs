/*
 * Builds plain-text astrology reports and hands them to the platform share sheet, alongside a few
 * navigation and link-sharing handlers for the home page. Each report handler checks connectivity,
 * reads optional header and footer lines from saved preferences, and builds a birth-data object:
 * today at the default place, or the open chart. It then calls getPAnchang, getHora,
 * getPlanetPosition, getAvakhada and getGhat, each of which posts JSON to a remote service and
 * appends localized lines to a string passed by ref. Sections are skipped when the reply fails
 * clsApi.chkErrstatus, or in getAvakhada when it fails to parse. The two panchang handlers
 * complete the task exposed by PopupClosedTask, and loadWt fills static tables on clsWartime from
 * one JSON reply.
 */
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using torsaTro.Popups;
using JALLELIN.Pages.CustomPages;
using JALLELIN.Pages.MessagingPages;
using JALLELIN.Popups;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.ContactService;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
	public partial class HomePage : ContentPage
	{
		/// <summary>
		/// Shares the panchang for today at the default place. The indicator started at the top is
		/// stopped on the offline path and again after sharing finishes.
		/// </summary>
		private async void panchangshare_Tapped(object sender, EventArgs e)
		{
			// The indicator is started before the connectivity check, so the offline branch has to
			// stop it before returning.
			await clsGen.startindicator();
			if(!clsGen.NetConnected)
            {
                clsGen.stopindicator();
                await DisplayAlert("Kundli Chakra 2023", "Internet Required", "OK");
                return;
            }
            string header = "";
            string footer = "";

            
            // Header and footer are optional: with no saved "HeaderFooter" entry both stay empty,
            // and the report begins with the row of sun symbols.
            if (Xamarin.Essentials.Preferences.ContainsKey("HeaderFooter"))
            {
                // The saved value is a flat string-to-string JSON map. The "header" and "footer"
                // keys are always read and must hold text Convert.ToBoolean accepts, such as
                // "True". The line keys are read only when their flag is true, and a missing key
                // makes the indexer throw KeyNotFoundException.
                Dictionary<string, string> ht_ft = JsonConvert.DeserializeObject<Dictionary<string, string>>(Preferences.Get("HeaderFooter", ""));

                // The three header lines are joined with no separator, and only the last gets a
                // newline: hLine1 "A", hLine2 "B" and hLine3 "C" give "ABC\n".
                if (Convert.ToBoolean(ht_ft["header"]))
                {
                    header += ht_ft["hLine1"];
                    header += ht_ft["hLine2"];
                    header += ht_ft["hLine3"] + "\n";
                }

                // The footer gets a leading newline so it starts below the last section; its three
                // lines are likewise joined without separators.
                if (Convert.ToBoolean(ht_ft["footer"]))
                {

                    footer += "\n" + ht_ft["fLine1"];
                    footer += ht_ft["fLine2"];
                    footer += ht_ft["fLine3"];
                }

            }

            // The chart is built from today's date with the time fixed at 5:30:00, zero war-time
            // correction and ayanmasa set to Ayanamsa.ayanNCLahari.
            DateTime dt = DateTime.Now;
            string defaultplace = Preferences.Get("DefaultPlace", "");
            placeList pl = clsGen.GetDefaultPlace();
            // Lattitude and Longitude are made by appending the place record's sign string after
            // its numeric text, value first.
            torsatro bd = new torsatro
            {
                Date = dt.Day.ToString(),
                Month = dt.Month.ToString(),
                Year = dt.Year.ToString(),
                Hour = "5",
                Minutes = "30",
                Seconds = "0",
                ayanmasa = Ayanamsa.ayanNCLahari,
                Lattitude = pl.latitude + pl.latsign,
                Longitude = pl.longitude + pl.longsign,
                TimeZone = pl.Timezone,
                WarTimeHour = 0,
                WarTimeMin = 0,
                WartimeSign = "+",
                Place = pl.placename,
                Country = pl.country,
                City = pl.cityname,
                
            };

            if (bd == null)
            {
                PopupBD pgbd = new PopupBD(2);
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(pgbd);

                if (await pgbd.PopupClosedTask == "Ok")
                {
                    bd = pgbd.bd;
                }
                else
                {
                    return;
                }


            }

            // This JSON is taken before getPAnchang runs, so getHora, getAvakhada and getGhat post
            // the default place even when getPAnchang moves bd to the saved transit place.
            // getPlanetPosition, called after getPAnchang, serializes bd again and so sees any
            // transit place.
            string json_torsatro = JsonConvert.SerializeObject(bd);
         
            // The same planet-name array is used by getHora and getPlanetPosition, which index it
            // with numbers taken from the service replies.
            string[] planets = torsaTro.AstroClasses.clsAstroCalc.getPlanetNames();
            string str=header;
            // The same date text is passed on to getPAnchang, which repeats it as the "At" line
            // inside the panchang section.
            string datetime = clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds);
            str += "🌞🌞🌞🌞🌞🌞🌞🌞\n";
            // The place line starts with a space after the newline and lists City, Place and
            // Country in that order.
            str += datetime + "\n " + bd.City + ", " + bd.Place + ", " + bd.Country + "\n";
            // Sections are appended in this order: panchang, hora, planet positions, avakhada,
            // ghat. Each call extends str in place through ref.
            getPAnchang(ref str, bd, datetime);
            getHora(ref str, json_torsatro, planets);
            getPlanetPosition(ref str, bd, planets);
            getAvakhada(ref str, json_torsatro);
            getGhat(ref str, json_torsatro);
            str += footer;
            ShareTest st = new ShareTest();
            // ShareText is awaited, so the indicator stays up until the share call returns and is
            // stopped below.
            await st.ShareText(str);
           // Completes PopupClosedTask for whoever awaits this page; a second tap finds it
           // completed already.
           taskCompletionSource.TrySetResult(true);

            clsGen.stopindicator();
        }

        /// <summary>
        /// Shares a fixed store link. No connectivity check or indicator is involved.
        /// </summary>
        private async void KCshare_Tapped(object sender, EventArgs e)
        {
            ShareTest st = new ShareTest();
            await st.ShareUri("https://play.google.com/store/apps/details?id=com.elsato.kundliChakraPro");
        }

        private async void updates_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new pgUpdate());
        }

        /// <summary>
        /// res must be a JSON object whose values are themselves JSON text. Each of the four list
        /// values is deserialized a second time into its typed list and stored in a static field on
        /// clsWartime, replacing the previous list. If any of the five keys is missing, the
        /// dictionary indexer throws KeyNotFoundException, and lists assigned before that point
        /// stay replaced.
        /// </summary>
        private void loadWt(string res)
        {
            Dictionary<string, string> wt_dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
            clsWartime.lstCountryDetails = JsonConvert.DeserializeObject<List<Country_Details>>(wt_dic["CountryDetails"]);
            clsWartime.lstcorr = JsonConvert.DeserializeObject<List<Correction>>(wt_dic["CountryCorr"]);
            clsWartime.lstCountryPlaceCorrection = JsonConvert.DeserializeObject<List<Country_Places_Correction>>(wt_dic["PlaceCorr"]);
            clsWartime.lstCountryZoneCorrection = JsonConvert.DeserializeObject<List<Country_zoneCorrection>>(wt_dic["ZoneCorr"]);
            // The "decKey" value is stored as given, with no parsing.
            clsWartime.DecryptKey = wt_dic["decKey"];
        }

        /// <summary>
        /// Callers awaiting this page get the task from taskCompletionSource. Only the two panchang
        /// handlers in this file complete it; btnShareKundli_Clicked does not.
        /// </summary>
        public Task<bool> PopupClosedTask => taskCompletionSource.Task;

        /// <summary>
        /// Shares the open chart, or default birth data when none is open. A false permission
        /// result ends the handler with no message, while being offline shows an alert.
        /// </summary>
        private async void btnShareKundli_Clicked(object sender, EventArgs e)
        {
            if (!await clsGen.checkPermission()) return;
            if (!clsGen.NetConnected)
            {
                await DisplayAlert("Kundli Chakra 2023", "Internet Required", "OK");
                return;
            }
            string header = "";
            string footer = "";

            if (Xamarin.Essentials.Preferences.ContainsKey("HeaderFooter"))
            {
                Dictionary<string, string> ht_ft = JsonConvert.DeserializeObject<Dictionary<string, string>>(Preferences.Get("HeaderFooter", ""));

                if (Convert.ToBoolean(ht_ft["header"]))
                {
                    header += ht_ft["hLine1"];
                    header += ht_ft["hLine2"];
                    header += ht_ft["hLine3"] + "\n";
                }

                if (Convert.ToBoolean(ht_ft["footer"]))
                {

                    footer += "\n" + ht_ft["fLine1"];
                    footer += ht_ft["fLine2"];
                    footer += ht_ft["fLine3"];
                }

            }

            // The chart held by clsAstroCalc is used as is; getdefaultBd supplies one only when it
            // is null.
            torsatro bd = clsAstroCalc.currentBirthdta;
            if (bd == null) bd = clsGen.getdefaultBd();

            // Avakhada and ghat use the person's own place; getPAnchang, which may put the saved
            // transit place on the object it is given, gets a copy, so the open chart keeps its place.
            string json_torsatro = JsonConvert.SerializeObject(bd);
            string[] planets = AstroClasses.clsAstroCalc.getPlanetNames();

            // getDateofBirthString receives the raw string fields of bd, and the same text is
            // reused as the "At" line inside the panchang section.
            string datetime = clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds);
            string str = header;
            str += "🌞🌞🌞🌞🌞🌞🌞🌞\n";
            // Only this report carries the person's name line; the panchang reports go straight to
            // the date line.
            str += bd.Name + "\n";
            str += datetime + "\n " + bd.City + ", " + bd.Place + ", " + bd.Country + "\n";

            // Planet positions are computed from the person's place.
            getPlanetPosition(ref str, bd, planets);
            // getHora is not called in this report, and planet positions come before the panchang,
            // unlike the panchang handlers.
            getPAnchang(ref str, JsonConvert.DeserializeObject<torsatro>(json_torsatro), datetime);
            getAvakhada(ref str, json_torsatro);
            getGhat(ref str, json_torsatro);
            str += footer;
            // The raw birth JSON and the text go to shareKundali. No indicator is started or
            // stopped in this handler.
            shareKundali(json_torsatro, str);
        }

        /// <summary>
        /// Builds the same panchang report as panchangshare_Tapped but starts no indicator, and at
        /// the end hides the loading page through the IActivityIndicator dependency service instead
        /// of clsGen.stopindicator.
        /// </summary>
        private async void btnSharePanchang_Clicked(object sender, EventArgs e)
        {

            if (!clsGen.NetConnected)
            {
                await DisplayAlert("Kundli Chakra 2023", "Internet Required", "OK");
                return;
            }
            string header = "";
            string footer = "";


            if (Xamarin.Essentials.Preferences.ContainsKey("HeaderFooter"))
            {
                Dictionary<string, string> ht_ft = JsonConvert.DeserializeObject<Dictionary<string, string>>(Preferences.Get("HeaderFooter", ""));
                if (Convert.ToBoolean(ht_ft["header"]))
                {
                    header += ht_ft["hLine1"];
                    header += ht_ft["hLine2"];
                    header += ht_ft["hLine3"] + "\n";
                }

                if (Convert.ToBoolean(ht_ft["footer"]))
                {

                    footer += "\n" + ht_ft["fLine1"];
                    footer += ht_ft["fLine2"];
                    footer += ht_ft["fLine3"];
                }

            }

            DateTime dt = DateTime.Now;
            string defaultplace = Preferences.Get("DefaultPlace", "");
            placeList pl = clsGen.GetDefaultPlace();
            torsatro bd = new torsatro
            {
                Date = dt.Day.ToString(),
                Month = dt.Month.ToString(),
                Year = dt.Year.ToString(),
                Hour = "5",
                Minutes = "30",
                Seconds = "0",
                ayanmasa = Ayanamsa.ayanNCLahari,
                Lattitude = pl.latitude + pl.latsign,
                Longitude = pl.longitude + pl.longsign,
                TimeZone = pl.Timezone,
                WarTimeHour = 0,
                WarTimeMin = 0,
                WartimeSign = "+",
                Place = pl.placename,
                Country = pl.country,
                City = pl.cityname,

            };

            if (bd == null)
            {
                PopupBD pgbd = new PopupBD(2);
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(pgbd);

                if (await pgbd.PopupClosedTask == "Ok")
                {
                    bd = pgbd.bd;
                }
                else
                {
                    return;
                }


            }

            // As in panchangshare_Tapped, this JSON is taken before getPAnchang can change bd, so
            // hora, avakhada and ghat use the default place.
            string json_torsatro = JsonConvert.SerializeObject(bd);

            string[] planets = torsaTro.AstroClasses.clsAstroCalc.getPlanetNames();
            string str = header;

            string datetime = clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds);
            str += "🌞🌞🌞🌞🌞🌞🌞🌞\n";
            str += datetime + "\n " + bd.City + ", " + bd.Place + ", " + bd.Country + "\n";



            getPAnchang(ref str, bd, datetime);
            getHora(ref str, json_torsatro, planets);
            getPlanetPosition(ref str, bd, planets);
            getAvakhada(ref str, json_torsatro);
            getGhat(ref str, json_torsatro);
            str += footer;

           ShareTest st = new ShareTest();
           st.ShareText(str);
            // Same as above: PopupClosedTask is completed once; later taps leave it so.
            taskCompletionSource.TrySetResult(true);
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }




        //==============================================
        //PANCHANG
        //================================================
        #region panchang
        private void getPAnchang(ref string text, torsatro bd, string datetime)
        {

            // The request body is serialized here, before the transit override, so the panchang
            // reply is for the place bd had on entry. The override only affects what the caller
            // does with bd afterwards.
            string json_torsatro = JsonConvert.SerializeObject(bd);
            // When a "TransitPlace" preference exists, bd's coordinates, place names, time zone
            // and war-time fields are overwritten from it, and the caller's object sees these
            // changes.
            if (Preferences.ContainsKey("TransitPlace"))
            {
                placeList pl = JsonConvert.DeserializeObject<placeList>(Preferences.Get("TransitPlace", ""));
                bd.Lattitude = pl.latitude + pl.latsign;
                bd.Longitude = pl.longitude + pl.longsign;
                bd.Place = pl.placename;
                bd.Country = pl.country;
                bd.TimeZone = pl.Timezone;
                bd.City = pl.cityname;
                bd.WartimeSign = pl.wtSign;
                bd.WarTimeHour = pl.wtHour;
                bd.WarTimeMin = pl.wtMinute;
            }

            string s = clsApi.PostApijson("panchang/getPanchangDetails?lang=" + clsGen.getselectLangIndex().ToString(), json_torsatro, "https://astro-api.example/", false);
            // When chkErrstatus returns "0" as its first element, the whole section is omitted,
            // heading included, because nothing has been appended yet.
            if (clsApi.chkErrstatus(s)[0] == "0") return;

            JContainer jc;
            // A reply that is not valid JSON also drops the section. Only JsonReaderException is
            // caught here.
            try
            {
                jc = (JContainer)JsonConvert.DeserializeObject(s);
            }
            catch(JsonReaderException ex)
            {
                return;
            }
            

            // The container is turned back into text and parsed as a JObject so SelectToken can
            // read fields by name. A missing field gives null, which is passed on to
            // getLanguageString.
            JObject jObj = JObject.Parse(jc.ToString());
            // Each row passes both the label and the service value through
            // clsLanguage.getLanguageString; the dashes and spaces only pad the plain text.
            text += "\n------------ *" + clsLanguage.getLanguageString("Panchang").ToString() + "* -----------\n";
            text += clsLanguage.getLanguageString("Vikram Samvat").ToString() + "----------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Vikram_Samvat")) + "\n";
            text += clsLanguage.getLanguageString("Saka Samvat").ToString() + "------------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Saka_Samvat")) + "\n";
            text += clsLanguage.getLanguageString("Month").ToString() + "------------------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Month")) + "\n";
            text += clsLanguage.getLanguageString("Paksha").ToString() + "-----------------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Paksha")) + "\n";
            text += "\n🌺 At " + datetime + " \n";
            text += clsLanguage.getLanguageString("Sun").ToString() + "------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Sun_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Moon").ToString() + "------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Moon_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Tithi").ToString() + "------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Tithi_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Nakshatra").ToString() + "------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Nak_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Yoga").ToString() + "------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Yoga_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Karan").ToString() + ":               " + clsLanguage.getLanguageString((String)jObj.SelectToken("Karan_At_Birth")) + "\n";
            // Sunrise_Time is appended as received, without going through getLanguageString like
            // the other values.
            text += "\n🌞 At Sunrise " + (String)jObj.SelectToken("Sunrise_Time") + "\n";
            text += clsLanguage.getLanguageString("Sun").ToString() + "------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Sun_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Moon").ToString() + "------------" + clsLanguage.getLanguageString((String)jObj.SelectToken("Moon_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Tithi").ToString() + ":                 " + clsLanguage.getLanguageString((String)jObj.SelectToken("Tithi_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Nakshatra").ToString() + ":               " + clsLanguage.getLanguageString((String)jObj.SelectToken("Nak_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Yoga").ToString() + ":                  " + clsLanguage.getLanguageString((String)jObj.SelectToken("Yoga_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Karan").ToString() + ":                " + clsLanguage.getLanguageString((String)jObj.SelectToken("Karan_At_Sunrise")) + "\n";
            text += "\n⏱ " + clsLanguage.getLanguageString("Ending Time") + "  \n";
            text += clsLanguage.getLanguageString("Tithi").ToString() + ":                " + clsLanguage.getLanguageString((String)jObj.SelectToken("Titi_Endign_Time")) + "\n";
            text += clsLanguage.getLanguageString("Nakshatra").ToString() + ":               " + clsLanguage.getLanguageString((String)jObj.SelectToken("Nak_Ending_Time")) + "\n";
            text += clsLanguage.getLanguageString("Yoga").ToString() + ":                 " + clsLanguage.getLanguageString((String)jObj.SelectToken("Yoga_Ending_Time")) + "\n";
            text += clsLanguage.getLanguageString("Karan").ToString() + ":                " + clsLanguage.getLanguageString((String)jObj.SelectToken("Karan_Ending_Time")) + "\n";


        }

        /// <summary>
        /// Expects a 2-D array with at least 25 rows. Row 0 is never read, rows 1–12 are the day
        /// hora and rows 13–24 the night hora. Column 0 is a planet index into planets, and column
        /// 1 is the time text. An error reply leaves the hora out, as in getGhat.
        /// </summary>
        private void getHora(ref string text, string jsonbd, string[] planets)
        {
            // The blank lines are appended before the request, so an error reply still leaves them
            // in the text.
            text += "\n\n";
            string s = clsApi.PostApijson("panchang/hora?lang=" + clsGen.getselectLangIndex().ToString(), jsonbd, "https://astro-api.example/", false);
            if (clsApi.chkErrstatus(s)[0] == "0") return;
            // The reply is read as a rectangular string array. For example, row ["3", t] prints
            // planets[3] through getLanguageString, then the text t.
            String[,] rows = Newtonsoft.Json.JsonConvert.DeserializeObject<String[,]>(s);
            text += "🌄 *" + clsLanguage.getLanguageString("Day Hora").ToString() + "* 🌄\n";

            for (int i = 1; i <= 12; i++)
            {
                // Convert.ToInt32 turns the column-0 text into the index; text that is not a
                // number throws FormatException.
                text += clsLanguage.getLanguageString(planets[Convert.ToInt32(rows[i, 0])]) + "             " + rows[i, 1] + "\n";
            }
            text += "\n\n";
            text += "🌙 *" + clsLanguage.getLanguageString("Night Hora").ToString() + "* 🌙\n";
            for (int i = 13; i <= 24; i++)
            {
                text += clsLanguage.getLanguageString(planets[Convert.ToInt32(rows[i, 0])]) + "             " + rows[i, 1] + "\n";
            }
        }

        /// <summary>
        /// Appends two blank lines and then, unless the reply is an error, a heading followed by
        /// one line per pair of the reply's flat string map. Pairs come in the dictionary's
        /// enumeration order, and both key and value go through getLanguageString.
        /// </summary>
        private void getGhat(ref string text, string jsonbd)
        {
            text += "\n\n";
            string s = clsApi.PostApijson("GhatChakra/getGhat?lang=" + clsGen.getselectLangIndex().ToString(), jsonbd, "https://astro-api.example/", false);
            if (clsApi.chkErrstatus(s)[0] == "0") return;
            // The heading has no trailing newline, so the first pair is printed on the same line
            // as the heading.
            text += "❄\uFE0F *Ghat Chakra* ❄\uFE0F";
            Dictionary<String, String> pp = JsonConvert.DeserializeObject<Dictionary<String, String>>(s);

            for (int i = 0; i < pp.Count; i++)
            {
                text += clsLanguage.getLanguageString(pp.ElementAt(i).Key) + ":          " + clsLanguage.getLanguageString(pp.ElementAt(i).Value) + "\n";
            }
        }

        /// <summary>
        /// Posts bd to the plntseq endpoint, which takes no lang parameter, and gets back an array
        /// of doubles. clsAstroCalc.getpp turns this into one dictionary per planet, whose numeric
        /// fields index the planet, rashi and nakshatra name arrays.
        /// </summary>
        private void getPlanetPosition(ref string text, torsatro bd, string[] planets)
        {
            clsAstroCalc ac = new clsAstroCalc();
            // bd is serialized at call time, so in the panchang handlers it reflects any transit
            // place getPAnchang applied.
            string s = clsApi.PostApijson("Horo/plntseq", JsonConvert.SerializeObject(bd), "https://astro-api.example/", false);
            if (clsApi.chkErrstatus(s)[0] == "0") return;
            double[] pseq = JsonConvert.DeserializeObject<double[]>(s);


            List<Dictionary<String, String>> lst = ac.getpp(pseq,true);
            String[] nak_names = clsAstroCalc.getNakNamesR();
            string[] rashi_names = clsAstroCalc.getRashiNames(true);
            text += "\n\n";




            text += "🌎 *" + clsLanguage.getLanguageString("Planet Positions").ToString() + "* 🌎\n";
            for (int i = 0; i < lst.Count; i++)
            {
                Dictionary<String, String> pp = lst[i];
                // The last three characters of Degree are dropped, so "15:20:45" becomes "15:20".
                // A Degree shorter than three characters makes Substring throw
                // ArgumentOutOfRangeException.
                text += clsLanguage.getLanguageString(planets[(Int16)Convert.ToInt16(pp["Planet"])]) + ":    " + pp["Degree"].Substring(0, pp["Degree"].Length - 3) + "    " + clsLanguage.getLanguageString(rashi_names[Convert.ToInt32(pp["Rashi"])]);
                text += "    " + clsLanguage.getLanguageString(nak_names[Convert.ToInt32(pp["Nakshatra"])]) + "    " + clsLanguage.getLanguageString(planets[Convert.ToInt32(pp["NakshatraLord"])]) + "    " + clsLanguage.getLanguageString(planets[Convert.ToInt32(pp["SubLord"])]) + "\n";
            }
        }

        /// <summary>
        /// The reply is not passed through chkErrstatus here. Only a JsonReaderException skips the
        /// section, so any reply that parses gets formatted, with missing fields giving null
        /// values.
        /// </summary>
        private void getAvakhada(ref string text, string jsonbd)
        {
            string s = clsApi.PostApijson("AvakhdaChakra/getAvakhda?lang=" + clsGen.getselectLangIndex().ToString(), jsonbd, "https://astro-api.example/", false);
            JContainer jc;
            try
            {
                jc = (JContainer)JsonConvert.DeserializeObject(s);
            }
            catch(JsonReaderException ex)
            {
                return;
            }
            // The blank lines and heading are appended only after parsing succeeds, so a skipped
            // section leaves nothing in the text.
            JObject jObj = JObject.Parse(jc.ToString());
            text += "\n\n";
            text += "🌻 *" + clsLanguage.getLanguageString("Avkahda").ToString() + "* 🌻\n";
            text += clsLanguage.getLanguageString("Varna").ToString() + ":                       " + clsLanguage.getLanguageString((String)jObj.SelectToken("Varna")) + "\n";
            text += clsLanguage.getLanguageString("Vashya").ToString() + ":                     " + clsLanguage.getLanguageString((String)jObj.SelectToken("Vashya")) + "\n";
            text += clsLanguage.getLanguageString("Tara").ToString() + ":                        " + clsLanguage.getLanguageString((String)jObj.SelectToken("Tara")) + "\n";
            text += clsLanguage.getLanguageString("Yoni").ToString() + ":                       " + clsLanguage.getLanguageString((String)jObj.SelectToken("Yoni")) + "\n";
            text += clsLanguage.getLanguageString("Graha Maitri").ToString() + ":            " + clsLanguage.getLanguageString((String)jObj.SelectToken("Graha_Maitri")) + "\n";
            text += clsLanguage.getLanguageString("Graha Gana").ToString() + ":             " + clsLanguage.getLanguageString((String)jObj.SelectToken("Graha_Gana")) + "\n";
            text += clsLanguage.getLanguageString("Bhakoot").ToString() + ":                " + clsLanguage.getLanguageString((String)jObj.SelectToken("Bhakoot")) + "\n";
            text += clsLanguage.getLanguageString("Nadi").ToString() + ":                      " + clsLanguage.getLanguageString((String)jObj.SelectToken("Nadi")) + "\n";
            text += clsLanguage.getLanguageString("Yunja").ToString() + ":                     " + clsLanguage.getLanguageString((String)jObj.SelectToken("Yunja")) + "\n";
            text += clsLanguage.getLanguageString("Hansak").ToString() + ":                    " + clsLanguage.getLanguageString((String)jObj.SelectToken("Hansak")) + "\n";
            text += clsLanguage.getLanguageString("Alphabet").ToString() + ":      " + clsLanguage.getLanguageString((String)jObj.SelectToken("Janam_Alphabet")) + "\n";
            text += clsLanguage.getLanguageString("Namakshar Varga").ToString() + ":    " + clsLanguage.getLanguageString((String)jObj.SelectToken("Namakshar_Varga")) + "\n";
            text += clsLanguage.getLanguageString("Rashi paya").ToString() + ":    " + clsLanguage.getLanguageString((String)jObj.SelectToken("Janam_Rashi_paya")) + "\n";
            text += clsLanguage.getLanguageString("Nak Paya").ToString() + ":      " + clsLanguage.getLanguageString((String)jObj.SelectToken("Janam_Nak_Paya")) + "\n";
            text += clsLanguage.getLanguageString("Rashi Lord").ToString() + ":   " + clsLanguage.getLanguageString((String)jObj.SelectToken("Janam_Rashi_Lord")) + "\n";
            text += clsLanguage.getLanguageString("Nakshatra Charan").ToString() + ":    " + clsLanguage.getLanguageString((String)jObj.SelectToken("Janam_Nak_Charan")) + "\n";
            text += clsLanguage.getLanguageString("Nak Lord").ToString() + ":       " + clsLanguage.getLanguageString((String)jObj.SelectToken("Janam_Nak_Lord")) + "\n";
        }

        #endregion

        /// <summary>
        /// Shows popupSignName as an Rg popup over the page; the handler finishes once the push
        /// completes.
        /// </summary>
        private async void NameRashi_Tapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new popupSignName());
        }

        private async void tapSharechart_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TabMessaging());
        }

        /// <summary>
        /// Shares the same fixed store link as KCshare_Tapped.
        /// </summary>
        private async void btnShareApp_Clicked(object sender, EventArgs e)
        {
            ShareTest st = new ShareTest();
            await st.ShareUri("https://play.google.com/store/apps/details?id=com.elsato.kundliChakraPro");
        }
    }
}
