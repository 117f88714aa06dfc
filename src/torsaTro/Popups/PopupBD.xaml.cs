/*
 * Collects a person's birth details in a popup and turns them into chart values that other pages
 * read from the static clsAstroCalc fields. The form starts from a record chosen elsewhere, from
 * the shared "bd" entry in Application.Current.Properties, or from the current time and the
 * default place. When the user presses Ok, submitBd checks the form through setBdValues. It then
 * loads the computed values from a Preferences entry keyed by the birth fields, or, when there is
 * no such entry, fetches them through getStartupVals and stores them under that key. Next it opens
 * or refreshes the page chosen by popupPage and completes PopupClosedTask. The Save path adds the
 * record to the "BDLIST" and "Recentopen" preferences and, when the device is online, posts it to
 * the server.
 */
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using torsaTro.Pages;
using torsaTro.Pages.LalKitab;
using Newtonsoft.Json;
using Plugin.Media;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Popups
{
	public partial class PopupBD : Rg.Plugins.Popup.Pages.PopupPage
	{
		// popupPage says where the chart opens after Ok (0 horoscopePage, 3 and 4 PredictionCarosl,
		// 1 kund, 5 lalKitabtabbed, 6 pgLalkitabVarshphal, 7 pgGrahParibhasha; 8, 11 and 12 keep
		// the values only).
		int popupPage;
		/// <summary>
		/// Passed as selectedpage when an already open horoscopePage, PredictionCarosl,
		/// lalKitabtabbed or Dasha Phal tab is refreshed instead of a new one being pushed.
		/// </summary>
		public int horoscopeIndex;
		/// <summary>
		/// The record the form reads from and writes into. Choosing a recent item makes it point at
		/// that list entry, so a later setBdValues writes into the entry itself.
		/// </summary>
		public torsatro bd = new torsatro();
		public bool blnSecondPerson;
		/// <summary>
		/// Holds the raw API response only when popupPage is 11. In that case the clsAstroCalc
		/// fields and the cache are left untouched.
		/// </summary>
		public string JsoncResult;
		/// <summary>
		/// Reloaded from the "Recentopen" preference every time the popup appears. Saving inserts
		/// new records at index 0.
		/// </summary>
		List<torsatro> lstRecent = new List<torsatro>();
		/// <summary>
		/// Completed at most once per showing. Every close path uses TrySetResult or a guarded
		/// SetResult, so a second completion does not throw.
		/// </summary>
		TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();
		// "Ok" after a submit, "Place" or "Open" when a page was opened to choose from, "Cancel".
		public Task<string> PopupClosedTask { get { return taskCompletionSource.Task; } }

		/// <summary>
		/// Shows the popup and returns how it closed. Search Place closes it to open the place page:
		/// it shows again once page, the one it was shown over, appears again, with what was typed
		/// and the place chosen, until it closes otherwise.
		/// </summary>
		public async Task<string> ShowUntilClosed(Page page)
		{
			// Each pass pushes the popup once. Any result other than "Place" ends the loop and is
			// returned to the caller.
			while (true)
			{
				await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(this, true);
				string result = await PopupClosedTask;
				if (result != "Place")
					return result;
				// Waits until the page below appears again, which happens when the place page is
				// popped, before the popup is pushed again.
				var back = new TaskCompletionSource<bool>();
				EventHandler appeared = null;
				// The handler removes itself before it sets the result, so it fires once and does
				// not pile up on page across repeated place searches.
				appeared = (s, e) => { page.Appearing -= appeared; back.TrySetResult(true); };
				page.Appearing += appeared;
				await back.Task;
			}
		}

		/// <summary>
		/// popupPage is fixed here and is only read again in submitBd and getStartupVals.
		/// </summary>
		public PopupBD(int popupPage)
		{
			InitializeComponent();
			this.popupPage = popupPage;
			// The hour items 0 to 23 and the minute items 0 to 59 are added in order, so a
			// SelectedIndex equals the value it shows. setEntryValues and setBdValues depend on
			// that equality.
			for (int i = 0; i < 24; i++)
			{
				pkrWtHours.Items.Add(i.ToString());
			}
			for (int i = 0; i < 60; i++)
			{
				pkrWtMin.Items.Add(i.ToString());
			}
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			// The same popup may be pushed again (matchMakingBD), so each showing gets a new result.
			if (taskCompletionSource.Task.IsCompleted)
			{
				taskCompletionSource = new TaskCompletionSource<string>();
			}
			// bd is public and can be replaced by a caller, so a null value is turned into an
			// empty record before its fields are read.
			if (bd == null)
			{
				bd = new torsatro();
			}
			// A record chosen on openTorsatro or a place chosen on searchplace is taken once.
			if (Application.Current.Properties.ContainsKey("SelectedTorsaTro"))
			{
				// The stored entry is removed after it is read, so the chosen record fills the
				// form only on the showing that follows the choice.
				bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["SelectedTorsaTro"].ToString());
				Application.Current.Properties.Remove("SelectedTorsaTro");
			}
			// A new popup starts from the birth data in use (the chart's, or what was typed before
			// a place search), else from now and the default place.
			if (bd.Year == null && Application.Current.Properties.ContainsKey("bd"))
			{
				bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
			}
			// A null Year marks a record that has no birth data yet.
			if (bd.Year == null)
			{
				setDefaultValues();
			}
			// The place is applied after the defaults and after the stored data, so a place picked
			// on searchplace overrides the place of whichever record was loaded.
			if (Application.Current.Properties.ContainsKey("selectedPlace"))
			{
				setPlace((placeList)Application.Current.Properties["selectedPlace"]);
				Application.Current.Properties.Remove("selectedPlace");
			}
			setEntryValues();
			try
			{
				// A missing key reads as "[]" and gives an empty list. A stored "null"
				// deserialises to null and is replaced by an empty list. Malformed JSON is handled
				// by the catch.
				lstRecent = JsonConvert.DeserializeObject<List<torsatro>>(Preferences.Get("Recentopen", "[]")) ?? new List<torsatro>();
			}
			catch (Exception)
			{
				lstRecent = new List<torsatro>();
			}
			// The same list instance is reassigned, so the source is cleared first to make the
			// ListView redraw.
			lstviewRecent.ItemsSource = null;
			lstviewRecent.ItemsSource = lstRecent;
		}
		/// <summary>
		/// Now for the date and time; the default place saved from searchplace, else Delhi.
		/// </summary>
		void setDefaultValues()
		{
			// The values are stored as unpadded strings. For example, 9:05 becomes Hour "9" and
			// Minutes "5", which is also the form the cache key in submitBd uses.
			DateTime dt = DateTime.Now;
			bd.Date = dt.Day.ToString();
			bd.Month = dt.Month.ToString();
			bd.Year = dt.Year.ToString();
			bd.Hour = dt.Hour.ToString();
			bd.Minutes = dt.Minute.ToString();
			bd.Seconds = dt.Second.ToString();
			// The defaults also reset the summer time correction to "+" with indexes 0 and 0.
			bd.gender = "Male";
			bd.WartimeSign = "+";
			setPlace(clsGen.GetDefaultPlace());
		}
		void setPlace(placeList pd)
		{
			bd.Place = pd.placename;
			bd.City = pd.cityname;
			bd.Country = pd.country;
			// The coordinate is stored as the number followed by its hemisphere sign. For example,
			// "12.50" with "N" becomes "12.50N".
			bd.Lattitude = pd.latitude + pd.latsign;
			bd.Longitude = pd.longitude + pd.longsign;
			bd.TimeZone = pd.Timezone;
			bd.Zone = pd.zone + pd.zonesign;
		}
		void setEntryValues()
		{
			entName.Text = bd.Name;
			// Any gender other than "Female", including null, is shown as Male.
			pkrGender.SelectedItem = bd.gender == "Female" ? "Female" : "Male";
			entDate.Text = bd.Date;
			entMonth.Text = bd.Month;
			entYear.Text = bd.Year;
			entHour.Text = bd.Hour;
			entMinutes.Text = bd.Minutes;
			entSeconds.Text = bd.Seconds;
			btnSearchPlace.Text = bd.Place + "," + bd.City + "," + bd.Country;
			pkrWarSign.SelectedItem = bd.WartimeSign == "-" ? "-" : "+";
			// WarTimeHour is used directly as a picker index, which works because item i of
			// pkrWtHours is the text of i.
			pkrWtHours.SelectedIndex = bd.WarTimeHour;
			pkrWtMin.SelectedIndex = bd.WarTimeMin;
		}
		/// <summary>
		/// Copies the form into bd (and Properties["bd"]); false when the name is empty or the date
		/// and time are not a real date and time, with an alert unless blnSilent.
		/// </summary>
		bool setBdValues(bool blnSilent)
		{
			// The fields are validated before bd is touched, so a failed check leaves bd and
			// Properties["bd"] as they were.
			if (string.IsNullOrWhiteSpace(entName.Text))
			{
				if (!blnSilent) DisplayAlert("Kundli Chakra 2023", "Please Enter Name", "Ok");
				return false;
			}
			try
			{
				// The DateTime is built only to validate the fields. Non-numeric text makes
				// Convert throw a FormatException, and impossible values such as day 31 in month 2
				// or hour 24 make the constructor throw an ArgumentOutOfRangeException.
				new DateTime(Convert.ToInt32(entYear.Text), Convert.ToInt32(entMonth.Text), Convert.ToInt32(entDate.Text), Convert.ToInt32(entHour.Text), Convert.ToInt32(entMinutes.Text), Convert.ToInt32(entSeconds.Text));
			}
			catch (Exception)
			{
				if (!blnSilent) DisplayAlert("Kundli Chakra 2023", "Invalid Date", "Ok");
				return false;
			}
			DateTime dt = DateTime.Now;
			bd.Name = entName.Text;
			bd.gender = pkrGender.SelectedItem?.ToString() ?? "Male";
			bd.Date = entDate.Text;
			bd.Month = entMonth.Text;
			bd.Year = entYear.Text;
			bd.Hour = entHour.Text;
			bd.Minutes = entMinutes.Text;
			bd.Seconds = entSeconds.Text;
			// An unselected picker has index -1, which is stored as 0.
			bd.WarTimeHour = pkrWtHours.SelectedIndex < 0 ? 0 : pkrWtHours.SelectedIndex;
			bd.WarTimeMin = pkrWtMin.SelectedIndex < 0 ? 0 : pkrWtMin.SelectedIndex;
			bd.WartimeSign = pkrWarSign.SelectedItem?.ToString() ?? "+";
			bd.ayanmasa = clsAppSettings.Ayanamsha;
			// The transit moment is always set to now, at every submit.
			bd.TransitDate = dt.Day.ToString();
			bd.TransitMonth = dt.Month.ToString();
			bd.TransitYear = dt.Year.ToString();
			bd.TransitHour = dt.Hour.ToString();
			bd.TransitMinutes = dt.Minute.ToString();
			bd.TransitSeconds = dt.Second.ToString();
			// The transit location is filled only when the record has none, so a transit place
			// already held by bd is kept.
			if (string.IsNullOrWhiteSpace(bd.TransitLongitude))
			{
				bd.TransitLattitude = "28.40N";
				bd.TransitLongitude = "77.13E";
				bd.TransitTimeZone = "5.30";
			}
			// Saved so that the next popup pushed without a chosen record, and pages that read
			// "bd", start from these values.
			Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);
			return true;
		}
		private void btnOk_Clicked(object sender, EventArgs e)
		{
			// The loading page is hidden at the end of submitBd on every path, including a failed
			// validation.
			DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
			submitBd();
		}
		private async void btnCancel_Clicked(object sender, EventArgs e)
		{
			// Cancel completes the task before popping, so ShowUntilClosed returns "Cancel" and
			// does not loop.
			taskCompletionSource.TrySetResult("Cancel");
			await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}
		private async void btnSearchPlace_Clicked(object sender, EventArgs e)
		{
			// The caller shows the popup again when the place page closes (ShowUntilClosed, matchMakingBD "Place").
			setBdValues(true);
			searchplace opensearchplace = new searchplace();
			opensearchplace.SavingType = 0;
			// The place page is pushed before the popup is popped. Its closing then makes the page
			// below appear, which drives the loop in ShowUntilClosed.
			await Navigation.PushAsync(opensearchplace);
			taskCompletionSource.TrySetResult("Place");
			await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}
		private async void btnOpen_Clicked(object sender, EventArgs e)
		{
			if (Preferences.ContainsKey("LoginCredential"))
			{
				// Only a logged-in user reaches openTorsatro. The record chosen there returns
				// through Properties["SelectedTorsaTro"].
				await clsGen.checkPermission();
				await Navigation.PushAsync(new openTorsatro(""));
				taskCompletionSource.TrySetResult("Open");
				await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
			}
			else
			{
				await Navigation.PushAsync(new loginuser(true));
				await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
			}
		}
		private void lstviewRecent_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (lstviewRecent.SelectedItem != null)
			{
				// The form fields are refilled from the chosen item but nothing is submitted until
				// Ok is pressed.
				bd = (torsatro)lstviewRecent.SelectedItem;
				setEntryValues();
			}
			// Clearing the selection lets a tap on the same item fire ItemSelected again. That
			// second call sees null and returns early.
			lstviewRecent.SelectedItem = null;
		}
		private async void submitBd()
		{
			// Snapshot of the record before the form is copied in. It is compared later to decide
			// whether the summer time correction should be looked up.
			torsaTro.Models.torsatro tempbd = bd.ShallowCopy();
			clsUserDetails userdet = App.userdet;
			if (setBdValues(false))
			{
				// The cache key is the birth fields joined by "_", with the dots stripped from
				// latitude, longitude and time zone, so Month "1" with Date "12" and Month "11"
				// with Date "2" give different keys.
				string xprefvalue = string.Join("_", bd.Year, bd.Month, bd.Date, bd.Hour, bd.Minutes, bd.Seconds, bd.Lattitude.Replace(".", ""), bd.Longitude.Replace(".", ""), bd.TimeZone.Replace(".", ""));
				string filename = xprefvalue;
				// A cache hit needs no network. An entry that is present but empty leaves the
				// previous clsAstroCalc values in place and still navigates.
				if (Preferences.ContainsKey(filename))
				{
					string asd = Preferences.Get(filename, "");
					if (!string.IsNullOrEmpty(asd))
					{
						// The cached list keeps the order that getStartupVals writes: ppraw, ppF2,
						// varga, lagnachart, Tithi, navamsachart, then torsatro. Reading by index
						// depends on that order staying the same.
						List<string> lstdb = JsonConvert.DeserializeObject<List<string>>(asd);
						// lstdb must hold at least five items, otherwise indexing throws.
						clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(lstdb[0]);
						clsAstroCalc.ppF2= JsonConvert.DeserializeObject<double[]>(lstdb[1]);
						clsAstroCalc.varga = JsonConvert.DeserializeObject<int[,]>(lstdb[2]);
						clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(lstdb[3]);
                        try { 
						clsAstroCalc.navamsachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(lstdb[5]);
                        }catch(Exception ex) {
                            //for previously saved //so it didn't crash // older apps
                        }
						// currentBirthdta becomes the edited form, not the cached copy at index 6.
						clsAstroCalc.currentBirthdta = bd;
						clsAstroCalc.Tithi = Convert.ToInt32(lstdb[4]);
					}
				}
				else
				{
					// With no cached entry and no connection, the popup stays open and
					// PopupClosedTask stays pending.
					if (clsGen.NetConnected == false)
					{
						await DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
						DependencyService.Get<IActivityIndicator>().HideLoadingPage();
						return;
					}
					else
					{
						DateTime birthDatetemp;
						// A snapshot with no Year becomes MinValue, so any new data counts as
						// changed and triggers the summer time check.
						if (tempbd.Year != null)
						{
							birthDatetemp = new DateTime(Convert.ToInt32(tempbd.Year), Convert.ToInt32(tempbd.Month),Convert.ToInt32( tempbd.Date), Convert.ToInt32(tempbd.Hour),Convert.ToInt32( tempbd.Minutes),Convert.ToInt32( tempbd.Seconds));
						}
						else
						{
							birthDatetemp = DateTime.MinValue;
						}
						DateTime birthDateNew = new DateTime(Convert.ToInt32(bd.Year),Convert.ToInt32( bd.Month), Convert.ToInt32(bd.Date), Convert.ToInt32(bd.Hour), Convert.ToInt32(bd.Minutes), Convert.ToInt32(bd.Seconds));
						// The correction is offered only when the place, zone or moment changed
						// and both pickers are still 0. A correction the user already picked is
						// never replaced.
						if (tempbd.Lattitude != bd.Lattitude || tempbd.Longitude != bd.Longitude || tempbd.TimeZone != bd.TimeZone || tempbd.Zone != bd.Zone || birthDatetemp!= birthDateNew)
						{
							if (pkrWtHours.SelectedIndex == 0 && pkrWtMin.SelectedIndex == 0)
							{
								await chkWartime();
							}
						}
						// popupPage 12 only stores the record under "AstroBD". Nothing is computed
						// or cached for it.
						if(popupPage==12)
						{
							Application.Current.Properties["AstroBD"] = JsonConvert.SerializeObject(bd);
						}
						else
						{
							// The dasha entries are cleared before new chart values arrive, so
							// pages that read them do not show the previous birth.
							ClearHoroscopeSavedvalues();
							getStartupVals(bd, filename);
						}
					}
				}
				if(popupPage == 0)
				{
					// An open page is reused and only told to redraw at horoscopeIndex. A new one
					// is pushed only when none is on the stack, unless the top page is a Dasha
					// Phal tab.
					horoscopePage hpage = (horoscopePage) Navigation.NavigationStack.FirstOrDefault(x => x is horoscopePage);
					// a Dasha Phal tab's header: its tabs are redrawn for the new birth, as the hub's are
					if (Navigation.NavigationStack.LastOrDefault() is Pages.DashaPages.tabDashaPhal dpage)
					{
						dpage.selectedpage = this.horoscopeIndex;
						dpage.setPage();
					}
					else if(hpage==null)
					{
						hpage = new horoscopePage();
						await Navigation.PushAsync(hpage);
					}
					else
					{
						hpage.selectedpage = this.horoscopeIndex;
						hpage.setPage();
					}
				}
				else if(popupPage==3)
				{
					PredictionCarosl pcarosl = (PredictionCarosl)Navigation.NavigationStack.FirstOrDefault(x => x is PredictionCarosl);
					if (pcarosl == null)
					{
						pcarosl = new PredictionCarosl();
						await Navigation.PushAsync(pcarosl);
					}
					else
					{
						pcarosl.selectedpage = this.horoscopeIndex;
						pcarosl.setPage();
					}
				}
				else if (popupPage == 1)
				{
					Navigation.PushAsync(new kund() { Title = "SPS" });
				}
				else if (popupPage == 4)
				{
					Navigation.PushAsync(new PredictionCarosl());
				}
				else if(popupPage==5)
				{
					// The stored Lal Kitab predictions are removed so they are recomputed for the
					// new birth.
					Application.Current.Properties.Remove("allPrediction");
					Application.Current.Properties.Remove("combinationPrediction");
					lalKitabtabbed Lpage = (lalKitabtabbed)Navigation.NavigationStack.FirstOrDefault(x => x is lalKitabtabbed);
					if (Lpage == null)
					{
						Lpage = new lalKitabtabbed();
						await Navigation.PushAsync(Lpage);
					}
					else
					{
						Lpage.selectedpage = this.horoscopeIndex;
						Lpage.setPage();
					}
				}
				else if(popupPage==6)
				{
					Navigation.PushAsync(new pgLalkitabVarshphal());
				}
				else if (popupPage == 7)
				{
					pgGrahParibhasha odGrahAv = new pgGrahParibhasha();
					Navigation.PushAsync(odGrahAv);
				}
				try
				{
					// SetResult throws if the task was already completed, and the catch absorbs
					// that. PopupClosedTask gives "Ok" for every popupPage, including the ones
					// that do not navigate.
					taskCompletionSource.SetResult("Ok");
					Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
				}
				catch (Exception ex)
				{

				}
			}
			DependencyService.Get<IActivityIndicator>().HideLoadingPage();

		}
		private void ClearHoroscopeSavedvalues()
		{
			// Removes the four dasha levels kept in Application.Current.Properties.
			Application.Current.Properties.Remove("MahaDasha");
			Application.Current.Properties.Remove("AntarDasha");
			Application.Current.Properties.Remove("PratyantarDasha");
			Application.Current.Properties.Remove("SookshamDasha");
		}
		private void getStartupVals(torsatro bd, string fileName)
		{
			string jsondata = JsonConvert.SerializeObject(bd);
			// The response is expected to be a JSON object of string values. Keys missing from it
			// throw inside the try.
			string data = clsApi.PostApijson("Horo/getbasicval", jsondata, "https://astro.horoapi.example/", false);
			try
			{
				Dictionary<string, string> x = JsonConvert.DeserializeObject<Dictionary<string, string>>(data);
				// popupPage 8 saves the response plus the serialised record as the user profile
				// and returns before the clsAstroCalc fields are set.
				if (popupPage == 8)
				{
					x.Add("bd", JsonConvert.SerializeObject(bd));
					Preferences.Set("UserProfileValues", JsonConvert.SerializeObject(x));
					return;
				}
				else if (popupPage == 11)
				{
					JsoncResult = data;
					return;
				}
				
				clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(x["ppraw"]);
				clsAstroCalc.ppF2 = JsonConvert.DeserializeObject<double[]>(x["ppF2"]);
				clsAstroCalc.varga = JsonConvert.DeserializeObject<int[,]>(x["varga"]);
				clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(x["lagnachartdetailed"]);
				clsAstroCalc.navamsachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(x["navamsachart"]);
				clsAstroCalc.currentBirthdta = bd;
				clsAstroCalc.Tithi = Convert.ToInt32(x["Tithi"]);
				clsAstroCalc.TithiName = Convert.ToString(x["TithiName"]);
				// Written in the same order that submitBd reads by index. An empty fileName
				// computes without caching.
				if (!string.IsNullOrEmpty(fileName))
				{
					List<string> lstpass = new List<string>();
					lstpass.Add(x["ppraw"]);
					lstpass.Add(x["ppF2"]);
					lstpass.Add(x["varga"]);
					lstpass.Add(x["lagnachartdetailed"]);
					lstpass.Add(x["Tithi"]);
					lstpass.Add(x["navamsachart"]);
					lstpass.Add(JsonConvert.SerializeObject(clsAstroCalc.currentBirthdta));
					string b2 = JsonConvert.SerializeObject(lstpass);
					Preferences.Set(fileName, b2);
				}
			}
			catch (Exception ex)
			{
				// Any failure in parsing or storing shows the raw response text as a toast.
				DependencyService.Get<IToastMessage>().Show(data);
			}
		}
		private async Task<bool> chkWartime()
		{
			clsWartime clsW = new clsWartime();
			// The lookup uses the date, time, country and place. The result is read by its
			// War_Hour, War_Minute and war_Sign keys.
			Dictionary<string, string> dict = clsW.CheckWT(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds, bd.Country, bd.Place);
			try{
			// A missing key throws KeyNotFoundException. The catch then leaves the correction
			// unapplied.
			if (dict["War_Minute"] != "0" || dict["War_Hour"] != "0")
			{
				if (await DisplayAlert("Kundli Chakra 2023", "War/Summer Time Correction found.\nDo you want to to apply", "Apply", "No"))
				{
					// SelectedItem matches a picker item by string, so a War_Hour of "1" selects
					// the item "1", which is index 1.
					pkrWarSign.SelectedItem = dict["war_Sign"];
					pkrWtHours.SelectedItem = dict["War_Hour"];
					pkrWtMin.SelectedItem = dict["War_Minute"];
					// bd is written as well as the pickers, because setBdValues has already run
					// and will not copy the pickers again in this submit.
					bd.WarTimeHour = Convert.ToInt32(dict["War_Hour"]);
					bd.WarTimeMin = Convert.ToInt32(dict["War_Minute"]);
					bd.WartimeSign = dict["war_Sign"];
				}
			}
					}
					catch (Exception ex)
					{

					}
			return true;
		}
		private async void saveButton_Tapped(object sender, EventArgs e)
		{
			if (Xamarin.Essentials.Preferences.ContainsKey("LoginCredential"))
			{
				await clsGen.startindicator();
				clsUserDetails userdet = App.userdet;
				if (clsGen.NetConnected)
				{
					// While online, the stored data is refreshed before getTorsaTroByPref reads
					// the saved list.
					clsAPItorsatromethods.loadDataInFirstRun(userdet);
				}
				List<torsatro> lstbd = clsGen.getTorsaTroByPref();
				DateTime dt = DateTime.Now;
				PopupSaveFolder popup = new PopupSaveFolder(entName.Text);
				await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup, true);
				clsGen.stopindicator();
				// Waits for the folder popup to close. The save goes ahead only when its save flag
				// is set.
				await popup.PopupClosedTask;
				string bdFilename = popup.Filename;
				if (popup.save)
				{
					setBdValues(false);
					string Token = App.userdet.Token;
					string userid = App.userdet.Userid;
					string appkey = clsApi.apiKey;
					{
						bd.fileName = bdFilename;
						bd.lastUpdatedt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
						bd.Userid = popup.selecteditem.userid;
						// When the selected folder belongs to a linked account, the record takes
						// that account's token and key. Otherwise it uses the logged-in user's.
						linkedAccounts modelUser = popup.linkedAccounts.FirstOrDefault(x => x.userid == popup.selecteditem.userid);
						if (modelUser != null)
						{
							bd.Token = modelUser.Token;
							bd.pubappkey = modelUser.publickey;
						}
						else
						{
							bd.Token = App.userdet.Token;
							bd.pubappkey = App.userdet.publickey;
						}
						bd.status = 1;
						// A record with no id, or one moved to another category, is saved as new.
						// It gets a fresh id, status 0, and goes to the top of the recent list.
						if(bd.torsatroId==null || bd.catid!=popup.selecteditem.catid)
						{
							bd.catid = popup.selecteditem.catid;
							bd.status = 0;
							bd.torsatroId = CreateRandomId(bd.Name);
							lstviewRecent.ItemsSource = null;
							lstRecent.Insert(0, bd);
							lstviewRecent.ItemsSource = lstRecent;
							Preferences.Set("Recentopen", JsonConvert.SerializeObject(lstRecent));
						}
						else
						{
							if (await DisplayAlert("Kundli Chakra 2023", "File already exist. \nDo you want to Replace this Torsatro?", "Yes", "No"))
							{
								bd.catid = popup.selecteditem.catid;

								// The old entry with the same id is removed before bd is added at
								// the end, so the saved list keeps one copy.
								lstbd.Remove(lstbd.FirstOrDefault(x => x.torsatroId == bd.torsatroId));


								if (lstRecent.Any(x => x.torsatroId == bd.torsatroId))
								{
									// The record keeps its slot in the recent list rather than
									// moving to the top.
									int i = lstRecent.IndexOf(lstRecent.FirstOrDefault(x => x.torsatroId == bd.torsatroId));
									if (i >= 0)
									{
										lstviewRecent.ItemsSource = null;
										lstRecent.RemoveAt(i);
										lstRecent.Insert(i, bd);
										lstviewRecent.ItemsSource = lstRecent;
										Preferences.Set("Recentopen", JsonConvert.SerializeObject(lstRecent));
									}
								}
							}
							else
							{
								// Declining the replacement returns before anything is written to
								// "BDLIST" or the server.
								return;
							}
						}
						// "BDLIST" is written before the upload, so the record is kept on the
						// device even when the device is offline or the server reports an error.
						lstbd.Add(bd);
						string xdata3 = JsonConvert.SerializeObject(lstbd);
						Preferences.Set("BDLIST", xdata3);
						if (clsGen.NetConnected)
						{
							string jsondata = JsonConvert.SerializeObject(bd);
							// The credentials are placed on clsGen before the post, which the
							// request presumably reads from there.
							clsGen.Token = Token;
							clsGen.userid = userid;
							clsGen.publickey = appkey;
							string response = clsApi.webResponsePost(jsondata, "https://api.horoapi.example/bd/saveupdate");
							string[] errrstat = torsaTro.Service.ApiService.chkErrstatus(response);
							// An error status of "1" counts as saved. Any other value shows the
							// error alert.
							if (errrstat[0] == "1")
							{
								await DisplayAlert("Saved", "Torsatro Saved", "Ok");
							}
							else
							{
								await DisplayAlert("Kundli Chakra 2023", "Error While Saving Data", "Ok");
							}
						}
					}

				}
			}
			else
			{
				await Navigation.PushAsync(new loginuser(true));
				await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);

			}
		}
		private string CreateRandomId(string name)
		{

			DateTime dt1 = DateTime.Now;

			// Takes the first two characters of the name, or the whole name if it is shorter, then
			// appends year, month, day, hour, second and tick count with no separators. Two
			// records with the same leading letters made at different ticks therefore get
			// different ids.
			string asd = name.Substring(0, Math.Min(2, name.Length)) + dt1.Year + dt1.Month + dt1.Day + dt1.Hour + dt1.Second + DateTime.Now.Ticks;
			return asd;
		}
	}
}
