using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using torsaTro.Models;
using torsaTro.Gen_Classes;
using torsaTro.Service;
using System.Data;
using torsaTro.Interfaces;
using System.Collections.ObjectModel;
using torsaTro.Email;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using System.IO;
using Plugin.Permissions;
using static Plugin.Permissions.Permissions;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdnew : ContentPage
    {

        #region VARIABLES
        List<countryList> fillcountry = new List<countryList>();
        public ObservableCollection<category> CatgCollection;
        public torsatro bd = new torsatro();
        string Gender = "Male";
        List<string> lststr;
        string torsatrofolder;
        bool appear;
        clsLanguage lang = new clsLanguage();
        #endregion
        #region FUCTIONS & METHODS

        public bdnew()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Nothing here is awaited, so the returned task is already complete.
        /// </summary>
        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
        }
        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        void getLanguageConvert(List<Element> elements)
        {
            // Only Label items in the list are changed. Each label's current text is the lookup
            // key, so running this twice would look up already translated text.
            elements.Where(x => x is Label).Cast<Label>().ToList().ForEach(y =>
            {
                y.Text = clsLanguage.getLanguageString(y.Text);
            });
        }
        async private void ContentPage_Appearing(object sender, EventArgs e)
        {
            await startindicator();
            try
            {
                await Task.Run(() =>
                {
                    // The block runs on the main thread because it touches controls. The awaited
                    // task ends once the block is queued, so the finally below can run before
                    // these values are set.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Appearing fires again on return from pushed pages. The guard stops
                        // addItemsToPIcker from adding the hours and minutes a second time and
                        // keeps the defaults from overwriting what was entered.
                        if (appear == false)
                        {
                            addItemsToPIcker(0, 24, pkrWtHours);
                            addItemsToPIcker(0, 60, pkrWtMin);
                            pkrWarSign.SelectedIndex = 0;
                            LoadAllSettings();
                            torsatrofolder = clsAPItorsatromethods.torsatrofile;
                            setTransitData();
                            SetDefaultPlace();
                            setplaceDefaultValues();
                            appear = true;
                        }

                        // Stored selections are applied after the defaults so they override them.
                        // The selected place comes after the birth data, so a place picked on the
                        // search page replaces its coordinates.
                        if (Application.Current.Properties.ContainsKey("SelectedTorsaTro"))
                        {
                            string strjson = Application.Current.Properties["SelectedTorsaTro"].ToString();
                            bd = JsonConvert.DeserializeObject<torsatro>(strjson);
                            setEntryValues(bd);
                        }
                        else
                        {
                            entName.Text = "Anil Verma";
                        }
                        if (Application.Current.Properties.ContainsKey("selectedPlace"))
                        {
                            placeList pd = (placeList)Application.Current.Properties["selectedPlace"];
                            // Number and sign are joined, e.g. "28.40" + "N", to give the shape
                            // setLattLongValue parses.
                            setLattLongValue(pd.latitude + pd.latsign, pd.longitude + pd.longsign, pd.zone);
                            bd.Place = pd.placename;
                            bd.Country = pd.country;
                            bd.TimeZone = pd.Timezone;
                            btnSearchPlace.Text = pd.placename + "," + pd.cityname + "," + pd.country;
                        }

                        // This replaces the transit place that setTransitData filled in.
                        if (Application.Current.Properties.ContainsKey("CurrentTransitPlace"))
                        {
                            placeList pd = (placeList)Application.Current.Properties["CurrentTransitPlace"];
                            bd.TransitLattitude = pd.latitude + pd.latsign;
                            bd.TransitLongitude = pd.longitude + pd.longsign;
                            bd.TransitPlace = pd.placename;
                            bd.TransitTimeZone = pd.Timezone;
                        }
                        if (Preferences.ContainsKey("Recentopen"))
                        {
                            lststr = new List<string>();
                            // The recent list is stored as a JSON array of strings.
                            lststr = JsonConvert.DeserializeObject<List<string>>(Preferences.Get("Recentopen", ""));
                            lstviewRecent.ItemsSource = null;
                            lstviewRecent.ItemsSource = lststr;
                        }


                    });
                });
                return;
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                stopindicator();
            }
        }
        private void setLattLongValue(string latitude, string longitude, string Zone)
        {

            // Expects values shaped like "28.40N": the part before the dot fills the first entry,
            // the part after it loses its last character to fill the second, and that last
            // character becomes the sign. Each value needs a dot with at least one character after
            // it, or the indexing throws.
            String[] splLatt = latitude.Split('.');
            String[] splLong = longitude.Split('.');

            if (!string.IsNullOrEmpty(Zone))
            {
                String[] splzone = Zone.Split('.');
                entZone1.Text = splzone[0];
                entZone2.Text = splzone[1].Substring(0, splzone[1].Length - 1);
                pkrzonesign.SelectedItem = splzone[1].Substring(splzone[1].Length - 1, 1);
            }

            entLatt1.Text = splLatt[0];
            entLongt1.Text = splLong[0];
            pkrLattSign.SelectedItem = splLatt[1].Substring(splLatt[1].Length - 1, 1);
            pkrLongSign.SelectedItem = splLong[1].Substring(splLong[1].Length - 1, 1);
            entLong2.Text = splLong[1].Substring(0, splLong[1].Length - 1);
            entLatt2.Text = splLatt[1].Substring(0, splLatt[1].Length - 1);
        }
        /// <summary>
        /// The end is exclusive, so 0 and 24 give 0 to 23 and 0 and 60 give 0 to 59.
        /// </summary>
        void addItemsToPIcker(int start, int end, Picker pick)
        {
            for (int i = start; i < end; i++)
            {
                pick.Items.Add(i.ToString());
            }
            pick.SelectedIndex = 0;
        }
        void setTransitData()
        {
            // Transit time is the device's local time when the page first appears, and setBdValues
            // refreshes it before the horoscope opens.
            DateTime dt = DateTime.Now;
            bd.TransitDate = dt.Day.ToString();
            bd.TransitMonth = dt.Month.ToString();
            bd.TransitYear = dt.Year.ToString();
            bd.TransitHour = dt.Hour.ToString();
            bd.TransitMinutes = dt.Minute.ToString();
            bd.TransitSeconds = dt.Second.ToString();

            bd.TransitLattitude = "28.40N";
            bd.TransitLongitude = "77.13E";
            bd.TransitTimeZone = "5.30";
        }
        /// <summary>
        /// For set default values in place lat-long and Tz
        /// </summary>
        void setplaceDefaultValues()
        {
            // These match the Delhi entry written by SetDefaultPlace, split into degree and minute
            // parts.
            entLatt1.Text = "28";
            entLongt1.Text = "77";
            entLatt2.Text = "40";
            entLong2.Text = "13";
            entZone1.Text = "82";
            entZone2.Text = "30";
            pkrLattSign.SelectedItem = "N";
            pkrLongSign.SelectedItem = "E";
            pkrzonesign.SelectedItem = "E";
            bd.Place = "Delhi";
            bd.Country = "India";
            bd.TimeZone = "5.30";
        }
        void loadPlaces(string country)
        {
            string resp = ApiService.PostApi("atlas/getall", "country=" + country);

            Preferences.Set("PlaceList", resp);

        }
        void loadFilRledValues()
        {
            bd = (torsatro)Application.Current.Properties["bd"];
            entName.Text = bd.Name;
            string res = bd.Lattitude;
            String[] spl = latLongt(res);
            pkrLattSign.SelectedItem = spl[1];
            String res1 = bd.Longitude;
            String[] spl2 = latLongt(res1);
            pkrLongSign.SelectedItem = spl2[1];
        }
        /// <summary>
        /// Splits a trailing N, S, E or W from the number, e.g. "77.13E" gives "77.13" and "E".
        /// With any other last character both slots stay null, and an empty string throws.
        /// </summary>
        string[] latLongt(string res)
        {
            string[] arr = new string[2];
            int len = res.Length;
            string res1 = res.Substring(len - 1, 1);
            string display = res.Substring(0, len - 1);
            if (res1 == "E" || res1 == "W" || res1 == "N" || res1 == "S")
            {
                arr[0] = display;
                arr[1] = res1;
            }
            return arr;
        }
        void loadPkrValues()
        {
            var Dt = System.DateTime.Now;
            btnDate.Text = Dt.Day.ToString();
            btnMonth.Text = Dt.Month.ToString();
            btnyear.Text = Dt.Year.ToString();
            btnHour.Text = Dt.Hour.ToString();
            btnMinutes.Text = Dt.Minute.ToString();
            btnSeconds.Text = Dt.Second.ToString();
        }
        /// <summary>
        /// Unlike addItemsToPIcker, the ending value is included.
        /// </summary>
        void pickerloop(Picker pkr, int start, int ending, string selecteditem)
        {
            for (int i = start; i <= ending; i++)
            {
                pkr.Items.Add(i.ToString());
            }
            pkr.SelectedItem = selecteditem;
        }
        void setBdValues()
        {
            DateTime dt = DateTime.Now;
            bd.Name = entName.Text;
            bd.Date = btnDate.Text;
            bd.Month = btnMonth.Text;
            bd.Year = btnyear.Text;
            bd.Hour = btnHour.Text;
            bd.Minutes = btnMinutes.Text;
            bd.Seconds = btnSeconds.Text;
            bd.gender = Gender;
            // This builds the "28.40N" form again from the entries and pickers, the same form
            // setLattLongValue splits.
            bd.Lattitude = entLatt1.Text + "." + entLatt2.Text + pkrLattSign.SelectedItem.ToString();
            bd.Longitude = entLongt1.Text + "." + entLong2.Text + pkrLongSign.SelectedItem.ToString();
            // The pickers hold only digit strings, so the conversion succeeds once an item is
            // selected.
            bd.WarTimeHour = Convert.ToInt32(pkrWtHours.SelectedItem.ToString());
            bd.WarTimeMin = Convert.ToInt32(pkrWtMin.SelectedItem.ToString());
            bd.WartimeSign = pkrWarSign.SelectedItem.ToString();
            bd.ayanmasa = clsAppSettings.Ayanamsha;
            bd.TransitDate = dt.Day.ToString();
            bd.TransitMonth = dt.Month.ToString();
            bd.TransitYear = dt.Year.ToString();
            bd.TransitHour = dt.Hour.ToString();
            bd.TransitMinutes = dt.Minute.ToString();
            bd.TransitSeconds = dt.Second.ToString();
            // A transit place taken from CurrentTransitPlace is kept. The defaults apply only when
            // none was set.
            if (string.IsNullOrWhiteSpace(bd.TransitLongitude))
            {
                bd.TransitLattitude = "28.40N";
                bd.TransitLongitude = "77.13E";
                bd.TransitTimeZone = "5.30";
            }
            Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);
        }
        void setEntryValues(torsatro bd)
        {
            entName.Text = bd.Name;
            btnyear.Text = bd.Year;
            btnMonth.Text = bd.Month;
            btnDate.Text = bd.Date;
            btnHour.Text = bd.Hour;
            btnMinutes.Text = bd.Minutes;
            btnSeconds.Text = bd.Seconds;
            // Any value other than "Male", null included, checks the female button.
            if (bd.gender == "Male")
            {
                rbtnMale.IsChecked = true;
            }
            else
            {
                rbtnFemale.IsChecked = true;
            }
            setLattLongValue(bd.Lattitude, bd.Longitude, bd.Zone);
            pkrWarSign.SelectedItem = bd.WartimeSign;
            pkrWtHours.SelectedItem = bd.WarTimeHour.ToString();
            pkrWtMin.SelectedItem = bd.WarTimeMin.ToString();
        }

        public static async Task<string> GetTextAsync(string fileName)
        {
            // An empty string is returned when the file does not exist.
            string json = "";
            string filePath = Path.Combine(FileSystem.AppDataDirectory, fileName);
            if (filePath != null && System.IO.File.Exists(filePath))
            {
                using (var reader = new StreamReader(filePath))
                {
                    json = await reader.ReadToEndAsync();
                    var finalJson = JsonConvert.DeserializeObject(json);
                    var dataToparse = (torsatro)finalJson;
                    var item = dataToparse.Cast;
                }
            }
            return json;
        }
        public static async void SaveTextAsync(string content, string fileName)
        {
            string filePath = Path.Combine(FileSystem.AppDataDirectory, fileName);
            // File.CreateText replaces any existing file of that name.
            using (var writer = System.IO.File.CreateText(filePath))
            {
                await writer.WriteAsync(content);
            }
        }
        async void save_cloud()
        {
            List<string> lstfile = Directory.GetFiles(torsatrofolder).ToList();
            List<torsatro> olddata = clsGen.getExistingbdList();
            List<torsatro> olddata1 = JsonConvert.DeserializeObject<List<torsatro>>(clsApi.serializeData_bd("bd/savelstbd", olddata));
            List<torsatro> diffResult = olddata.Except(olddata1).Concat(olddata1.Except(olddata)).ToList();
        }
        async private void btnPlace_Clicked(object sender, EventArgs e)
        {
        }

        private void lstviewPlaceSuggest_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }

        private void tappersonaldetails(object sender, EventArgs e)
        {
        }

        private void tapsettinsgs(object sender, EventArgs e)
        {
        }

        private void entityPlace_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void pickCountry_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void entryPLace_Unfocused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// If the setup app without loading any place we need to make delhi as default place
        /// </summary>
        void SetDefaultPlace()
        {
            // This runs only while no default place is stored. It also fetches the place atlas for
            // India and caches the reply under "PlaceList".
            if (Preferences.ContainsKey("DefaultPlace") == false)
            {
                placeList pd = new placeList()
                {
                    placename = "Delhi",
                    cityname = "Delhi",
                    country = "India",
                    latitude = "28.40",
                    longitude = "77.13",
                    latsign = "N",
                    longsign = "E",
                    statename = "Delhi",
                    Timezone = "5.30",
                    zone = "82.30",
                    zonesign = "E"

                };
                Preferences.Set("DefaultPlace", JsonConvert.SerializeObject(pd));
                loadPlaces("India");
            }
        }

        async private void showKundli_Tapped(object sender, EventArgs e)
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            await Task.Delay(50);
            // The copy must be taken before setBdValues overwrites bd from the entries, because it
            // holds the values the page had before this tap for the comparison below.
            torsatro bdcopy = bd.ShallowCopy();
            setBdValues();
            DateTime DTORIGaml;
            // A null Year means no birth data was loaded earlier. MinValue then always differs
            // from DTNew, so the war-time check runs.
            if (bdcopy.Year != null)
                DTORIGaml = new DateTime(Convert.ToInt32(bdcopy.Year), Convert.ToInt32(bdcopy.Month), Convert.ToInt32(bdcopy.Date), Convert.ToInt32(bdcopy.Hour), Convert.ToInt32(bdcopy.Minutes), Convert.ToInt32(bdcopy.Seconds));
            else
                DTORIGaml = DateTime.MinValue;
            // Convert.ToInt32 throws on non-numeric text, and the DateTime constructor throws on
            // impossible dates such as 31 for month 2.
            DateTime DTNew = new DateTime(Convert.ToInt32(bd.Year), Convert.ToInt32(bd.Month), Convert.ToInt32(bd.Date), Convert.ToInt32(bd.Hour), Convert.ToInt32(bd.Minutes), Convert.ToInt32(bd.Seconds));

            // The correction service is asked only when the place, zone or birth date-time has
            // changed and both war-time pickers are still at 0. A correction the user already
            // chose is never replaced.
            if (bdcopy.Lattitude != bd.Lattitude || bdcopy.Longitude != bd.Longitude || bdcopy.TimeZone != bd.TimeZone || bdcopy.Zone != bd.Zone || DTORIGaml != DTNew)
                if (pkrWtHours.SelectedIndex == 0 && pkrWtMin.SelectedIndex == 0)
                    await chkWartime();

            getStartupVals(bd);
            Navigation.PushAsync(new horoscopePage());
            stopindicator();
        }
        void getStartupVals(torsatro bd)
        {

            string json = JsonConvert.SerializeObject(bd);

            string resp = clsApi.PostApijson("Horo/getbasicval", json, "https://astro.horoscope-service.example/", false);
            var myObject = JsonConvert.DeserializeObject<Dictionary<string, string>>(resp);
        }
        async Task<bool> chkWartime()
        {

            string resp = clsApi.PostApijson("wt/chkwt?dd=" + bd.Date + "&mm=" + bd.Month + "&yy=" + bd.Year + "&hh=" + bd.Hour + "&min=" + bd.Minutes + "&ss=" + bd.Seconds + "&Countryname=" + bd.Country + "&place=" + bd.Place, "", "https://api.horoscope-service.example/", false);
            var myObject = JsonConvert.DeserializeObject<Dictionary<string, string>>(resp);
            try
            {
                // A correction exists when either the hour or the minute is non-zero. If the reply
                // lacks one of these keys, the lookup throws and the catch leaves bd unchanged.
                if (myObject["War_Minute"] != "0" || myObject["War_Hour"] != "0")
                {

                    if (await DisplayAlert("Kundli Chakra 2023", "War/Summer Time Correction found.\nDo you want to to apply", "Apply", "No"))
                    {
                        // The dictionary lookup is case-sensitive, so "war_Sign" must match the
                        // reply's key exactly, lower-case w included.
                        pkrWarSign.SelectedItem = myObject["war_Sign"];
                        pkrWtHours.SelectedItem = myObject["War_Hour"];
                        pkrWtMin.SelectedItem = myObject["War_Minute"];
                        bd.WarTimeHour = Convert.ToInt32(myObject["War_Hour"]);
                        bd.WarTimeMin = Convert.ToInt32(myObject["War_Minute"]);
                        bd.WartimeSign = myObject["war_Sign"];
                        // setBdValues already stored bd before this check, so the applied
                        // correction has to be stored again.
                        Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return true;
        }

        async private void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            await startindicator();
            searchplace opensearchplace = new searchplace();
            opensearchplace.SavingType = 0;
            await Navigation.PushAsync(opensearchplace);
            stopindicator();
        }

        async private void openButton_Tapped(object sender, EventArgs e)
        {
            if (Preferences.ContainsKey("LoginCredential"))
            {
                await clsGen.checkPermission();
                openTorsatro opentorsatro = new openTorsatro("");
                await Navigation.PushAsync(opentorsatro);
            }
            else
            {
                Navigation.PushAsync(new loginuser(true));
            }
        }

        void openSelectedBd(string filename)
        {
            string selectedfilename = Path.GetFileNameWithoutExtension(torsatrofolder + "/" + filename + ".txt");
        }

        #endregion
    }
}
