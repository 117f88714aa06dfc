/*
 * Builds a transit page that shows transit charts and planet positions. On the first appearance it
 * builds a torsatro request from the stored birth details, or from the current time and fixed
 * defaults, and stamps the transit place from clsGen.getTransitPlace on it. It posts the request
 * as JSON through getResult and decodes the reply, whose values are themselves JSON strings, into
 * chart lists and a position array. Two charts in the configured style go into gridTransitonLagna
 * and gridTransit, and a positions table goes into stkTransitPP. The shared clsAstroCalc.pp must
 * already be set, or the page closes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Supremes;
using Supremes.Nodes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;

namespace torsaTro {

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TransitPage : ContentPage {

		public bool blnopenDirect;
		/// <summary>
		/// Holds the outer reply dictionary after a successful decode; each value is a JSON string
		/// that is parsed a second time.
		/// </summary>
		private Dictionary<string, string> lst = new Dictionary<string, string>();
		private bool appear = false;
		private torsatro bd = new torsatro();

		AstroClasses.clsAstroCalc astro = new AstroClasses.clsAstroCalc();
		private bdshort numero = new bdshort();
		private clsLanguage lang = new clsLanguage();

		public TransitPage() {
			InitializeComponent();
			lblheading.Text = clsLanguage.getLanguageString("Transit on Lagna");
			lang.LoadLanguage(mainGrid);
		}

		/// <summary>
		/// Entry i fills grid row i+1, columns 1 to 7; the Rashi, SignLord and SubLord values need
		/// at least three characters or Substring throws. The parameter hides the lst field.
		/// </summary>
		private void loadppres(List<Dictionary<string, string>> lst) {
			for(int i = 0; i < lst.Count; i++) {
				Dictionary<string, string> ppi = lst[i];
				setLabel(ppi["Rashi"].Substring(0, 3), i + 1, 1);
				setLabel(ppi["Degree"], i + 1, 2);
				setLabel(ppi["SignLord"].Substring(0, 3), i + 1, 3, true);
				setLabel(ppi["Nakshatra"] + "-" + ppi["Pad"], i + 1, 4);
				setLabel(ppi["NakshatraLord"], i + 1, 5, true);
				setLabel(ppi["SubLord"].Substring(0, 3).ToUpper(), i + 1, 6, true);
				setLabel(ppi["SubSubLord"], i + 1, 7, true);
			}
		}

		public void ClickShare() {
		}

		/// <summary>
		/// The text is translated, but the colour lookup uses the untranslated str, so planet names
		/// must match clsGen.getPlanetColor's keys in their original form.
		/// </summary>
		private void setLabel(string str, int row, int col, bool addcolor = false) {
			Label lbl = new Label {
				HorizontalTextAlignment = TextAlignment.Center,
				Text = clsLanguage.getLanguageString(str)
			};
			if(addcolor) {
				lbl.TextColor = clsGen.getPlanetColor(str);
			}

			Grid.SetRow(lbl, row);
			Grid.SetColumn(lbl, col);

		}

		

		/// <summary>
		/// Serializes the request with Json.NET and returns the raw reply text; the call is
		/// synchronous, so Appearing waits on it before parsing.
		/// </summary>
		private string getResult(torsatro bd) {
			string nwo = JsonConvert.SerializeObject(bd);
			return clsApi.PostApijson("Horo/getTransitPage", nwo, "https://horoscope-api.example/", false);

		}
		
		private void TapGestureRecognizer_Tapped(object sender, EventArgs e) {
		}

		/// <summary>
		/// Being async void, callers cannot await the 100 ms delay; control returns to them at the
		/// await.
		/// </summary>
		public async void startindicator() {
			DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
			await Task.Delay(100);
		}

		async private void ContentPage_Appearing(object sender, EventArgs e) {

			await clsGen.startindicator();
			// Without birth positions nothing can be charted, so the page alerts, pops itself and
			// hides the indicator before leaving.
			if(clsAstroCalc.pp == null) {
				await DisplayAlert("Kundli Chakra 2023", "Submit Birthdetails First", "Return");
				await Navigation.PopAsync();
				DependencyService.Get<IActivityIndicator>().HideLoadingPage();
				clsGen.stopindicator();
				return;
			}

			var today = DateTime.Now;
			// Appearing fires each time the page is shown again; this flag stops the charts from
			// being requested and added a second time.
			if(!appear) {
				torsatro bd_transit = null;
				// Stored details keep their own transit time when present; the current time is
				// filled in only when TransitDate is empty.
				if(clsGen.CheckPropertiesContains("bd")) {
					bd_transit = JsonConvert.DeserializeObject<torsatro>(Xamarin.Forms.Application.Current.Properties["bd"].ToString());
					if(String.IsNullOrEmpty(bd_transit.TransitDate)) {
						bd_transit.TransitDate = today.Day.ToString();
						bd_transit.TransitMonth = today.Month.ToString();
						bd_transit.TransitYear = today.Year.ToString();
						bd_transit.TransitHour = today.Hour.ToString();
						bd_transit.TransitMinutes = today.Minute.ToString();
						bd_transit.TransitSeconds = today.Second.ToString();
					}
				} else {
					// With no stored details, the current time serves as both the birth and the
					// transit moment, together with fixed place, zone and war-time values.
					bd_transit = new torsatro();
					bd_transit.Date = today.Day.ToString();
					bd_transit.Month = today.Month.ToString();
					bd_transit.Year = today.Year.ToString();
					bd_transit.Hour = today.Hour.ToString();
					bd_transit.Minutes = today.Minute.ToString();
					bd_transit.Seconds = today.Second.ToString();

					bd_transit.Lattitude = "28.40N";
					bd_transit.Longitude = "77.13E";
					bd_transit.TimeZone = "5.30";
					bd_transit.ayanmasa = clsAppSettings.Ayanamsha;
					bd_transit.rahuketu = clsAppSettings.rahuketu;
					bd_transit.WarTimeHour = 0;
					bd_transit.WarTimeMin = 0;
					bd_transit.WartimeSign = "0";

					bd_transit.TransitDate = today.Day.ToString();
					bd_transit.TransitMonth = today.Month.ToString();
					bd_transit.TransitYear = today.Year.ToString();
					bd_transit.TransitHour = today.Hour.ToString();
					bd_transit.TransitMinutes = today.Minute.ToString();
				}

				// The transit place is applied to both branches; the birth TimeZone stays the birth's.
				placeList p = clsGen.getTransitPlace();
				// Each coordinate string is the number followed by its hemisphere sign, joined by
				// plain concatenation.
				bd_transit.TransitLongitude = p.longitude + p.longsign;
				bd_transit.TransitLattitude = p.latitude + p.latsign;
				bd_transit.TransitCity = p.cityname;
				bd_transit.TransitCountry = p.country;
				bd_transit.TransitTimeZone = p.Timezone;

				string birth_details_str = clsLanguage.getDateofBirthString(bd_transit.TransitDate,
					bd_transit.TransitMonth,
					bd_transit.TransitYear,
					bd_transit.TransitHour,
					bd_transit.TransitMinutes,
					bd_transit.TransitSeconds);

				string result = getResult(bd_transit);
				try {

					// Every step here can throw on a malformed reply or a missing key; the catch
					// below handles all of them.
					lst = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
					var lstlagnanatal = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(lst["TransitLagnaChart"]);
					var transitpp = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(lst["lagnachartdetailed"]);
					var transitPlanetpositions = JsonConvert.DeserializeObject<double[]>(lst["TransitPlanetPostitions"]);

					// transitPlanetpositions comes straight from the reply's position array and
					// becomes the rows of the PlanetPositions table.
					var lstpp = astro.getpp(transitPlanetpositions, true);

					string headingtransit = clsLanguage.getLanguageString("Transit Chart");

					string headingtransitonlagnabirth = clsLanguage.getLanguageString("Transit on Birth Lagna");
					if(clsAstroCalc.pp != null) {
						var lstppbirth = astro.getpp(clsAstroCalc.pp, true);

						if(lstppbirth != null) {
							// For example, Rashi "3" picks rashiLongEng[3], and the heading ends
							// with its translated name, then the Degree text and a closing
							// bracket.
							headingtransitonlagnabirth += " (" + clsLanguage.getLanguageString("Asc") + " " +
								clsLanguage.getLanguageString(clsAstroCalc.rashiLongEng[Convert.ToInt16(lstppbirth[0]["Rashi"])]) + " " + lstppbirth[0]["Degree"] + " )";
						}
					}

					// On the birth lagna the birth ascendant stands in for the transit one.
					var lstonlagna = new List<Dictionary<string, string>>(lstlagnanatal);
					// Copying first keeps lstlagnanatal unchanged for the second chart; only entry
					// 0 is swapped, for the first entry of lagnachartdetailed.
					lstonlagna[0] = transitpp[0];

					string planetTransitsHdr = clsLanguage.getLanguageString("Transit") + " " + clsLanguage.getLanguageString("Planet Positions") + " (" + birth_details_str + ")";

					if(clsAppSettings.ChartStyle == chartstyle.Northern) {
						// The first chart is oriented on the birth ascendant's rashi (lagnachartdetailed
						// is the birth chart); the second on the transit ascendant's. Both receive that
						// value plus one.
						int rashino = Convert.ToInt32(transitpp[0]["Rashi"]);
						int rashi_index = lstlagnanatal.IndexOf(lstlagnanatal.FirstOrDefault(X => X["Rashi"] == rashino.ToString()));

						// For example, a Rashi of "4" passes 5 to NorthChart1.
						gridTransitonLagna.Children.Add(new NorthChart1(lstonlagna, rashino + 1, headingtransitonlagnabirth, false));
						gridTransit.Children.Add(new NorthChart1(lstlagnanatal, Convert.ToInt32(lstlagnanatal[0]["Rashi"]) + 1, headingtransit, false));

					} else if(clsAppSettings.ChartStyle == chartstyle.South) {

						gridTransitonLagna.Children.Add(new SouthChart(lstonlagna, headingtransitonlagnabirth, Tooltype.lagnachart));
						gridTransit.Children.Add(new SouthChart(lstlagnanatal, headingtransit, Tooltype.lagnachart));

					} else if(clsAppSettings.ChartStyle == chartstyle.Bangla) {

						gridTransitonLagna.Children.Add(new BanglaChart(lstonlagna, headingtransitonlagnabirth, Tooltype.lagnachart));
						gridTransit.Children.Add(new BanglaChart(lstlagnanatal, headingtransit, Tooltype.lagnachart));
					}

					stkTransitPP.Children.Add(new PlanetPositions(lstpp, planetTransitsHdr, true));
					appear = true;
				} catch(Exception ex) {
					DependencyService.Get<IToastMessage>().Show("Error While Generating Charts");
				}
			}

			// Reached after both success and failure; the early return above stops the indicator
			// on its own.
			clsGen.stopindicator();
		}

		private void imgHome_Tapped(object sender, EventArgs e) {
			// The pop is not awaited, so the handler returns before navigation ends.
			Navigation.PopAsync();
		}
	}
}
