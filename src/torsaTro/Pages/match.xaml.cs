/*
 * Collects birth details for two people (name, date, time of day, gender, place, coordinates and
 * time zone) and passes them to MatchMakingcarousel. Each side's date is chosen through a chain of
 * date, month and year views that write into button labels, and those labels, the time pickers and
 * the entries are read back when submitting or saving. Records arrive through
 * Application.Current.Properties keys when the page appears, and place search results arrive
 * through spMale and spFemale. Submit requires both dates to be valid, stores a combined record
 * under bdMM, and pushes the carousel with the second person in a list and the first passed alone.
 * Save needs a stored login and a permission check, then writes one person as JSON to a text file
 * in a folder picked in a popup.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Popups;
using Supremes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class match : ContentPage
    {
        /// <summary>
        /// Translates the text of the controls under stkTitle and mainGrid; the constructor applies
        /// it once to each.
        /// </summary>
        torsaTro.Gen_Classes.clsLanguage lang = new Gen_Classes.clsLanguage();
        /// <summary>
        /// InitializeComponent must run first, because the XAML-named controls used by LoadLanguage
        /// and loadButtonValues are null until then.
        /// </summary>
        public match()
        {
            InitializeComponent();
            lang.LoadLanguage(stkTitle);
            lang.LoadLanguage(mainGrid);
            loadButtonValues();
            clsGen.CurrentPage = "match";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A record under "SelectedTorsaTroMale" is removed after it is applied, so it fills
            // the first person only once. "SelectedTorsaTro" is left in place and is applied
            // again on every appearance.
            if (Application.Current.Properties.ContainsKey("SelectedTorsaTroMale"))
            {
                // The stored value is a JSON string; a value that is not valid torsatro JSON makes
                // this throw inside OnAppearing.
                var selBD = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["SelectedTorsaTroMale"].ToString());
                setEntryValuesFirstPerson(selBD);
                Application.Current.Properties.Remove("SelectedTorsaTroMale");
            }
            else if (Application.Current.Properties.ContainsKey("SelectedTorsaTro"))
            {
                var selBD = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["SelectedTorsaTro"].ToString());
                setEntryValuesFirstPerson(selBD);
            }

            if (Application.Current.Properties.ContainsKey("SelectedTorsaTroFemale"))
            {
                var selBD = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["SelectedTorsaTroFemale"].ToString());
                setEntryValuesSecondPerson(selBD);
                Application.Current.Properties.Remove("SelectedTorsaTroFemale");
            }
        }
        /// <summary>
        /// Copies a record into the first person's controls. Hour, Minutes and Seconds go through
        /// Convert.ToInt32, so null becomes 0 and non-numeric text throws FormatException.
        /// </summary>
        private void setEntryValuesFirstPerson(torsatro bd)
        {
            CultureInfo provider = new CultureInfo("en-US");
            EntMName.Text = bd.Name;
            // Only the exact, case-sensitive text "Female" checks this button; "female", null or
            // any other value sets it to false.
            rbtnFemale1.IsChecked = bd.gender == "Female" ? true : false;
            btnyearMale.Text = bd.Year;
            btnMonthMale.Text = bd.Month;
            btnDateMale.Text = bd.Date;
            // Example: Hour "9", Minutes "5", Seconds "0" gives 09:05:00.
            Mtime.Time = new TimeSpan(Convert.ToInt32(bd.Hour), Convert.ToInt32(bd.Minutes), Convert.ToInt32(bd.Seconds));
            setLattLongValueFirstPerson(bd.Lattitude, bd.Longitude, bd.TimeZone);
            EntMPlace.Text = bd.Place;

        }
        private void setLattLongValueFirstPerson(string latitude, string longitude, string Zone)
        {
            entTimezoneMale.Text = Zone;
            entLattMale.Text = latitude;
            entLongMale.Text = longitude;
        }

        /// <summary>
        /// Mirror of setEntryValuesFirstPerson for the second person's controls, with the same
        /// conversion and gender rules.
        /// </summary>
        private void setEntryValuesSecondPerson(torsatro bd)
        {
            CultureInfo provider = new CultureInfo("en-US");
            EntFName.Text = bd.Name;
            rbtnFemale2.IsChecked = bd.gender == "Female" ? true : false;
            btnyearFemale.Text = bd.Year;
            btnMonthFemale.Text = bd.Month;
            btnDateFemale.Text = bd.Date;
            Ftime.Time = new TimeSpan(Convert.ToInt32(bd.Hour), Convert.ToInt32(bd.Minutes), Convert.ToInt32(bd.Seconds));
            setLattLongValueSecondPerson(bd.Lattitude, bd.Longitude, bd.TimeZone);
            EntFPlace.Text = bd.Place;

        }
        private void setLattLongValueSecondPerson(string latitude, string longitude, string Zone)
        {
            entTimezoneFemale.Text = Zone;
            entLattFemale.Text = latitude;
            entLongFemale.Text = longitude;
        }


        /// <summary>
        /// The female date is checked first, and because || short-circuits, the male date is
        /// checked only after that one passes. At most one alert appears per tap.
        /// </summary>
        private async void btnSubmit_Click(object sender, EventArgs e)
        {
            // Both dates are checked first; an invalid one shows its alert, reopens its date view
            // and stops the submit.
            if (!await validatedateFeMale() || !await validatedateMale())
                return;
            // The combined record is stored as JSON under bdMM before navigation; it is replaced
            // on every successful submit.
            Application.Current.Properties["bdMM"] = JsonConvert.SerializeObject(getbdMM());
            torsatro bdm = new torsatro(), bdf = new torsatro();
            setBDValuesFirstPerson(bdm);
            setBDValuesSecondPerson(bdf);
            // Argument order matters: the second person goes in the list and the first is passed
            // on its own.
            await Navigation.PushAsync(new MatchMakingcarousel(new List<torsatro> { bdf }, bdm));
        }

        /// <summary>
        /// Builds one flat record of both sides. Times come from TimeSpan components without
        /// padding, so 08:05:03 becomes "8", "5", "3". The day part of a span is not included.
        /// </summary>
        private clsTorsatroMM getbdMM()
        {
            var t = DateTime.Now;
            clsTorsatroMM b = new clsTorsatroMM()
            {
                MName = EntMName.Text,
                MDate = btnDateMale.Text,
                MMonth = btnMonthMale.Text,
                MYear = btnyearMale.Text,
                MHour = Mtime.Time.Hours.ToString(),
                MMinutes = Mtime.Time.Minutes.ToString(),
                MSeconds = Mtime.Time.Seconds.ToString(),
                MTimeZone = entTimezoneMale.Text,
                MLattitude = entLattMale.Text,
                MLongitude = entLongMale.Text,
                MPlace = EntMPlace.Text,

                FName = EntFName.Text,
                FDate = btnDateFemale.Text,
                FMonth = btnMonthFemale.Text,
                FYear = btnyearFemale.Text,
                FHour = Ftime.Time.Hours.ToString(),
                FMinutes = Ftime.Time.Minutes.ToString(),
                FSeconds = Ftime.Time.Seconds.ToString(),
                FTimeZone = entTimezoneFemale.Text,
                FLattitude = entLattFemale.Text,
                FLongitude = entLongFemale.Text,
                FPlace = EntFPlace.Text,
                MyAPIKey = clsApi.MyAPIKey,
                transitTime = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second),
            };
            return b;
        }

        private void loadButtonValues()
        {
            // The date buttons and times start at now (once, so returning from another page, e.g.
            // searchplace, keeps the chosen times); today's date always passes validatedateMale
            // and validatedateFeMale.
            var d = DateTime.Now;
            // TimeSpan is a value type, so the two pickers receive separate copies and change
            // independently afterwards.
            Mtime.Time = Ftime.Time = new TimeSpan(d.Hour, d.Minute, d.Second);
            btnyearFemale.Text = d.Year.ToString();
            btnyearMale.Text = d.Year.ToString();
            // Month and day are written unpadded, so 3 March gives "3" and "3". The validators and
            // Convert.ToInt32 read them back the same way.
            btnMonthFemale.Text = d.Month.ToString();
            btnDateFemale.Text = d.Day.ToString();
            btnMonthMale.Text = d.Month.ToString();
            btnDateMale.Text = d.Day.ToString();
        }

        /// <summary>
        /// Maps its eleven string arguments one-to-one onto a bdshort. The API key comes from
        /// clsSetting.MyAPIKey, while getbdMM uses clsApi.MyAPIKey.
        /// </summary>
        private bdshort setbdShortVal(string name, string date, string month, string year, string hour, string minutes, string seconds, string timezone,
             string latt, string longi, string place)
        {
            bdshort b = new bdshort
            {
                Name = name,
                Date = date,
                Month = month,
                Year = year,
                Hour = hour,
                Minutes = minutes,
                Seconds = seconds,
                TimeZone = timezone,
                Place = place,
                Lattitude = latt,
                Longitude = longi,
                MyAPIKey = clsSetting.MyAPIKey
            };
            return b;
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Replacing MainPage with a new NavigationPage discards this page and its whole
            // navigation stack, so the entered data is lost.
            Application.Current.MainPage = new NavigationPage(new HomePage());
        }

        private void btnSearchPlaceFemale_Clicked(object sender, EventArgs e)
        {
            searchplace s = new searchplace();
            // Gender 1 marks the search as being for the second person's place;
            // btnSearchPlaceMale_Clicked passes 0 for the first.
            s.Gender = 1;
            Navigation.PushAsync(s);
        }

        private void btnSearchPlaceMale_Clicked(object sender, EventArgs e)
        {
            searchplace s = new searchplace();
            s.Gender = 0;
            Navigation.PushAsync(s);
        }

        /// <summary>
        /// Reads placeList objects stored under spMale and spFemale and fills that side's
        /// coordinates, time zone and place. The keys are not removed, so every call applies the
        /// last stored result again.
        /// </summary>
        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            placeList p = new placeList();
            if (Application.Current.Properties.ContainsKey("spMale"))
            {
                p = (placeList)Application.Current.Properties["spMale"];
                // The number and its sign text are joined into one string, and that string is what
                // gets saved and submitted as Lattitude.
                entLattMale.Text = p.latitude + p.latsign;
                entLongMale.Text = p.longitude + p.longsign;
                entTimezoneMale.Text = p.Timezone;
                // The place is shown as "placename, country".
                EntMPlace.Text = p.placename + ", " + p.country;
            }
            if (Application.Current.Properties.ContainsKey("spFemale"))
            {
                p = (placeList)Application.Current.Properties["spFemale"];
                entLattFemale.Text = p.latitude + p.latsign;
                entLongFemale.Text = p.longitude + p.longsign;
                entTimezoneFemale.Text = p.Timezone;
                EntFPlace.Text = p.placename + ", " + p.country;
            }
        }

        private void btnDate_ClickedMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = true;
        }

        private void btnMonth_ClickedMale(object sender, EventArgs e)
        {
            MonthviewMale.IsVisible = true;
            // Not awaited. When the current day, month and year don't form a date, the alert runs
            // and the validator hides the month view just opened and shows the date view.
            validatedateMale();
        }

        private void btnyear_ClickedMale(object sender, EventArgs e)
        {
            yearviewMale.IsVisible = true;
            validatedateMale();
        }

        private void dateview_btnNextChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = true;
        }

        private async void Monthview_btnMonthChangeMale(object sender, EventArgs e)
        {
            var s = (Button)sender;
            // The month is taken from ClassId, not Text, so the label a button shows can differ
            // from the number stored.
            btnMonthMale.Text = s.ClassId;
            // The half-second pause leaves the tapped month in view before the year view replaces
            // it.
            await Task.Delay(500);
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = true;
        }
        /// <summary>
        /// A day, month and year form a date only if the DateTime constructor accepts them. Day 30
        /// with month 2 throws ArgumentOutOfRangeException, empty text throws FormatException, and
        /// null converts to 0, which is also out of range. Each of these lands in the catch.
        /// </summary>
        private async Task<bool> validatedateMale()
        {
            try
            {
                DateTime d = new DateTime(Convert.ToInt32(btnyearMale.Text), Convert.ToInt32(btnMonthMale.Text), Convert.ToInt32(btnDateMale.Text));
                return true;
            }
            catch (Exception e)
            {
                await DisplayAlert("Kundli Chakra 2023", "Invalid Date", "Ok");
                yearviewMale.IsVisible = false;
                MonthviewMale.IsVisible = false;
                // On failure the chain restarts at the day view, since the day is the part most
                // often out of range for a new month.
                dateviewMale.IsVisible = true;
                return false;
            }
        }

        /// <summary>
        /// Same rules as validatedateMale, applied to the second person's buttons and views.
        /// </summary>
        private async Task<bool> validatedateFeMale()
        {
            try
            {
                DateTime d = new DateTime(Convert.ToInt32(btnyearFemale.Text), Convert.ToInt32(btnMonthFemale.Text), Convert.ToInt32(btnDateFemale.Text));
                return true;
            }
            catch (Exception e)
            {
                await DisplayAlert("Kundli Chakra 2023", "Invalid Date", "Ok");
                yearviewFemale.IsVisible = false;
                MonthviewFemale.IsVisible = false;
                dateviewFemale.IsVisible = true;
                return false;
            }
        }

        /// <summary>
        /// Picking a day moves on to the month view, and picking a month moves on to the year view,
        /// so a full pick runs day, month, year.
        /// </summary>
        private async void dateview_btnDateChangeMale(object sender, EventArgs e)
        {
            var s = (Button)sender;
            btnDateMale.Text = s.Text;
            await Task.Delay(500);
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = true;
        }

        private void Monthview_btnPreviousChangeMale(object sender, EventArgs e)
        {
            MonthviewMale.IsVisible = false;
            dateviewMale.IsVisible = true;
        }

        private void Monthview_btnNextChangeMale(object sender, EventArgs e)
        {
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = true;
        }

        private void yearview_btnNextChangeMale(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Choosing a year ends the chain; no view is left open.
        /// </summary>
        private void yearview_btnYearChangeMale(object sender, EventArgs e)
        {
            var s = (Button)sender;
            btnyearMale.Text = s.Text;
            yearviewMale.IsVisible = false;
        }

        private void yearview_btnPreviousChangeMale(object sender, EventArgs e)
        {
            yearviewMale.IsVisible = false;
            MonthviewMale.IsVisible = true;
        }

        private void btnDate_ClickedFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = true;
        }

        private void btnMonth_ClickedFemale(object sender, EventArgs e)
        {
            // Not awaited, like the first person's version; an invalid date sends the second
            // person back to the day view.
            MonthviewFemale.IsVisible = true;
            validatedateFeMale();
        }

        private void btnyear_ClickedFemale(object sender, EventArgs e)
        {
            yearviewFemale.IsVisible = true;
            validatedateFeMale();
        }

        private void dateview_btnNextChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = true;
        }

        private async void Monthview_btnMonthChangeFemale(object sender, EventArgs e)
        {
            var s = (Button)sender;
            btnMonthFemale.Text = s.ClassId;
            await Task.Delay(500);
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = true;
        }

        private async void dateview_btnDateChangeFemale(object sender, EventArgs e)
        {
            var s = (Button)sender;
            btnDateFemale.Text = s.Text;
            await Task.Delay(500);
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = true;
        }

        private void Monthview_btnPreviousChangeFemale(object sender, EventArgs e)
        {
            MonthviewFemale.IsVisible = false;
            dateviewFemale.IsVisible = true;
        }

        private void Monthview_btnNextChangeFemale(object sender, EventArgs e)
        {
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = true;
        }

        private void yearview_btnNextChangeFemale(object sender, EventArgs e)
        {
        }

        private void yearview_btnYearChangeFemale(object sender, EventArgs e)
        {
            var s = (Button)sender;
            btnyearFemale.Text = s.Text;
            yearviewFemale.IsVisible = false;
        }

        private void yearview_btnPreviousChangeFemale(object sender, EventArgs e)
        {
            yearviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = true;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Resets the first person's name, gender, date, time and coordinates to blank or now. It
        /// does not change spMale, so a later run of ContentPage_Appearing can refill the
        /// coordinates.
        /// </summary>
        private void tapNew_Tapped(object sender, EventArgs e)
        {
            DateTime d = DateTime.Now;
            EntMName.Text = "";
            rbtnMale1.IsChecked = true;
            btnyearMale.Text = d.Year.ToString();
            btnMonthMale.Text = d.Month.ToString();
            btnDateMale.Text = d.Day.ToString();
            Mtime.Time = new TimeSpan(d.Hour, d.Minute, d.Second);
            entTimezoneMale.Text = "";
            entLattMale.Text = "";
            entLongMale.Text = "";
        }

        private void tapOpen1_Tapped(object sender, EventArgs e)
        {
            open("Male");
        }

        private void tapSave1_Tapped(object sender, EventArgs e)
        {
            save("Male");
        }

        /// <summary>
        /// Same reset for the second person, which also sets gender to male.
        /// </summary>
        private void tapNew2_Tapped(object sender, EventArgs e)
        {
            DateTime d = DateTime.Now;
            EntFName.Text = "";
            rbtnMale2.IsChecked = true;
            btnyearFemale.Text = d.Year.ToString();
            btnMonthFemale.Text = d.Month.ToString();
            btnDateFemale.Text = d.Day.ToString();
            Ftime.Time = new TimeSpan(d.Hour, d.Minute, d.Second);
            entTimezoneFemale.Text = "";
            entLattFemale.Text = "";
            entLongFemale.Text = "";
        }

        private void tapOpen2_Tapped(object sender, EventArgs e)
        {
            open("Female");
        }

        private void tapSave2_Tapped(object sender, EventArgs e)
        {
            save("Female");
        }

        /// <summary>
        /// The person argument ("Male" or "Female") is passed to openTorsatro unchanged. Without a
        /// stored LoginCredential, the login page opens instead. If checkPermission returns false,
        /// nothing happens.
        /// </summary>
        private async void open(string person = "")
        {
            if (Xamarin.Essentials.Preferences.ContainsKey("LoginCredential"))
            {
                if (await clsGen.checkPermission())
                {
                    openTorsatro ob = new openTorsatro(person);
                    await Navigation.PushAsync(ob);
                }
            }
            else
            {
                Navigation.PushAsync(new loginuser(true));
            }
        }

        /// <summary>
        /// Flow: login check, permission check, folder and name popup, create or confirm overwrite
        /// of the file, fill the record, then write it. Saying No to the overwrite prompt or
        /// closing the popup without saving leaves every file as it was.
        /// </summary>
        private async void save(string person)
        {
            if (Xamarin.Essentials.Preferences.ContainsKey("LoginCredential"))
            {
                if (await clsGen.checkPermission())
                {
                    string torsatrofolder = clsAPItorsatromethods.torsatrofile;

                    // The check is ordinal and case-sensitive, so "Female" contains "male" but not
                    // "Male" and chooses the second person.
                    string n = person.Contains("Male") ? EntMName.Text : EntFName.Text;
                    PopupSaveFolder popup = new PopupSaveFolder(n);

                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
                    // The awaited popup result is the folder name; the file name and the category
                    // are read from the popup after it closes.
                    string folderName = await popup.PopupClosedTask;
                    string filename = popup.Filename;
                    if (popup.save)
                    {
                        string doc = System.IO.Path.Combine(torsatrofolder, folderName);
                        if (!System.IO.Directory.Exists(doc))
                        {
                            System.IO.Directory.CreateDirectory(doc);
                        }

                        // Path.Combine discards torsatrofolder if folderName is rooted, and the
                        // later SaveData call combines again; when the first argument is already
                        // rooted, Path.Combine returns it unchanged.
                        string backingFile = System.IO.Path.Combine(doc, filename + ".txt");
                        if (!System.IO.File.Exists(backingFile))
                        {
                            // Close releases the handle returned by File.Create right away, so
                            // SaveData can open the same path for writing.
                            System.IO.File.Create(backingFile).Close();
                        }
                        else
                        {
                            if (!await DisplayAlert("Kundli Chakra", "File Already Exists.\nDo You Want to Replace?", "Replace", "No"))
                            {
                                return;
                            }
                        }
                        torsatro bd = new torsatro();
                        if (person.Contains("Male"))
                        {
                            setBDValuesFirstPerson(bd);
                        }
                        else
                        {
                            setBDValuesSecondPerson(bd);
                        }

                        bd.fileName = filename;
                        bd.Token = clsGen.Token;
                        // The new id is not checked against ids already saved.
                        bd.torsatroId = CreateRandomId();
                        // Takes the category id from the popup's selected item.
                        bd.catid = popup.selecteditem.catid;
                        string json = JsonConvert.SerializeObject(bd);
                        if (await SaveData(json, backingFile, torsatrofolder))
                            await DisplayAlert("Saved", "Torsatro Saved", "Ok");
                        else
                            await DisplayAlert("Kundli Chakra", "Error Saving Data", "Ok");
                    }
                }
            }
            else {
                Navigation.PushAsync(new loginuser(true));
            }

        }
        /// <summary>
        /// Returns true once the text is written and false on any exception, whose details are
        /// dropped. File.CreateText truncates an existing file, so an approved replace overwrites
        /// the old record rather than appending to it.
        /// </summary>
        public async Task<bool> SaveData(string Data, string filename, string folder)
        {
            try
            {
                var downloadFile = System.IO.Path.Combine(folder, filename);
                using (var writer = System.IO.File.CreateText(downloadFile))
                {
                    // WriteLineAsync adds a line terminator after the JSON. Leaving the using
                    // block disposes the writer, which flushes the text to disk.
                    await writer.WriteLineAsync(Data);
                }
                return true;

            }
            catch (Exception e)
            {
                return false;
            }


        }
        /// <summary>
        /// Random.Next excludes its upper bound, so ids run from "Bd0" to "Bd9999998" without
        /// padding; for example, 42 gives "Bd42". A fresh Random is created on every call.
        /// </summary>
        private string CreateRandomId()
        {
            Random rand = new Random();
            return "Bd" + rand.Next(0, 9999999).ToString();
        }
        /// <summary>
        /// Reads the first person's controls into the record, the inverse of
        /// setEntryValuesFirstPerson. Time parts are unpadded strings, and the ayanamsha is taken
        /// from the current app setting at save time.
        /// </summary>
        private void setBDValuesFirstPerson(torsatro bd)
        {
            bd.Name = EntMName.Text;
            bd.Date = btnDateMale.Text;
            bd.Month = btnMonthMale.Text;
            bd.Year = btnyearMale.Text;
            bd.Hour = Mtime.Time.Hours.ToString();
            bd.Minutes = Mtime.Time.Minutes.ToString();
            bd.Seconds = Mtime.Time.Seconds.ToString();
            // Gender depends only on rbtnMale1: checked gives "Male", and anything else, including
            // neither button checked, gives "Female".
            bd.gender = rbtnMale1.IsChecked ? "Male" : "Female";
            bd.TimeZone = entTimezoneMale.Text;
            bd.Place = EntMPlace.Text;
            bd.Lattitude = entLattMale.Text;
            bd.Longitude = entLongMale.Text;
            bd.ayanmasa = clsAppSettings.Ayanamsha;
        }
        /// <summary>
        /// Same mapping for the second person, with gender decided by rbtnMale2.
        /// </summary>
        private void setBDValuesSecondPerson(torsatro bd)
        {
            bd.Name = EntFName.Text;
            bd.Date = btnDateFemale.Text;
            bd.Month = btnMonthFemale.Text;
            bd.Year = btnyearFemale.Text;
            bd.Hour = Ftime.Time.Hours.ToString();
            bd.Minutes = Ftime.Time.Minutes.ToString();
            bd.Seconds = Ftime.Time.Seconds.ToString();
            bd.gender = rbtnMale2.IsChecked ? "Male" : "Female";
            bd.TimeZone = entTimezoneFemale.Text;
            bd.Place = EntFPlace.Text;
            bd.Lattitude = entLattFemale.Text;
            bd.Longitude = entLongFemale.Text;
            bd.ayanmasa = clsAppSettings.Ayanamsha;
        }
    }
}
