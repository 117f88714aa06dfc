/*
 * Drives a form with a Male side and a Female side, each with a gender radio pair, a name entry,
 * date, month and year picker views, a time picker and city and location lookups. The constructor
 * fills defaults from a semicolon-separated saved profile and wires the profile-list entry. The
 * picker handlers keep each side's date, month and year views exclusive and their button
 * highlights in step. Opening any of them removes the shared suggestion scroll view that the city
 * handlers add to the page grid. Radio buttons record their choice in Value (1 chosen, 0 not),
 * which the toggle handler reads before asking for a gender.
 */
using torsaTro.Interfaces;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Newtonsoft.Json;
using torsaTro.Models;
using torsaTro.Gen_Classes;
using RestSharp;
using Supremes;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class match : ContentPage
    {
        public match()
        {
            InitializeComponent();
            NavigationPage.SetTitleView(this, stkTitle);

            this.BindingContext = clsAds.Getadd();
            clsGen.CurrentPage = "match";

            clsDynamicCSS.Getsetstyle();

            // Each pass overwrites Place1 and Place2, so after the loop both hold the last country
            // in VCcountrys with an empty state; an empty list leaves them as they were.
            foreach (torsaTro.ViewCells.clsVCCountry i in torsaTro.Controls.Countries.VCcountrys)
            {
                clsCommon.GetStatePicker(torsaTro.Gen_Classes.clsGen.getnpDownloadcountry()).Place1 = new torsaTro.Gen_Classes.Place() { Country = i.country, State = "" };
                clsCommon.GetStatePicker(torsaTro.Gen_Classes.clsGen.getnpDownloadcountry()).Place2 = new torsaTro.Gen_Classes.Place() { Country = i.country, State = "" };
            }

            btnDateMale.Text = dateviewMale.dateValue;
            btnMonthMale.Text = MonthviewMale.monthValue;
            btnyearMale.Text = yearviewMale.yearValue;

            btnDateFemale.Text = dateviewFemale.dateValue;
            btnMonthFemale.Text = MonthviewFemale.monthValue;
            btnyearFemale.Text = yearviewFemale.yearValue;
            Mtime.Time = new TimeSpan(12, 30, 00);
            Ftime.Time = new TimeSpan(12, 30, 00);

            // The saved profile is split on ';' with field 0 used as the name and field 2 as the
            // gender; fewer than three fields makes sprofile[2] throw, and a gender other than
            // Male, Female or Both leaves the radios unset.
            if (!String.IsNullOrEmpty(clsAlert.SharedSettings2Setting.profileSetting))
            {
                string[] sprofile = clsAlert.SharedSettings2Setting.profileSetting.Split(';');
                EntMName.Text = sprofile[0];
                if (sprofile[2] == "Male")
                {
                    RadioMale(rbtnMale1);
                    RadioMale(rbtnMale2);
                }
                else if (sprofile[2] == "Female")
                {
                    RadioFemale(rbtnFemale1);
                    RadioFemale(rbtnFemale2);

                }
                else if (sprofile[2] == "Both")
                {
                    RadioMale(rbtnMale1);
                    RadioMale(rbtnMale2);
                }
            }
            else
            {
                // With no saved profile the first name defaults to "Groom" and both sides start as
                // Male.
                EntMName.Text = "Groom";
                RadioMale(rbtnMale1);
                RadioMale(rbtnMale2);
            }
            // showMatchProfilelist returns the list and its entry; every text change in that entry
            // passes them to matchprofileupdate together with the first side's name entry and
            // radios.
            Entry EntName;
            (showlist, EntName) = clsCommon.showMatchProfilelist(EntMName);
            EntName.TextChanged += delegate {
                clsCommon.matchprofileupdate(showlist, EntName, EntMName, rbtnMale1, rbtnFemale1, true);
            };

        }

        /// <summary>
        /// Marks the sender chosen (Value 1) and clears the other first-side radio (Value 0), so
        /// the pair acts as one group. Content "M" colours the name and Male label blue and greys
        /// Female; anything else colours them pink and greys Male. RadioMale and RadioFemale call
        /// it directly with null event args.
        /// </summary>
        public void OnMalegenderRadioButtonGroup_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var radiobtn = (RadioButton)sender;
            radiobtn.Value = 1;
            if (radiobtn.Content == "M")
            {
                EntMName.TextColor = Color.FromHex("#0067EB");
                lblMale1.TextColor = Color.FromHex("#0067EB");
                lblFemale1.TextColor = Color.FromHex("#bcbcbc");
                rbtnFemale1.Value = 0;
            }
            else
            {
                EntMName.TextColor = Color.FromHex("#FF0068");
                lblFemale1.TextColor = Color.FromHex("#FF0068");
                lblMale1.TextColor = Color.FromHex("#bcbcbc");
                rbtnMale1.Value = 0;
            }
        }

        /// <summary>
        /// Same scheme as the first-side handler, applied to EntFName, lblMale2, lblFemale2 and the
        /// second-side radios.
        /// </summary>
        public void OnMalegenderRadioButtonGroup_CheckedChanged2(object sender, CheckedChangedEventArgs e)
        {
            var radiobtn = (RadioButton)sender;
            radiobtn.Value = 1;
            if (radiobtn.Content == "M")
            {
                EntFName.TextColor = Color.FromHex("#0067EB");
                lblMale2.TextColor = Color.FromHex("#0067EB");
                lblFemale2.TextColor = Color.FromHex("#bcbcbc");
                rbtnFemale2.Value = 0;
            }
            else
            {
                EntFName.TextColor = Color.FromHex("#FF0068");
                lblFemale2.TextColor = Color.FromHex("#FF0068");
                lblMale2.TextColor = Color.FromHex("#bcbcbc");
                rbtnMale2.Value = 0;
            }
        }

        /// <summary>
        /// Acts as a toggle: pressing again while the date view is the open one closes it and
        /// copies its dateValue onto the pressed button. Otherwise it closes the suggestion scroll
        /// view, shows only the date view and highlights the date button in cyan.
        /// </summary>
        private void showdatepicker(object sender, EventArgs e)
        {
            if (dateviewMale.IsVisible == true && MonthviewMale.IsVisible == false)
            {
                dateviewMale.IsVisible = false;
                ((Button)sender).Text = dateviewMale.dateValue;
            }
            else
            {
                ((Grid)this.Content).Children.Remove(scrollview);
                dateviewMale.IsVisible = true;
                MonthviewMale.IsVisible = false;
                yearviewMale.IsVisible = false;
                btnDateMale.BackgroundColor = Color.FromHex("#03e3df");
                btnMonthMale.BackgroundColor = Color.FromHex("#FFFFFF");
                btnyearMale.BackgroundColor = Color.FromHex("#FFFFFF");
            }
        }

        /// <summary>
        /// Female-side copy of the date toggle.
        /// </summary>
        private void showdatepicker2(object sender, EventArgs e)
        {
            if (dateviewFemale.IsVisible == true && MonthviewFemale.IsVisible == false)
            {
                dateviewFemale.IsVisible = false;
                ((Button)sender).Text = dateviewFemale.dateValue;
            }
            else
            {
                ((Grid)this.Content).Children.Remove(scrollview);
                dateviewFemale.IsVisible = true;
                MonthviewFemale.IsVisible = false;
                yearviewFemale.IsVisible = false;
                btnDateFemale.BackgroundColor = Color.FromHex("#03e3df");
                btnMonthFemale.BackgroundColor = Color.FromHex("#FFFFFF");
                btnyearFemale.BackgroundColor = Color.FromHex("#FFFFFF");
            }
        }

        /// <summary>
        /// Closes the month view and copies monthValue to the pressed button when it is the open
        /// view; otherwise opens it alone and highlights the month button.
        /// </summary>
        private void showmonthpicker(object sender, EventArgs e)
        {
            if (dateviewMale.IsVisible == false && MonthviewMale.IsVisible == true)
            {
                MonthviewMale.IsVisible = false;
                ((Button)sender).Text = MonthviewMale.monthValue;
            }
            else
            {
                ((Grid)this.Content).Children.Remove(scrollview);
                dateviewMale.IsVisible = false;
                MonthviewMale.IsVisible = true;
                yearviewMale.IsVisible = false;
                btnDateMale.BackgroundColor = Color.FromHex("#FFFFFF");
                btnMonthMale.BackgroundColor = Color.FromHex("#03e3df");
                btnyearMale.BackgroundColor = Color.FromHex("#FFFFFF");
            }
        }

        /// <summary>
        /// Female-side copy of the month toggle.
        /// </summary>
        private void showmonthpicker2(object sender, EventArgs e)
        {
            if (dateviewFemale.IsVisible == false && MonthviewFemale.IsVisible == true)
            {
                MonthviewFemale.IsVisible = false;
                ((Button)sender).Text = MonthviewFemale.monthValue;
            }
            else
            {
                ((Grid)this.Content).Children.Remove(scrollview);
                dateviewFemale.IsVisible = false;
                MonthviewFemale.IsVisible = true;
                yearviewFemale.IsVisible = false;
                btnDateFemale.BackgroundColor = Color.FromHex("#FFFFFF");
                btnMonthFemale.BackgroundColor = Color.FromHex("#03e3df");
                btnyearFemale.BackgroundColor = Color.FromHex("#FFFFFF");
            }
        }

        /// <summary>
        /// The test checks only the year view, and the chosen year is written to btnyearMale rather
        /// than to the pressed button.
        /// </summary>
        private void showyearpicker(object sender, EventArgs e)
        {
            if (yearviewMale.IsVisible == true)
            {
                yearviewMale.IsVisible = false;
                btnyearMale.Text = yearviewMale.yearValue;
            }
            else
            {
                ((Grid)this.Content).Children.Remove(scrollview);
                dateviewMale.IsVisible = false;
                MonthviewMale.IsVisible = false;
                yearviewMale.IsVisible = true;
                btnDateMale.BackgroundColor = Color.FromHex("#FFFFFF");
                btnMonthMale.BackgroundColor = Color.FromHex("#FFFFFF");
                btnyearMale.BackgroundColor = Color.FromHex("#03e3df");
            }
        }

        /// <summary>
        /// Female-side copy of the year toggle, writing to btnyearFemale.
        /// </summary>
        private void showyearpicker2(object sender, EventArgs e)
        {
            if (yearviewFemale.IsVisible == true)
            {
                yearviewFemale.IsVisible = false;
                btnyearFemale.Text = yearviewFemale.yearValue;
            }
            else
            {
                ((Grid)this.Content).Children.Remove(scrollview);
                dateviewFemale.IsVisible = false;
                MonthviewFemale.IsVisible = false;
                yearviewFemale.IsVisible = true;
                btnDateFemale.BackgroundColor = Color.FromHex("#FFFFFF");
                btnMonthFemale.BackgroundColor = Color.FromHex("#FFFFFF");
                btnyearFemale.BackgroundColor = Color.FromHex("#03e3df");
            }
        }

        /// <summary>
        /// Flips gennInterstitialads, so any value other than 0 becomes 0, then returns false so
        /// the default back navigation goes ahead; the base result is ignored.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            if (clsGen.gennInterstitialads == 0)
            {
                clsGen.gennInterstitialads = 1;
            }
            else
            {
                clsGen.gennInterstitialads = 0;
            }

            return false;
        }

        /// <summary>
        /// Builds a "city, selection" label for Europe/ and America/ IDs, for example
        /// "America/New_York" with selection "USA" gives "New York, USA". Other IDs keep only the
        /// current selection. Any exception, including a null string, is swallowed and leaves the
        /// picker unchanged.
        /// </summary>
        public void GetTimeZone(string timezonestring, Picker timezone)
        {
            try
            {
                string place;
                if (timezonestring.Contains("Europe/") || timezonestring.Contains("America/"))
                {
                    place = $"{timezonestring.Replace("Europe/", "").Replace("America/", "").Replace("/", " ").Replace("_", " ")}, {timezone.SelectedItem}";

                }
                else
                {
                    place = $"{timezone.SelectedItem}";
                }
                // The ID is cut at its first space before lookup, so "Asia/Kolkata xyz" is looked
                // up as "Asia/Kolkata".
                if (timezonestring.Contains(" "))
                {
                    timezonestring = timezonestring.Substring(0, timezonestring.IndexOf(" "));
                }
                // Only the throw matters here: an unknown ID jumps to the catch before
                // SelectedItem is set, so the new label is applied only for IDs the system knows.
                TimeZoneInfo tst = TimeZoneInfo.FindSystemTimeZoneById(timezonestring);
                timezone.SelectedItem = place;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks for a gender only when neither first-side radio has Value 0-versus-1 chosen, that
        /// is both are 0; a new popup is built and subscribed on each such toggle.
        /// </summary>
        private void chkVedic_Toggled(object sender, ToggledEventArgs e)
        {
            if (object.Equals(rbtnMale1.Value, 0) && object.Equals(rbtnFemale1.Value, 0))
            {
                torsaTro.Popup.ItemSelectedPopup itemSelectedPopup = new torsaTro.Popup.ItemSelectedPopup();
                itemSelectedPopup.itemSelected += SelectedItem;
                itemSelectedPopup.Show("Select Gender...", new List<string>() { "Male", "Female" }, "lbl");
            }
        }

        /// <summary>
        /// Only the first side is set; any text other than Male or Female does nothing.
        /// </summary>
        private void SelectedItem(string txt)
        {
            if (txt == "Male")
            {
                RadioMale(rbtnMale1);
            }
            else if (txt == "Female")
            {
                RadioFemale(rbtnFemale1);
            }
        }

        /// <summary>
        /// Puts the suggestion scroll view over grid cell 0,0 and fills it with a fresh City picker
        /// for the male place data; the picker handlers and OnAppearing take it off again.
        /// </summary>
        private void clickstate(object sender, EventArgs e)
        {
            ((Grid)this.Content).Children.Add(scrollview, 0, 0);
            stkSuggestion.Children.Clear();
            stkSuggestion.Children.Add(clsCommon.GetPicker("City*", clsCommon.GetPlace("male").Data
                , "America", "male"));
        }

        void clickstate2(object sender, EventArgs e)
        {
            ((Grid)this.Content).Children.Add(scrollview, 0, 0);
            stkSuggestion.Children.Clear();
            stkSuggestion.Children.Add(clsCommon.GetPicker("City*", clsCommon.GetPlace("female").Data
                , "America", "female"));
        }

        #region clickbtns


        /// <summary>
        /// The continuation runs on a thread-pool thread, so the loading page is hidden through the
        /// main thread; t.Result is read only after the fault and cancel check.
        /// </summary>
        void clicklocation1(object sender, EventArgs e)
        {

            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            var locator1 = CrossGeolocator.Current;

            locator1.GetPositionAsync().ContinueWith(t =>
            {
                // A refused, failed or timed-out request hides the loading page again.
                if (t.IsFaulted || t.IsCanceled) { Device.BeginInvokeOnMainThread(() => DependencyService.Get<IActivityIndicator>().HideLoadingPage()); return; }
                GetAddressFromLatLon(t.Result.Latitude, t.Result.Longitude, "male");
            });
        }

        /// <summary>
        /// Same as the first location handler but passes "Female" as the side.
        /// </summary>
        void clicklocation2(object sender, EventArgs e)
        {


            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            var locator1 = CrossGeolocator.Current;

            locator1.GetPositionAsync().ContinueWith(t =>
            {
                // A refused, failed or timed-out request hides the loading page again.
                if (t.IsFaulted || t.IsCanceled) { Device.BeginInvokeOnMainThread(() => DependencyService.Get<IActivityIndicator>().HideLoadingPage()); return; }
                GetAddressFromLatLon(t.Result.Latitude, t.Result.Longitude, "Female");
            });

        }

        #endregion

        /// <summary>
        /// RadioMale and RadioFemale both go to the first-side handler, so the colours applied
        /// depend on the button's Content, not on which helper was called.
        /// </summary>
        void RadioMale(object sender)
        {
            this.OnMalegenderRadioButtonGroup_CheckedChanged(sender, null);
        }

        void RadioFemale(object sender)
        {
            this.OnMalegenderRadioButtonGroup_CheckedChanged(sender, null);
        }

        /// <summary>
        /// Clears the suggestion view whenever the page shows again; base.OnAppearing is not
        /// called.
        /// </summary>
        protected override void OnAppearing()
        {
            ((Grid)this.Content).Children.Remove(scrollview);
        }

        /// <summary>
        /// Reads Mtime and returns whether its hours and minutes are in range, showing an alert if
        /// not. For 12:30:00 the text splits into "12", "30", "00", giving h = 12 and m = 30, so it
        /// returns true. A day part such as "1.02:00:00" makes int.Parse throw instead of returning
        /// false.
        /// </summary>
        public bool settime()
        {
            TimeSpan ts1 = Mtime.Time;
            string[] s1 = ts1.ToString().Split(':');
            int nmin1 = 0;
            // If the minutes part contains "h", the hour is replaced by the current hour plus 12
            // and then 12 is subtracted from it.
            if (s1[1].Contains("h"))
            {
                s1[0] = DateTime.Now.AddHours(12).Hour.ToString();
                nmin1 = 12;
            }
            int h = int.Parse(s1[0]) - nmin1;
            // Any text after a space in the minutes part is dropped before parsing.
            string[] s2 = s1[1].Split(' ');
            int m = int.Parse(s2[0]);
            if (h < 0 || h > 23)
            {
                international.clsAlert.Show("Invalid Format", "Enter Correct Hours!");
                return false;
            }

            if (m < 0 || m > 59)
            {
                international.clsAlert.Show("Invalid Format", "Enter Correct Minutes!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Repeats the checks of settime on the same Mtime value.
        /// </summary>
        public bool settime2()
        {
            TimeSpan ts1 = Mtime.Time;
            string[] s1 = ts1.ToString().Split(':');
            int nmin1 = 0;
            if (s1[1].Contains("h"))
            {
                s1[0] = DateTime.Now.AddHours(12).Hour.ToString();
                nmin1 = 12;
            }
            int h = int.Parse(s1[0]) - nmin1;
            string[] s2 = s1[1].Split(' ');
            int m = int.Parse(s2[0]);
            if (h < 0 || h > 23)
            {
                international.clsAlert.Show("Invalid Format", "Enter Correct Hours!");
                return false;
            }

            if (m < 0 || m > 59)
            {
                international.clsAlert.Show("Invalid Format", "Enter Correct Minutes!");
                return false;
            }
            return true;
        }

    }
}
