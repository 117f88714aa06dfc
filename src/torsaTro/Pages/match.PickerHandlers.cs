/*
 * Collects birth details for two people on one page, each panel (suffixed Female and Male) holding
 * a name, a gender radio pair, a place, a date picked through three toggled sub-views, a time
 * picker and latitude, longitude and timezone entries. The day, month and year sub-views hand
 * their choice over through the shared Preferences keys SelectedDate, SelectedMonth and
 * SelectedYear, which the handlers here only read and copy onto the button captions. The search
 * handlers validate a panel, build a Result.DbValues and pass it to Clslocalization.OnMatchMaking,
 * while Save writes a panel to Preferences, New pushes newMatchings, Open shows popOpenFiles and
 * Submit builds a query URL for HtmlResult. The shared string fields are scratch values: each
 * handler assigns the ones it uses before reading them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http;
using torsaTro.Cls;
using Plugin.Geolocator;
using torsaTro.Pages;
using torsaTro.Pages.PdfData;
using torsaTro.Pages.TorsaTro;
using torsaTro.Model;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class match : ContentPage
    {
        /// <summary>
        /// Scratch values filled by the search, new and submit handlers. The panel that ran last
        /// owns their contents, so nothing outside the handler that filled them should read them.
        /// </summary>
        string strdate, strmonth, stryear, latt, longg, timezone;
        /// <summary>
        /// True when the panel's Male radio button is checked and false otherwise. It is set just
        /// before it is used to choose the gender string.
        /// </summary>
        bool blnCheckMaleFemale;
        public match()
        {
            InitializeComponent();           
        }

        /// <summary>
        /// Resets both name entries to black text and then closes the loading popup that is left on
        /// screen on arrival.
        /// </summary>
        void ContentPage_Appearing(object sender, EventArgs e)
        {
            EntMName.TextColor = Color.Black;
            EntFName.TextColor = Color.Black;
            this.popupLoading();
        }

        #region Popup Loading
        /// <summary>
        /// Waits 200 ms on a background task and then pops the top Rg popup on the main thread,
        /// because popup navigation has to run on the UI thread. The try only covers scheduling the
        /// delay, so the pop itself runs later and outside it.
        /// </summary>
        void popupLoading()
        {
            try
            {
                System.Threading.Tasks.Task.Delay(System.TimeSpan.FromMilliseconds(200)).ContinueWith(t => {
                    Device.BeginInvokeOnMainThread(async () => { await Navigation.PopPopupAsync(true); });
                });
            }
            catch { }
        }
        #endregion

        #region Female Date, month, year

        #region btn Date CliCked
        /// <summary>
        /// The three date sub-views act as a small wizard in which at most one is visible at a
        /// time. The order is day, month, year: Next moves forward, Previous moves back and the
        /// Change handlers close all three.
        /// </summary>
        void btnDate_ClickedFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = true;
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = false;
        }

        /// <summary>
        /// Next on the day view moves straight on to the month view without updating the day
        /// caption.
        /// </summary>
        void dateview_btnNextChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = true;
            yearviewFemale.IsVisible = false;
        }

        /// <summary>
        /// A day was chosen, so every sub-view closes and the caption shows the value that the day
        /// view stored under SelectedDate. If nothing was stored, the caption becomes an empty
        /// string.
        /// </summary>
        void dateview_btnDateChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = false;
            btnDateFemale.Text = "" + Preferences.Get("SelectedDate", "") + "";
        }
        #endregion

        #region btn Month Clicked
        void btnMonth_ClickedFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = true;
            yearviewFemale.IsVisible = false;
        }

        void Monthview_btnNextChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = true;
        }

        /// <summary>
        /// Previous on the month view goes back to the day view.
        /// </summary>
        void Monthview_btnPreviousChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = true;
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = false;
        }

        /// <summary>
        /// Closes the sub-views and shows the month stored under SelectedMonth. That key is shared
        /// with the male panel, so it holds whichever month was picked last.
        /// </summary>
        void Monthview_btnMonthChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = false;
            btnMonthFemale.Text = "" + Preferences.Get("SelectedMonth", "") + "";
        }
        #endregion

        #region btn year Clicked
        void btnyear_ClickedFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = true;
        }

        /// <summary>
        /// Next on the year view, the last step, closes every sub-view without touching the year
        /// caption.
        /// </summary>
        void yearview_btnNextChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = false;
        }

        void yearview_btnPreviousChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = true;
            yearviewFemale.IsVisible = false;
        }

        /// <summary>
        /// Closes the sub-views and copies SelectedYear onto the year caption.
        /// </summary>
        void yearview_btnYearChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = false;
            btnyearFemale.Text = "" + Preferences.Get("SelectedYear", "") + "";
        }
        #endregion
        #endregion

        #region Male Date,Month,Year
        #region btn Date Clicked Male
        /// <summary>
        /// The male panel's wizard mirrors the female one exactly. It reads the same three
        /// Preferences keys, so each caption shows whatever value was stored last by either panel.
        /// </summary>
        void btnDate_ClickedMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = true;
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = false;
        }

        void dateview_btnNextChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = true;
            yearviewMale.IsVisible = false;
        }

        void dateview_btnDateChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = false;
            // Shares the SelectedDate key with the female panel.
            btnDateMale.Text = "" + Preferences.Get("SelectedDate", "") + "";
        }
        #endregion

        #region btn Month Clicked Male
        void btnMonth_ClickedMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = true;
            yearviewMale.IsVisible = false;
        }

        void Monthview_btnNextChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = true;
        }

        void Monthview_btnPreviousChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = true;
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = false;
        }

        void Monthview_btnMonthChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = false;
            btnMonthMale.Text = "" + Preferences.Get("SelectedMonth", "") + "";
        }
        #endregion

        #region btn year Clicked Male
        void btnyear_ClickedMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = true;
        }

        /// <summary>
        /// The final Next closes all three male sub-views and leaves the year caption unchanged.
        /// </summary>
        void yearview_btnNextChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = false;
        }

        void yearview_btnPreviousChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = true;
            yearviewMale.IsVisible = false;
        }

        void yearview_btnYearChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = false;
            btnyearMale.Text = "" + Preferences.Get("SelectedYear", "") + "";
        }
        #endregion
        #endregion

        #region Female Search Place
        /// <summary>
        /// Any exception from the search, including a failed date, time or number parse, is caught
        /// here and shown to the user as the full exception text.
        /// </summary>
        void btnSearchPlaceFemale_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.OnSearchPlaceFemale();
            }
            catch (Exception ee)
            {                
                DisplayAlert("Message", "" + ee.ToString() + "", "OK");
            }
        }

        /// <summary>
        /// Checks run in a fixed order and only the first one that fails raises an alert. Once
        /// every check passes, the birth data is sent for matching.
        /// </summary>
        void OnSearchPlaceFemale()
        {
            if (string.IsNullOrEmpty(EntFName.Text))
            {
                DisplayAlert("Message", "Please enter your name", "OK");
            }
            else if (rbtnFemale2.IsChecked == false && rbtnMale2.IsChecked == false)
            {
               DisplayAlert("Message", "Please select gender", "OK");
            }
            else if (string.IsNullOrEmpty(EntFPlace.Text))
            {
                DisplayAlert("Message", "Please enter place", "OK");
            }
            else if (btnyearFemale.Text == "YEAR")
            {
                DisplayAlert("Message", "Please select year", "OK");
            }
            else if (btnMonthFemale.Text == "Month")
            {
                DisplayAlert("Message", "Please select month", "OK");
            }
            else if (btnDateFemale.Text == "DATE")
            {
                DisplayAlert("Message", "Please select date", "OK");
            }
            else
            {
               // The gender comes only from the Male radio button, so if neither is checked the
               // panel is treated as female. The check above blocks that case, though.
               if(rbtnMale2.IsChecked==true)
                {
                    blnCheckMaleFemale = true;
                }
                else
                {
                    blnCheckMaleFemale = false;
                }

                // The date parts come from the shared Preferences keys rather than this panel's
                // captions, so they reflect the latest pick made on either panel.
                strdate = Preferences.Get("SelectedDate", "");
                strmonth = Preferences.Get("SelectedMonth", "");
                stryear = Preferences.Get("SelectedYear", "");
                // Adding the int 0 to a string concatenates, so a single digit gains a leading
                // zero. For example, "7" becomes "07", while "12" is left unchanged.
                if (strdate.Length == 1)
                    strdate = 0 + strdate;
                if (strmonth.Length == 1)
                    strmonth = 0 + strmonth;

                string name = EntFName.Text;
                string genders = "";

                // These entries are parsed with double.Parse below. Empty or non-numeric text
                // throws there and is reported by the click handler.
                latt = entLattFemale.Text; longg = entLongFemale.Text; timezone = entTimezoneFemale.Text;
                if (blnCheckMaleFemale == false)
                {
                    genders = "Female";
                }
                else if (blnCheckMaleFemale == true)
                {
                    genders = "male";
                }

                // With day 7, month 3 and year 1990, the result is "07/03/1990".
                string date = "" + strdate + "/" + strmonth + "/" + stryear + "";                

                var hours = Ftime.Time.Hours;
                var minutes = Ftime.Time.Minutes;

                // Convert.ToDateTime reads the string in the device's current culture, so whether
                // "07/03" means day-month or month-day depends on that culture.
                DateTime dob = Convert.ToDateTime(date);

                #region New Api Call
                Result.DbValues dbvalue = new Result.DbValues();
                dbvalue.name = name;
                dbvalue.gender = genders;

                dob = Convert.ToDateTime(date);
                dbvalue.inputdate = dob;
                // Hours and minutes are not padded. A time of 9:05 gives "9:5:00", which
                // TimeSpan.Parse still reads as 09:05:00.
                dbvalue.inputtime = TimeSpan.Parse( "" + hours + ":" + minutes + ":00");

                dbvalue.latitude = double.Parse(latt);
                dbvalue.longitude = double.Parse(longg);
                dbvalue.timezone = double.Parse(timezone);   

                // Hands the filled values to the matching call. The female path ignores its return
                // value.
                Clslocalization obj = new Clslocalization();
                obj.OnMatchMaking(dbvalue);
                #endregion
            }
        }
        #endregion

        #region Male Search Place
        /// <summary>
        /// Unlike the female panel, this one swallows every exception silently, so a failed parse
        /// simply leaves the page as it was.
        /// </summary>
        void btnSearchPlaceMale_Clicked(object sender, EventArgs e)
        {
            try { this.OnSearchPlaceMale(); }
            catch { }
        }

        /// <summary>
        /// Follows the same validation order and DbValues construction as OnSearchPlaceFemale, but
        /// reads the panel-1 controls.
        /// </summary>
        void OnSearchPlaceMale()
        {
            if (string.IsNullOrEmpty(EntMName.Text))
            {
                DisplayAlert("Message", "Please enter your name", "Ok");
            }
            else if(rbtnFemale1.IsChecked==false && rbtnMale1.IsChecked==false)
            {
                DisplayAlert("Message", "Please select gender", "OK");
            }
            else if (string.IsNullOrEmpty(EntMPlace.Text))
            {
                DisplayAlert("Message", "Please enter place", "OK");
            }
            else if (btnyearMale.Text == "YEAR")
            {
                DisplayAlert("Message", "Please select year", "OK");
            }
            else if (btnMonthMale.Text == "Month")
            {
                DisplayAlert("Message", "Please select month", "OK");
            }
            else if (btnDateMale.Text == "DATE")
            {
                DisplayAlert("Message", "Please select date", "OK");
            }
            else
            {
                // A checked Male radio gives "male". Anything else gives "Female", with that
                // capital F.
                if(rbtnMale1.IsChecked==true)
                {
                    blnCheckMaleFemale = true;
                }
                else
                {
                    blnCheckMaleFemale = false;
                }
                // The date is again read from the shared Preferences keys, and single digits are
                // zero-padded below.
                strdate = Preferences.Get("SelectedDate", "");
                strmonth = Preferences.Get("SelectedMonth", "");
                stryear = Preferences.Get("SelectedYear", "");
                if (strdate.Length == 1)
                    strdate = 0 + strdate;
                if (strmonth.Length == 1)
                    strmonth = 0 + strmonth;

                latt = entLattMale.Text; longg = entLongMale.Text; timezone = entTimezoneMale.Text;

                string name = EntMName.Text;  
               
                string date = "" + strdate + "/" + strmonth + "/" + stryear + "";
                var hours = Mtime.Time.Hours;
                var minutes = Mtime.Time.Minutes;    

                DateTime dob = Convert.ToDateTime(date);
                var genders = "";

                if (blnCheckMaleFemale == true)
                {
                    genders = "male";
                }
                else
                {
                    genders = "Female";
                }

               
                #region New Api Call
                Result.DbValues dbvalue = new Result.DbValues();
                dbvalue.name = name;
                dbvalue.gender = genders;

                dob = Convert.ToDateTime(date);
                dbvalue.inputdate = dob;
                dbvalue.inputtime = TimeSpan.Parse("" + hours + ":" + minutes + ":00");

                dbvalue.latitude = double.Parse(latt);
                dbvalue.longitude = double.Parse(longg);
                dbvalue.timezone = double.Parse(timezone);

                Clslocalization obj = new Clslocalization();
                // The result of OnMatchMaking is stored but not read afterwards.
                var rs = obj.OnMatchMaking(dbvalue);
                #endregion
            }
        }

        #endregion

        #region Female Save and open
        /// <summary>
        /// Runs only when both latitude and longitude have been entered. The timezone is worked out
        /// from the longitude rather than taken from the timezone entry.
        /// </summary>
        private async void tapNew2_Tapped(object sender, EventArgs e)
        {
            if (entLattFemale.Text != null && entLongFemale.Text != null)
            {
                latt = entLattFemale.Text; longg = entLongFemale.Text; timezone = entTimezoneFemale.Text;

                // Remove(6) keeps the first six characters, so "77.2090" becomes "77.209". Text
                // shorter than that makes Remove throw, and this async void handler has no catch.
                latt = latt.ToString().Remove(6);
                longg = longg.ToString().Remove(6);
                // The shortened longitude and the literal "0530" are passed as they stand, and the
                // result replaces the timezone entry's value.
                var getTimeZoneValue = torsaTro.Cls.TimeZoneValidation.getTImeZoneValue(longg, "0530");
                timezone = getTimeZoneValue;

                // Records which radio was checked in the form "True,False,MatchMakingF". The
                // trailing tag identifies the panel for the page that reads the key later.
                Preferences.Set("saveData", "" + rbtnMale2.IsChecked + "," + rbtnFemale2.IsChecked + "," + "MatchMakingF");

                // newMatchings receives the raw entry text for latitude and longitude, but the
                // timezone computed above.
                await Application.Current.MainPage.Navigation.PushAsync(new newMatchings(EntFName.Text, rbtnMale2.IsChecked, rbtnFemale2.IsChecked,
                    btnDateFemale.Text,
                    btnMonthFemale.Text,
                    btnyearFemale.Text,
                    Ftime.Time, timezone, EntFPlace.Text, entLongFemale.Text, entLattFemale.Text));
            }
        }
        /// <summary>
        /// The popOpenFiles arguments for the two panels are identical except for the final panel
        /// tag.
        /// </summary>
        private async void tapOpen2_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new popOpenFiles(false, false, false, "North", true, DateTime.Now, false, "MatchMakingF"), true);
        }



        /// <summary>
        /// The check tests whether the pickers are enabled, not whether a value was chosen, so
        /// placeholder captions pass through and get saved.
        /// </summary>
        private void tapSave2_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (EntFName.Text == null || (rbtnMale2.IsChecked == false && rbtnFemale2.IsChecked == false) || btnDateFemale.IsEnabled == false
    || btnMonthFemale.IsEnabled == false || btnyearFemale.IsEnabled == false || Ftime.IsEnabled == false || EntFPlace.Text == null)
                {
                    DisplayAlert("Mesage", "Please enter data", "Ok");
                }
                else
                {

                    saveProcessFemale();

                }
            }
            catch { }
        }

        /// <summary>
        /// The female panel is stored under keys ending in "Female", so it does not overwrite the
        /// male panel's keys. The time is stored in TimeSpan's default format, such as "09:05:00".
        /// </summary>
        void saveProcessFemale()
        {
            Preferences.Set("timezoneFemale", entTimezoneFemale.Text);
            Preferences.Set("longFemale", entLongFemale.Text);
            Preferences.Set("lattFemale", entLattFemale.Text);
            Preferences.Set("dateFemale", btnDateFemale.Text);
            Preferences.Set("monthFemale", btnMonthFemale.Text);
            Preferences.Set("yearFemale", btnyearFemale.Text);
            Preferences.Set("timeFemale", Ftime.Time.ToString());
        }
        #endregion

        #region Male Save and open
        /// <summary>
        /// Mirrors tapNew2_Tapped for the male panel, including the six-character cut and the
        /// derived timezone.
        /// </summary>
        private async void tapNew_Tapped(object sender, EventArgs e)
        {
            if (entLattMale.Text != null && entLongMale.Text != null)
            {                
                latt = entLattMale.Text; longg = entLongMale.Text; timezone = entTimezoneMale.Text;

                latt = latt.ToString().Remove(6);
                longg = longg.ToString().Remove(6);
                var getTimeZoneValue = torsaTro.Cls.TimeZoneValidation.getTImeZoneValue(longg, "0530");
                timezone = getTimeZoneValue;     

                // Writes the same saveData key as the female panel, so the most recent New tap
                // decides its content, for example "True,False,MatchMakingM".
                Preferences.Set("saveData", "" + rbtnMale1.IsChecked + "," + rbtnFemale1.IsChecked + "," + "MatchMakingM");

                await Application.Current.MainPage.Navigation.PushAsync(new newMatchings(EntMName.Text, rbtnMale1.IsChecked, rbtnFemale1.IsChecked,
                    btnDateMale.Text, btnMonthMale.Text, btnyearMale.Text, Mtime.Time ,timezone,EntMPlace.Text,entLongMale.Text,entLattMale.Text));
            }
        }
        private async void tapOpen1_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new popOpenFiles(false, false, false, "North", true, DateTime.Now, false, "MatchMakingM"), true);
        }

        /// <summary>
        /// Validates the male panel the same way the female one is validated, then saves it.
        /// </summary>
        private void tapSave1_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (EntMName.Text == null || (rbtnMale1.IsChecked == false && rbtnFemale1.IsChecked == false) || btnDateMale.IsEnabled == false
    || btnMonthMale.IsEnabled == false || btnyearMale.IsEnabled == false || Mtime.IsEnabled == false || EntMPlace.Text == null)
                {
                    DisplayAlert("Mesage", "Please enter data", "Ok");
                }
                else
                {
                    saveProcessMale();
                }
            }
            catch { }
        }

        /// <summary>
        /// The male panel uses unsuffixed keys such as "date" and "time", unlike the female panel's
        /// keys.
        /// </summary>
        void saveProcessMale()
        {
            Preferences.Set("timezone", entTimezoneMale.Text);
            Preferences.Set("long", entLongMale.Text);
            Preferences.Set("latt", entLattMale.Text);
            Preferences.Set("date", btnDateMale.Text);
            Preferences.Set("month", btnMonthMale.Text);
            Preferences.Set("year", btnyearMale.Text);
            Preferences.Set("time", Mtime.Time.ToString());
        }
        #endregion

        #region btnSubmit_Click
        /// <summary>
        /// Submits both panels together. Nothing happens unless both names are non-null, and any
        /// other gap raises a single generic alert.
        /// </summary>
        void btnSubmit_Click(object sender, EventArgs e)
        {
            if (EntFName.Text != null && EntMName.Text != null)
            {

                // The coordinates and timezone for the request are taken from the female panel's
                // entries.
                timezone = entTimezoneFemale.Text;
                latt = entLattFemale.Text;
                longg = entLongFemale.Text;
                // Requires the Female radio on panel 2 and the Male radio on panel 1, along with
                // non-empty names, places, female coordinates, timezone and female date captions.
                if (!string.IsNullOrEmpty(EntFName.Text) && !string.IsNullOrEmpty(EntMName.Text) && rbtnFemale2.IsChecked == true && rbtnMale1.IsChecked == true
                          && !string.IsNullOrEmpty(latt) && !string.IsNullOrEmpty(EntFPlace.Text) && !string.IsNullOrEmpty(EntMPlace.Text) && !string.IsNullOrEmpty(longg) && !string.IsNullOrEmpty(timezone)
                          && !string.IsNullOrEmpty(btnDateFemale.Text) && !string.IsNullOrEmpty(btnMonthFemale.Text) && !string.IsNullOrEmpty(btnyearFemale.Text))
                {
                    // Here the date comes from this panel's captions, not from Preferences. Times
                    // are formatted as zero-padded "hh:mm", such as "09:05".
                    string date = "" + btnDateFemale.Text + "/" + btnMonthFemale.Text + "/" + btnyearFemale.Text + "";
                    string strtime = Ftime.Time.ToString(@"hh\:mm");

                    string TimeM = Mtime.Time.ToString(@"hh\:mm");
                    string dateM = "" + btnDateMale.Text + "/" + btnMonthMale.Text + "/" + btnyearMale.Text + "";

                    // new DateTime() is DateTime.MinValue. The request is built only when the
                    // parsed female date differs from it, and a caption that cannot be parsed
                    // throws instead.
                    DateTime nullvalue = new DateTime();
                    if (Convert.ToDateTime(date) != nullvalue)
                    {
                        // With three or more comma parts, the first two become the place and the
                        // third becomes the country. "Pune,Maharashtra,India" gives place
                        // "Pune,Maharashtra" and country "India". With fewer parts, the whole text
                        // is the place and the country is empty.
                        string[] strplace = EntFPlace.Text.Split(',');

                        string contry = "";

                        string place = "";

                        if (strplace.Length < 3)
                        {
                            place = EntFPlace.Text;
                        }
                        else
                        {
                            contry = strplace[2];
                            place = strplace[0] + "," + strplace[1];
                        }


                        // The male place is split by the same rule, so "Delhi,India" stays whole
                        // and its country is left empty.
                        string[] strplaceM = EntMPlace.Text.Split(',');
                        string countryM = "";

                        string placeM = "";

                        if (strplaceM.Length < 3)
                        {
                            placeM = EntMPlace.Text;
                        }
                        else
                        {
                            countryM = strplaceM[2];
                            placeM = strplaceM[0] + "," + strplaceM[1];
                        }

                        // The base address comes from the WebHtml preference. cmbState,
                        // txtlatDegree and txtlongDegree each appear twice, both
                        // latitude/longitude pairs and both timezones carry the female entries,
                        // and the dates are inserted through DateTime's current-culture ToString.
                        // Spaces and commas in place names are added without escaping.
                        Navigation.PushAsync(new HtmlResult("" + Preferences.Get("WebHtml", "") + "/MatchmakingWSN.aspx?cmbCity=" + place.Trim() +
                            "&cmbState=" + contry.Trim() + "&rdMale=" + rbtnFemale2.IsChecked.ToString() + "&rdFeMale=" + rbtnMale1.IsChecked.ToString() + "&txtlatDegree="
                            + latt + "&txtlongDegree=" + longg + "&cmbpPlaceM=" + placeM.Trim() + "&cmbState=" + countryM.Trim() +
                            "&rdMaleM=" + rbtnFemale2.IsChecked.ToString() + "&rdFeMaleM=" + rbtnMale1.IsChecked.ToString() + "&txtlatDegree=" + latt + "" +
                            "&txtlongDegree=" + longg + "&txtTimezoneM=" + timezone + "&txtdateM=" + DateTime.Parse(dateM) + "&txtTimeM=" + TimeM + "&txtTimezone=" +
                            timezone + "&txtdate=" + DateTime.Parse(date) + "&txtTime=" + strtime + "&imgSubmitM.x=6&imgSubmitM.y=12&imgSubmit.x=7&imgSubmit.y=12&language=" +
                            "" + Preferences.Get("language", "") + "" + ""), true);
                    }
                }
                else
                {
                    // Shown when both names exist but any other required field or radio choice is
                    // missing.
                    DisplayAlert("Mesage", "Please enter all mandtory data", "OK");
                }
            }
        }

 
        #endregion
    }
}
