/*
 * Builds a match-making set of one first person and a list of second-person cards. Each card is
 * filled either from a saved record picked on the openTorsatro page or from a new entry made in a
 * shared PopupBD popup. Picked records come back in two ways: the popup's completed
 * PopupClosedTask, read in chkPopResult, or Application.Current.Properties keys, read in
 * OnAppearing after open has set blnOpen. lstSecondPerson holds the card texts, with "" for an
 * empty card, and torsatroVals holds the records of the filled cards in the same order. index
 * links a tapped card to the slot that addToCollection fills. Continue stores the first pair under
 * "bdMM" and passes all filled cards with the first person to MatchMakingcarousel.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Popups;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class matchMakingBD : ContentPage
    {
        /// <summary>
        /// One popup instance is reused for every entry, so the PopupClosedTask from its last
        /// showing can still be read when the page reappears.
        /// </summary>
        PopupBD popup = new PopupBD(2);
        /// <summary>
        /// False only until the first OnAppearing has loaded the starting person and added the
        /// first empty card.
        /// </summary>
        public bool appear;
        torsatro bd1;
        torsatro bd2;
        /// <summary>
        /// Set just before openTorsatro is pushed, so the next OnAppearing reads the returned
        /// selection instead of checking the popup result.
        /// </summary>
        bool blnOpen = false;
        /// <summary>
        /// Set on Continue so that the appearance on return from the carousel does nothing.
        /// </summary>
        bool blnSubmit = false;
        /// <summary>
        /// Card slot filled by the next second-person result. The card Open and New buttons set it,
        /// and it keeps its value until one of them changes it.
        /// </summary>
        int index;
        /// <summary>
        /// Records of filled cards only, in card order. The first one is the pair stored on
        /// Continue.
        /// </summary>
        public List<torsatro> torsatroVals = new List<torsatro>();
        ObservableCollection<string> lstSecondPerson = new ObservableCollection<string>();

        public matchMakingBD()
        {
            InitializeComponent();
            BindingContext = this;
            cvSecondPerson.ItemsSource = lstSecondPerson;
            clsGen.CurrentPage = "matchMakingBD";
            loadlang();
        }
        private void loadlang()
        {
            lbfirstperson.Text = clsLanguage.getLanguageString("First Person");
            lbsecondperson.Text = clsLanguage.getLanguageString("Second Person");
            btnOpen.Text = clsLanguage.getLanguageString("Open");
            btAddNew.Text = clsLanguage.getLanguageString("New");
            btnAddNewSecondPerson.Text = clsLanguage.getLanguageString("Add More");
            btnSubmit.Text = clsLanguage.getLanguageString("Continue") + " >";
            Title = clsLanguage.getLanguageString("Match Making");
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Only the first appearance after Continue is skipped, because the flag is cleared
            // here.
            if (blnSubmit)
            { blnSubmit = false; return; }
            if (appear)
            {
                if (!blnOpen)
                {
                    try
                    {
                        // chkPopResult applies only "Ok", so for these three results the same
                        // popup is pushed again and its next result awaited. The IsCompleted check
                        // keeps Result from blocking.
                        if (popup.PopupClosedTask != null && popup.PopupClosedTask.IsCompleted && popup.PopupClosedTask.Result == "Open")
                        {
                            await chkPopResult();
                            return;
                        }
                        if (popup.PopupClosedTask != null && popup.PopupClosedTask.IsCompleted && popup.PopupClosedTask.Result == "Save")
                        {
                            await chkPopResult();
                            return;
                        }
                        if (popup.PopupClosedTask != null && popup.PopupClosedTask.IsCompleted && popup.PopupClosedTask.Result == "Place")
                        {
                            await chkPopResult();
                            return;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // Returning from openTorsatro delivers the choice through one of two
                    // Properties keys, and only one of them is handled per return. The key is
                    // removed after use so a later appearance does not apply it again.
                    if (Application.Current.Properties.ContainsKey("SelectedTorsaTroMale"))
                    {
                        bd1 = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["SelectedTorsaTroMale"].ToString());
                        setValues(bd1, lblFirstPerson);
                        Application.Current.Properties.Remove("SelectedTorsaTroMale");
                    }
                    else if (Application.Current.Properties.ContainsKey("SelectedTorsaTroFemale"))
                    {
                        bd2 = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["SelectedTorsaTroFemale"].ToString());
                        addToCollection(bd2);
                        Application.Current.Properties.Remove("SelectedTorsaTroFemale");
                    }
                    // Reset even when neither key is present, so the next appearance goes back to
                    // the popup check.
                    blnOpen = false;
                }
            }
            else
            {
                // First appearance: the person in Properties["bd"], if any, becomes the first
                // person, and one empty second-person card is added.
                if (Application.Current.Properties.ContainsKey("bd"))
                {
                    string bdVals = Application.Current.Properties["bd"].ToString();
                    bd1 = JsonConvert.DeserializeObject<torsatro>(bdVals);
                    setValues(bd1, lblFirstPerson);
                }
                lstSecondPerson.Insert(0, "");
                appear = true;
            }
        }
        /// <summary>
        /// Flattens the pair into one clsTorsatroMM. bdfirst fills the M-prefixed fields and
        /// bdSecond fills the F-prefixed ones, so both must be non-null.
        /// </summary>
        private clsTorsatroMM getbdMM(torsatro bdfirst, torsatro bdSecond)
        {
            DateTime dt = DateTime.Now;
            clsTorsatroMM myVal = new clsTorsatroMM();
            myVal.MName = bdfirst.Name;
            myVal.MDate = bdfirst.Date;
            myVal.MMonth = bdfirst.Month;
            myVal.MYear = bdfirst.Year;
            myVal.MHour = bdfirst.Hour;
            myVal.MMinutes = bdfirst.Minutes;
            myVal.MSeconds = bdfirst.Seconds;
            myVal.MTimeZone = bdfirst.TimeZone;
            myVal.MLattitude = bdfirst.Lattitude;
            myVal.MLongitude = bdfirst.Longitude;
            myVal.MPlace = bdfirst.Place;
            myVal.MWarTimeHour = bdfirst.WarTimeHour;
            myVal.MWarTimeMin = bdfirst.WarTimeMin;
            myVal.MWartimeSign = bdfirst.WartimeSign;
            myVal.Mayanmasa = bdfirst.ayanmasa;
            myVal.Mtruerahuketu = bdfirst.rahuketu;
            myVal.MCountry = bdfirst.Country;
            myVal.MPlace = bdfirst.Place;
            myVal.MCity = bdfirst.City;

            myVal.FName = bdSecond.Name;
            myVal.FDate = bdSecond.Date;
            myVal.FMonth = bdSecond.Month;
            myVal.FYear = bdSecond.Year;
            myVal.FHour = bdSecond.Hour;
            myVal.FMinutes = bdSecond.Minutes;
            myVal.FSeconds = bdSecond.Seconds;
            myVal.FTimeZone = bdSecond.TimeZone;
            myVal.FLattitude = bdSecond.Lattitude;
            myVal.FLongitude = bdSecond.Longitude;
            myVal.FPlace = bdSecond.Place;
            myVal.FCountry = bdSecond.Country;
            myVal.FPlace = bdSecond.Place;
            myVal.FCity = bdSecond.City;
            myVal.FWarTimeHour = bdSecond.WarTimeHour;
            myVal.FWarTimeMin = bdSecond.WarTimeMin;
            myVal.FWartimeSign = bdSecond.WartimeSign;
            myVal.Fayanmasa = bdSecond.ayanmasa;
            myVal.Ftruerahuketu = bdSecond.rahuketu;
            // Current local time cut to whole seconds, so 10:15:30.742 becomes 10:15:30.
            myVal.transitTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            return myVal;
        }
        private async void btAddNew_Clicked(object sender, EventArgs e)
        {
            // The popup starts from the current first person, which may still be null.
            popup.bd = bd1;
            popup.blnSecondPerson = false;
            await chkPopResult();
        }
        /// <summary>
        /// Shows the popup and waits for it to close. Only an "Ok" result is applied: to the first
        /// person, or to the card at index, depending on blnSecondPerson. Any other result leaves
        /// the page unchanged here.
        /// </summary>
        private async System.Threading.Tasks.Task chkPopResult()
        {
            await PopupNavigation.Instance.PushAsync(popup, true);
            await popup.PopupClosedTask;
            if (popup.PopupClosedTask.Result == "Ok")
            {
                torsatro bd = popup.bd;
                if (!popup.blnSecondPerson)
                {
                    bd1 = bd;
                    setValues(bd, lblFirstPerson);
                }
                else
                {
                    this.bd2 = bd;
                    addToCollection(bd);
                }
            }
        }
        private async void btAddNewSecond_Clicked(object sender, EventArgs e)
        {
            popup.blnSecondPerson = true;
            // The card whose New was tapped is the one filled, as with its Open.
            index = lstSecondPerson.IndexOf(((Button)sender).CommandParameter.ToString());
            // The popup then starts from a copy of the last entered person (Properties["bd"]), so
            // editing it does not change the person already chosen.
            popup.bd = null;
            await chkPopResult();
        }
        private void btnSubmit_Clicked(object sender, EventArgs e)
        {
            // Both checks return before blnSubmit is set, so a rejected Continue does not cause
            // the next appearance to be skipped.
            if (bd1 == null)
            {
                DisplayAlert("Kundli Chakra 2023", "Select First Person's Data", "Ok");
                return;
            }
            if (torsatroVals.Count <= 0)
            {
                DisplayAlert("Kundli Chakra 2023", "Select Second Person's Data", "Ok");
                return;
            }
            blnSubmit = true;
            // The first filled card, which is the topmost, is the pair serialized under "bdMM",
            // while the carousel receives every filled card.
            bd2 = torsatroVals[0];
            Application.Current.Properties["bdMM"] = JsonConvert.SerializeObject(getbdMM(bd1, bd2));
            MatchMakingcarousel cpage = new MatchMakingcarousel(torsatroVals, bd1);
            Navigation.PushAsync(cpage);


        }
        private void setValues(torsatro bd, Label lb)
        {
            // Writes two lines: name with date and time, then place, city and country.
            // addToCollection builds the same text for cards.
            lb.Text = bd.Name + "  " + bd.Date + "/" + bd.Month + "/" + bd.Year + " " + bd.Hour + ":" + bd.Minutes + ":" + bd.Seconds + "\n";
            lb.Text += bd.Place + " " + bd.City + " " + bd.Country;
        }
        private void addToCollection(torsatro bd)
        {
            // This text is also the card's identity, because the button handlers find a card with
            // IndexOf on it. Two persons with identical text therefore resolve to the first such
            // card.
            string text = bd.Name + "  " + bd.Date + "/" + bd.Month + "/" + bd.Year + " " + bd.Hour + ":" + bd.Minutes + ":" + bd.Seconds + "\n";
            text += bd.Place + " " + bd.City + " " + bd.Country;
            // The slot at index is replaced rather than appended, so the card the user tapped
            // shows the new person. torsatroVals holds the filled cards only, in the cards' order:
            // pos is the number of filled cards above this one, and a filled card's person is
            // replaced.
            int pos = lstSecondPerson.Take(index).Count(x => x != "");
            // With cards ["", "X", ""] and index 2, pos is 1 and nothing is removed; card 2 gets
            // the text and the record goes to torsatroVals[1], after X. Refilling card 1 instead
            // gives pos 0 and replaces X.
            if (lstSecondPerson[index] != "") torsatroVals.RemoveAt(pos);
            lstSecondPerson.RemoveAt(index);
            lstSecondPerson.Insert(index, text);
            // Clearing and then reassigning ItemsSource makes the view bind the list anew.
            cvSecondPerson.ItemsSource = null;
            cvSecondPerson.ItemsSource = lstSecondPerson;
            torsatroVals.Insert(pos, bd);
        }
        private void btnOpen_Clicked(object sender, EventArgs e)
        {
            open("Male");
        }
        private void btnOpen2_Clicked(object sender, EventArgs e)
        {
            string text = ((Button)sender).CommandParameter.ToString();
            // IndexOf returns the first match. Several empty cards share the text "", so tapping
            // any empty card targets the first one. If no card matches, the result is -1, and
            // addToCollection throws at that index.
            index = lstSecondPerson.IndexOf(text);
            open("Female");
        }
        private void btnAddNewSecondPerson_Clicked(object sender, EventArgs e)
        {
            // New empty cards go on top. This does not disturb torsatroVals, since pos counts only
            // filled cards.
            lstSecondPerson.Insert(0, "");
        }
        private void btnSaveGroup_Clicked(object sender, EventArgs e)
        {

        }
        private void btnOpenGroup_Clicked(object sender, EventArgs e)
        {

        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }
        private async void open(string type)
        {
            // Without a saved login, the login page is pushed instead and blnOpen stays false, so
            // the return takes the popup branch.
            if (Preferences.ContainsKey("LoginCredential"))
            {
                await clsGen.checkPermission();
                // Set before the push so the appearance on return reads the Male or Female key.
                blnOpen = true;
                openTorsatro openpage = new openTorsatro(type);
                await Navigation.PushAsync(openpage);
            }
            else
                await Navigation.PushAsync(new loginuser(true));
        }
        protected override bool OnBackButtonPressed()
        {
            // While the popup is showing, Back closes it and the press is consumed; otherwise the
            // default handling runs.
            if (popup.IsVisible && PopupNavigation.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }
}
