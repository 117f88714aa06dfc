/*
 * Shows a popup with the current birth record, its ascendant chart in the configured style and a
 * planet-position table, all read from static clsAstroCalc state when the popup is built. Stepper
 * buttons shift the birth date or time by one unit, post the record to a remote service and, on
 * success, overwrite the shared clsAstroCalc fields, redraw both grids and raise changedata. Notes
 * are posted back only when the record has an id and the network is up. Dragging the frame down
 * more than 75 units pops the top popup.
 */
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using Newtonsoft.Json;
using torsaTro.Models;
using torsaTro.Service;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using Xamarin.Forms.Internals;
using Rg.Plugins.Popup.Pages;

namespace torsaTro.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class popQuickKundli : Rg.Plugins.Popup.Pages.PopupPage
	{
		List<Dictionary<string, string>> lstchart = new List<Dictionary<string, string>>();
		List<Dictionary<string, string>> ppos = new List<Dictionary<string, string>>();
		public EventHandler closePopup;
		NorthChart1 chart;
		PlanetPositions pp;
		torsatro bd;
		/// <summary>
		/// Last downward pan offset seen while a drag is running; the Completed case compares it
		/// against 75.
		/// </summary>
		public double Verticaltransition { get; private set; }
		string lagnaheading = "";
		string Moonheading = "";
		string Planetheading = "";
		public event EventHandler changedata;
		clsAstroCalc astro = new clsAstroCalc();
		public popQuickKundli()
		{
			InitializeComponent();
			bd = clsAstroCalc.currentBirthdta;
			lstchart = clsAstroCalc.lagnachart;
			// The raw planet array is converted to table rows by getpp before it is displayed.
			ppos = astro.getpp(clsAstroCalc.pp, true);
			lagnaheading = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Lagna Chart");
			Moonheading = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Moon Chart");
			Planetheading = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Planet Positions");
			addControls();
		}

		void addControls()
		{
			editornotes.Text = bd.Notes;
			// Parts are joined unpadded, so day 5, month 3, year 1990 at 9, 7, 0 shows as
			// "5/3/1990 9:7:0 Hrs".
			lblname.Text = bd.Name + " " + bd.Date + "/" + bd.Month + "/" + bd.Year + " " + bd.Hour + ":" + bd.Minutes + ":" + bd.Seconds + " Hrs";
			lblplace.Text = bd.Place + " " + bd.Country + " " + bd.Lattitude + "  " + bd.Longitude + "  " + bd.TimeZone;

			// Cleared on every call because ChangeValues calls addControls again to redraw.
			gridLagnaChart.Children.Clear();


			// Only the Northern, South and Bangla styles add a chart; any other style leaves the
			// lagna grid empty.
			if (clsAppSettings.ChartStyle == chartstyle.Northern)
			{
				// The second argument is the first entry's Rashi plus one; for example, Rashi "3"
				// passes 4.
				chart = new NorthChart1(lstchart, Convert.ToInt32(lstchart[0]["Rashi"]) + 1, lagnaheading, false, 275, 300, Tooltype.LagnaChartDetailed, false, false, false);
				var ascDegRashi = Convert.ToInt32(lstchart.FirstOrDefault(x => x["Planets"] == "2")["Rashi"]);
				gridLagnaChart.Children.Add(chart);
			}
			else if (clsAppSettings.ChartStyle == chartstyle.South)
			{
				gridLagnaChart.Children.Add(new SouthChart(lstchart, lagnaheading, Tooltype.lagnachart,false) { HeightRequest = 275, WidthRequest = 300 });
			}
			else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
			{
				gridLagnaChart.Children.Add(new BanglaChart(lstchart, lagnaheading, Tooltype.lagnachart) { HeightRequest = 275, WidthRequest = 300 });
			}

			pp = new PlanetPositions(ppos, Planetheading, false);
			gridPlanetPos.Children.Clear();
			gridPlanetPos.Children.Add(pp);
		}
		private void btnAddSub_Clicked(object sender, EventArgs e)
		{
			Button bt = (Button)sender;
			// Text "-" steps by -1 and any other text by +1, while ClassId chooses the unit in
			// ChangeValues.
			int val = bt.Text == "-" ? -1 : 1;
			ChangeValues(bt.ClassId, val);
		}
		private async void saveNotes_Click(object sender, EventArgs e)
		{
			// A record with no id gets a toast, and nothing is sent.
			if (!String.IsNullOrEmpty(bd.torsatroId))
			{
				if (!String.IsNullOrEmpty(editornotes.Text))
				{
					// The edited notes go into the shared record first, so the posted JSON carries
					// them.
					clsAstroCalc.currentBirthdta.Notes = editornotes.Text;
					bd = clsAstroCalc.currentBirthdta;
					bd.Token = clsGen.Token;
					// With no connection nothing is posted and no message is shown.
					if (clsGen.NetConnected)
					{
						var lstapiStatus = clsApi.webResponsePost(JsonConvert.SerializeObject(bd), "https://api.astro-app.example/bd/saveupdate");
						// The first status element "1" is taken as success.
						if (ApiService.chkErrstatus(lstapiStatus)[0] == "1")
							await DisplayAlert("Saved", "Notes Saved", "Ok");
						else
							await DisplayAlert("Kundli Chakra 2023", "Error While Saving Data", "Ok");
					}
				}
				else
				{

					DependencyService.Get<IToastMessage>().Show("Enter Text to save");
				}
			}
			else
			{
				DependencyService.Get<IToastMessage>().Show("Save torsatro first");
			}
		}

		private void PopupPage_BackgroundClicked(object sender, EventArgs e)
		{
			// Closing is left to whoever subscribed to closePopup.
			if (closePopup != null)
				closePopup(sender, e);
		}


		private async void ChangeValues(string steppertype, int value)
		{
			DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
			// The short delay lets the loading page render before the synchronous post below.
			await Task.Delay(50);
			DateTime dt = new System.DateTime(Convert.ToInt16(bd.Year), Convert.ToInt16(bd.Month),
					Convert.ToInt16(bd.Date), Convert.ToInt16(bd.Hour), Convert.ToInt16(bd.Minutes), Convert.ToInt16(bd.Seconds));
			var d0 = dt;
			bool failed = false;

			// "1" through "5" pick day, month, year, hour and minute; anything else steps seconds.
			// AddMonths clamps the day, so 31 March minus one month gives 28 or 29 February.
			switch (steppertype)
			{
				case "1":
					dt = dt.AddDays(value);
					break;
				case "2":
					dt = dt.AddMonths(value);
					break;
				case "3":
					dt = dt.AddYears(value);
					break;
				case "4":
					dt = dt.AddHours(value);
					break;
				case "5":
					dt = dt.AddMinutes(value);
					break;
				default:
					dt = dt.AddSeconds(value);
					break;
			}
			// bd is written back before the request; if the response below fails, the old time is
			// restored.
			bd.Date = dt.Day.ToString();
			bd.Month = dt.Month.ToString();
			bd.Year = dt.Year.ToString();
			bd.Hour = dt.Hour.ToString();
			bd.Minutes = dt.Minute.ToString();
			bd.Seconds = dt.Second.ToString();
			// Serialized after the update, so both the request and the stored "bd" property carry
			// the new time.
			string bdjson = JsonConvert.SerializeObject(bd);
			string sttuss = clsApi.PostApijson("Horo/getbasicval", bdjson, "https://astro.astro-app.example/", false);

			// Each key read here must be present in the response. A missing key or bad JSON throws
			// before the shared clsAstroCalc state is touched, the old chart stays on screen and the
			// user is told.
			try
			{
				Dictionary<string, string> lstres = JsonConvert.DeserializeObject<Dictionary<string, string>>(sttuss);
				// ppraw is read before any shared field is set, so a bad response leaves
				// clsAstroCalc unchanged.
				ppos = astro.getpp(JsonConvert.DeserializeObject<double[]>(lstres["ppraw"]), true);

				lstchart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(lstres["lagnachartdetailed"]);
				clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(lstres["ppraw"]);
				clsAstroCalc.ppF2 = JsonConvert.DeserializeObject<double[]>(lstres["ppF2"]);
				clsAstroCalc.varga = JsonConvert.DeserializeObject<Int32[,]>(lstres["varga"]);
				clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(lstres["lagnachartdetailed"]);
				clsAstroCalc.currentBirthdta = bd;
				clsAstroCalc.Tithi = Convert.ToInt32(lstres["Tithi"]);
				// Keeps the new record under the application property "bd".
				Application.Current.Properties["bd"] = bdjson;
				addControls();
				if (changedata != null)
					changedata(new object(), new EventArgs());
			}
			catch (Exception)
			{
				// Rolls the record back to the time captured in d0 before the change.
				bd.Date = d0.Day.ToString();
				bd.Month = d0.Month.ToString();
				bd.Year = d0.Year.ToString();
				bd.Hour = d0.Hour.ToString();
				bd.Minutes = d0.Minute.ToString();
				bd.Seconds = d0.Second.ToString();
				failed = true;
			}
			// Runs on success and on failure, so the loading page is always dismissed.
			DependencyService.Get<IActivityIndicator>().HideLoadingPage();
			if (failed)
			{
				await DisplayAlert("Error", "Could not update the chart. Please try again.", "OK");
			}
		}
		private async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
		{
			switch (e.StatusType)
			{
				case GestureStatus.Running:
					// Only downward drags move the frame.
					if (e.TotalY > 0)
					{
						await RecordPlayFrame.TranslateTo(0, e.TotalY, 250);
						Verticaltransition = e.TotalY;
					}
					break;

				case GestureStatus.Completed:
					// If the frame was dragged past 75 units, it slides to 200 and the top popup
					// on the global stack is removed. Otherwise it moves to the reported TotalY.
					if (Verticaltransition > 75)
					{
						await RecordPlayFrame.TranslateTo(0, 200, 100);
						if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
						{
							await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
						}
					}
					else
					{
						await RecordPlayFrame.TranslateTo(0, e.TotalY, 250);
					}
					break;
			}
		}
	}
}
