/*
 * Saves the chart record held in bd to a server and to a local text file, reads saved files back,
 * and runs the page's pickers for settings and date and time. Saving checks the login, shows a
 * popup for folder, file name and account, posts the record's JSON to one of two endpoints, and on
 * success writes the same JSON under torsatrofolder. The date and time pickers are overlay views
 * shown one at a time: hideAllDtPickers closes every view and each handler then opens the next, in
 * the order date, month, year, hour, minutes, seconds. CheckValidDateTime reopens the date view
 * whenever the three date buttons do not form a real date. The bd field is shared state:
 * setBdValues copies the form into it, and setEntryValues copies it back into the form.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Popups;
using torsaTro.Render;
using torsaTro.Service;
using Newtonsoft.Json;
using Plugin.ContactService;
using Plugin.Geolocator;
using Plugin.Media;
using Plugin.StoreReview;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.IO;
using Supremes;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using RestSharp;
using Xamarin.Forms.Maps;
using Plugin.Geolocator.Abstractions;


namespace torsaTro.Pages
{
    public partial class bdnew : ContentPage
    {
        async void saveButton_Tapped(object sender, EventArgs e)
        {
            // A stored "LoginCredential" preference is taken as being logged in; without it the
            // login page is pushed and nothing is saved.
            if (Preferences.ContainsKey("LoginCredential"))
            {
                bool permission = await clsGen.checkPermission();
                if (!permission) return;

                var now = DateTime.Now;
                PopupSaveFolder popup = new PopupSaveFolder(entName.Text);
                await PopupNavigation.Instance.PushAsync(popup);
                // Awaiting PopupClosedTask suspends the save until the popup closes; it yields the
                // folder name, while the file name and the save flag are read from the popup
                // afterwards.
                string folderName = await popup.PopupClosedTask;
                String fileName = popup.Filename;
                if (popup.save)
                {
                    setBdValues();
                    String token = clsGen.Token;
                    String userid = clsGen.userid;
                    bd.fileName = fileName;
                    // Rebuilding the date from its parts drops the fractions of a second, so
                    // 10:15:30.742 is stored as 10:15:30.
                    bd.lastUpdatedt = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second); ;
                    // Unless the popup's first picker is at index 1, the chosen linked account's
                    // token and user id are put into clsGen, and the saved values are put back
                    // after serialization.
                    if (popup.pkrapps.SelectedIndex != 1)
                    {
                        token = clsGen.Token;
                        userid = clsGen.userid;
                        clsGen.Token = popup.linkedAccounts.First(x => x.userid == popup.selecteditem.userid).Token;
                        clsGen.userid = popup.selecteditem.userid;
                    }
                    else
                    {
                        bd.Userid = clsGen.userid;
                        bd.Token = clsGen.Token;
                    }

                    bd.catid = popup.selecteditem.catid;
                    // A record with no torsatroId counts as new (status 0) and goes to the
                    // saveupdate endpoint; any other record gets status 1 and goes to editStatus.
                    bd.status = bd.torsatroId == null ? 0 : 1;
                    var json = JsonConvert.SerializeObject(bd);
                    clsGen.Token = token;
                    clsGen.userid = userid;

                    String webResponse = "";
                    if (bd.torsatroId == null)
                    {
                        webResponse = clsApi.webResponsePost(json, "https://api.chartstore.example/bd/saveupdate");
                    }
                    else
                    {
                        webResponse = clsApi.webResponsePost(json, "https://api.chartstore.example/bd/editStatus");
                    }

                    var Errstatus = ApiService.chkErrstatus(webResponse);
                    // Only a first status element of "1" counts as success; anything else shows
                    // the error alert and writes no local file.
                    if (Errstatus[0] == "1")
                    {
                        // The folder chosen in the popup is created under torsatrofolder if it
                        // does not exist yet.
                        String path = Path.Combine(torsatrofolder, folderName); //Combine Path with the Filename
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        string backingFile = Path.Combine(path, fileName + ".txt");
                        // A new file is created empty and then filled by SaveData. For an existing
                        // file the user is asked first, and answering No returns after the server
                        // save has already been done.
                        if (!File.Exists(backingFile))
                        {
                            File.Create(backingFile).Close();
                        }
                        else
                        {
                            bool answer = await DisplayAlert("Kundli Chakra 2023", "File Already Exists.\nDo You Want to Replace?",
                               "Replace", "No");
                            if (answer == false) return;
                        }

                        bd.catid = popup.selecteditem.catid;
                        // Serialized again here, after clsGen has been restored, so the local copy
                        // reflects bd after those changes.
                        String JsonData = JsonConvert.SerializeObject(bd);
                        if (await SaveData(JsonData, backingFile)) //Save the File
                            await DisplayAlert("Saved", "Torsatro Saved", "Ok"); //Notify the User
                        else
                            await DisplayAlert("Kundli Chakra 2023", "Error Saving Data", "Ok");
                    }
                    else
                    {
                        await DisplayAlert("Kundli Chakra 2023", "Error Saving Data", "Ok"); //Notify the User
                    }
                }
            }
            else
            {
                Navigation.PushAsync(new loginuser(true));
            }
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so ids run from "Bd0" to "Bd9999998", with no
        /// padding and no check against ids already in use.
        /// </summary>
        String CreateRandomId()
        {
            Random r = new Random();
            return "Bd" + r.Next(0, 9999999).ToString();
        }

        /// <summary>
        /// Returns true once the data is written, or false if any exception is thrown.
        /// File.CreateText replaces any earlier content, so the file ends up holding exactly one
        /// line of data.
        /// </summary>
        public async Task<bool> SaveData(string Data, string filename)
        {
            try
            {
                // When filename is already an absolute path, such as the one saveButton_Tapped
                // passes, Path.Combine returns it unchanged.
                string backingFile = Path.Combine(torsatrofolder, filename);
                {
                    using (StreamWriter writer = File.CreateText(backingFile))
                    {
                        await writer.WriteLineAsync(Data);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        void pdfTapGesture_Tapped(object sender, EventArgs e)
        {
        }

        //Implement Method to Read
        string ReadData(String filename)
        {
            try
            {
                string backingFile = Path.Combine(torsatrofolder, filename + ".txt");
                if (backingFile == null || !File.Exists(backingFile)) return null;

                string text = string.Empty;
                // The second argument lets the reader detect the encoding from a byte order mark.
                using (StreamReader sr = new StreamReader(backingFile, true))
                {
                    string line;
                    // Each line replaces the one before, so only the last line is returned;
                    // SaveData writes the JSON as a single line.
                    while ((line = sr.ReadLine()) != null)
                    {
                        text = line;
                    }
                }

                return text;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The chosen record becomes bd, fills the form, and moves to the top of lststr.
        /// </summary>
        void lstviewRecent_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (lstviewRecent.SelectedItem != null)
            {
                var fname = (torsatro)lstviewRecent.SelectedItem;
                bd = fname;
                setEntryValues(bd);
                lststr.Remove(fname); lststr.Insert(0,fname);
                // Setting ItemsSource to null and then back makes the list redraw in the new
                // order.
                lstviewRecent.ItemsSource = null;  lstviewRecent.ItemsSource = lststr;
            }

            // Clearing the selection raises this handler again with a null item; the null check
            // above makes that second call do nothing.
            lstviewRecent.SelectedItem = null;
        }

        /// <summary>
        /// Starts a blank record and fills the time buttons with the current hour, minute and
        /// second.
        /// </summary>
        void newbd_Tapped(object sender, EventArgs e)
        {
            bd = new torsatro();
            setTransitData();
            setplaceDefaultValues();
            var now = DateTime.Now;
            entName.Text = "";
            btnHour.Text = now.Hour.ToString();
            btnMinutes.Text = now.Minute.ToString();
            btnSeconds.Text = now.Second.ToString();
        }
        void stackUserProfile_Tapped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the form into bd when the page is hidden, so edits made on the form are kept in
        /// the record.
        /// </summary>
        protected override void OnDisappearing()
        {
            setBdValues();
        }

        void imgHome_Tapped(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new HomePage());
        }

        async void btnDate_Clicked(object sender, EventArgs e)
        {
            dateview.IsVisible = true;
        }

        void btnMonth_Clicked(object sender, EventArgs e)
        {
            Monthview.IsVisible = true;
            CheckValidDateTime();
        }

        void btnyear_Clicked(object sender, EventArgs e)
        {
            yearview.IsVisible = true;
            CheckValidDateTime();
        }

        void dateview_btnNextChange(object sender, EventArgs e)
        {
            dateview.IsVisible = false;
            Monthview.IsVisible = true;
        }

        /// <summary>
        /// The month number comes from the button's ClassId rather than its text, because
        /// CheckValidDateTime converts btnMonth.Text to an integer.
        /// </summary>
        async void Monthview_btnMonthChange(object sender, EventArgs e)
        {
            var c = (Button)sender;
            btnMonth.Text = c.ClassId;

            // The half-second pause lets the chosen month show before the view changes to the year
            // picker.
            await Task.Delay(500);
            Monthview.IsVisible = false;
            yearview.IsVisible = true;
            CheckValidDateTime();
        }

        async void dateview_btnDateChange(object sender, EventArgs e)
        {
            var c = (Button)sender;
            btnDate.Text = c.Text;

            await Task.Delay(500);
            dateview.IsVisible = false;
            Monthview.IsVisible = true;
        }

        void Monthview_btnPreviousChange(object sender, EventArgs e)
        {
            Monthview.IsVisible = false;
            dateview.IsVisible = true;
        }

        void Monthview_btnNextChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            yearview.IsVisible = true;
            CheckValidDateTime();
        }

        /// <summary>
        /// Closes all six picker views; the handlers call this first and then open at most one
        /// view, so only one overlay is ever visible.
        /// </summary>
        void hideAllDtPickers()
        {
            dateview.IsVisible = false;
            Monthview.IsVisible = false;
            yearview.IsVisible = false;

            hourview.IsVisible = false;
            minutesview.IsVisible = false;
            secondsview.IsVisible = false;
        }
        void yearview_btnNextChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            hourview.IsVisible = true;

            CheckValidDateTime();
        }

        /// <summary>
        /// Day 30 with month 2 throws ArgumentOutOfRangeException, and text that is not a number
        /// throws FormatException; either one shows "Invalid Date" and reopens the date view. Being
        /// async void, callers continue without waiting for the alert.
        /// </summary>
        async void CheckValidDateTime()
        {
            try
            {
                DateTime testDate = new DateTime(Convert.ToInt32(btnyear.Text), Convert.ToInt32(btnMonth.Text), Convert.ToInt32(btnDate.Text));
            }
            catch (Exception ex)
            {
                await DisplayAlert("Kundli Chakra 2023", "Invalid Date", "Ok");
                hideAllDtPickers();
                dateview.IsVisible = true;
            }
        }

        void yearview_btnYearChange(object sender, EventArgs e)
        {
            var c = (Button)sender;
            btnyear.Text = c.Text;
            hideAllDtPickers();
            hourview.IsVisible = true;
        }

        void yearview_btnPreviousChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            Monthview.IsVisible = true;
        }

        async void getCurrentLocation_Click(object sender, EventArgs e)
        {
                IGeolocator locator = CrossGeolocator.Current;
                // DesiredAccuracy is given in meters.
                locator.DesiredAccuracy = 50;

                try
                {
                var position = await locator.GetPositionAsync();
                double lat = position.Latitude;
                double lon = position.Longitude;

                // The hemisphere letters are chosen from the signs, and the numbers below use
                // absolute values.
                pkrLattSign.SelectedItem = lat < 0 ? "S" : "N";
                pkrLongSign.SelectedItem = lon < 0 ? "W" : "E";
                // The form is what setBdValues reads back: degrees.minutes with the sign.
                setLattLongValue(Math.Abs(Math.Truncate(lat)) + "." + ((int)(Math.Abs(lat) % 1 * 60)).ToString("00") + pkrLattSign.SelectedItem,
                    Math.Abs(Math.Truncate(lon)) + "." + ((int)(Math.Abs(lon) % 1 * 60)).ToString("00") + pkrLongSign.SelectedItem, null);

                Geocoder geoCoder = new Geocoder();
                Xamarin.Forms.Maps.Position position2 = new Xamarin.Forms.Maps.Position(lat, lon);
                // The first comma-separated part of the first address becomes the place and the
                // last part becomes the country. If no address is found, FirstOrDefault returns
                // null, the call throws, and the catch below ends the method.
                String[] address = (await geoCoder.GetAddressesForPositionAsync(position2)).FirstOrDefault().Split(',');
                // The record keeps decimal degrees to two places, for example "28.61", not the
                // degrees.minutes form shown in the fields.
                bd.Lattitude = $"{lat:0.00}";;
                bd.Longitude = $"{lon:0.00}";
                bd.Country = address[address.Length-1];
                bd.Place = address[0];
            }
                catch (Exception)
                {
                }
        }
        void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {

        }

        /// <summary>
        /// The indicator stops as soon as the search page has been pushed, not when the user comes
        /// back from it.
        /// </summary>
        async void Button_Clicked(object sender, EventArgs e)
        {
            await startindicator();
            searchplace search = new searchplace();
            search.SavingType = 2;
            await Navigation.PushAsync(search);
            stopindicator();
        }

        void dateview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }

        void Monthview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }

        void yearview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }



        /// <summary>
        /// Setting the picker indexes to 0 raises their SelectedIndexChanged handlers when the
        /// index actually changes, which relabels the page and saves the settings.
        /// </summary>
        void LoadAllSettings()
        {
            loadPkrValues();

            lang.LoadLanguage(maingrid);
            PkrLang.SelectedIndex = 0;
            pkrAyan.SelectedIndex = 0;
        }

        void PkrLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadLabels();
            saveSettings();
        }
        /// <summary>
        /// Each call writes a new clsAppSettings serialized as JSON under "KCAppSettings",
        /// replacing the value stored before.
        /// </summary>
        void saveSettings()
        {
            var setting = new clsAppSettings();
            String settingJson = JsonConvert.SerializeObject(setting);
            Preferences.Set("KCAppSettings", settingJson);
        }

        void loadLabels()
        {
            // Personal Settings
            lblMale.Text = clsLanguage.getLanguageString("Male");
            lblFemale.Text = clsLanguage.getLanguageString("Female");
            lblHour.Text = clsLanguage.getLanguageString("Hour");
            lblMinutes.Text = clsLanguage.getLanguageString("Minutes");
            lblSeconds.Text = clsLanguage.getLanguageString("Seconds");
            lblLatt.Text = clsLanguage.getLanguageString("Latitude");

            lblLong.Text = clsLanguage.getLanguageString("Longitude");
            lblLang.Text = clsLanguage.getLanguageString("Language");
            lblNew.Text = clsLanguage.getLanguageString("New");
            lblOpen.Text = clsLanguage.getLanguageString("Open");
            lblSave.Text = clsLanguage.getLanguageString("Save");
            lblRecentTorsatro.Text = clsLanguage.getLanguageString("Recent Torsatro:");
        }

        void PkrChartStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            saveSettings();
        }

        /// <summary>
        /// Indexes 0 to 7 each pick one Ayanamsa value. Any other index, such as -1 when nothing is
        /// selected, leaves the setting as it was, but the settings are still saved.
        /// </summary>
        void PkrAyan_SelectedIndexChanged(object sender, EventArgs e)
        {
            var index = pkrAyan.SelectedIndex;
            if (index == 0)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanNCLahari;
            }
            else if (index == 1)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanSriSanatan;
            }
            else if (index == 2)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanKP;
            }
            else if (index == 3)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanKP2;
            }
            else if (index == 4)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanBVRaman;
            }
            else if (index == 5)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanManu;
            }
            else if (index == 6)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanSayan;
            }
            else if (index == 7)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanSPS;
            }
            saveSettings();
        }

        void btnSeconds_Clicked(object sender, EventArgs e)
        {
            hideAllDtPickers();
            secondsview.IsVisible = true;
        }

        void btnMinutes_Clicked(object sender, EventArgs e)
        {
            hideAllDtPickers();
            minutesview.IsVisible = true;
        }

        void btnHour_Clicked(object sender, EventArgs e)
        {
            hideAllDtPickers();
            hourview.IsVisible = true;
        }

        void secondsview_btnPreviousChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            minutesview.IsVisible = true;
        }

        void secondsview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
        }

        void minutesview_btnNextChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            secondsview.IsVisible = true;
        }

        void minutesview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
        }

        void minutesview_btnPreviousChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            hourview.IsVisible = true;
        }

        /// <summary>
        /// Choosing the seconds finishes the time sequence, so every picker is left closed.
        /// </summary>
        void secondsview_btnSeconds(object sender, EventArgs e)
        {
            hideAllDtPickers();
            var c = (Button)sender;
            btnSeconds.Text = c.Text;
        }

        void minutesview_btnMinutes(object sender, EventArgs e)
        {
            hideAllDtPickers();
            var c = (Button)sender;
            btnMinutes.Text = c.Text;
            secondsview.IsVisible = true;
        }

        /// <summary>
        /// Choosing the hour moves straight on to the minutes picker, and choosing the minutes
        /// moves on to the seconds picker.
        /// </summary>
        void hourview_btnHourChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            var c = (Button)sender;
            btnHour.Text = c.Text;
            minutesview.IsVisible = true;
        }

        void hourview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
        }

        void hourview_btnNextChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            minutesview.IsVisible = true;
        }

        /// <summary>
        /// Going back from the hour picker reopens the year picker, joining the time sequence to
        /// the date sequence.
        /// </summary>
        void hourview_btnPreviousChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            yearview.IsVisible = true;
        }
    }
}
