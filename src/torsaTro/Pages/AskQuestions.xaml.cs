/*
 * Code-behind for a page where the user asks a question. Each time it appears, it fills in their
 * details, restores a saved draft, loads the price and sets a birth place. On the first successful
 * appearance it restores the user's details and a saved draft, loads the price offer and sets all
 * four time pickers to now. On every appearance it then sets the place from a pending search
 * result, the current birth data or a hard-coded default, in that order. Four picker/date/time
 * rows are linked by ClassId "1" to "4", and every change rebuilds the view model's parallel event
 * name and date lists.
 */
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.ViewModels;
using torsaTro_Lordenex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskQuestions : ContentPage
    {
        clsUserDetails user;
        /// <summary>
        /// Bound as BindingContext in the constructor, so the XAML reads and writes the same ask
        /// object that this code fills.
        /// </summary>
        askQuestionVM vm = new askQuestionVM();
        /// <summary>
        /// One list is shared as ItemsSource by all four event pickers, so each row offers the same
        /// choices.
        /// </summary>
        List<string> events = new List<string>
        { "Date of Marriage","Joining of Service/Job","Starting New Business","Purchase of Vehicle","Purchase of Land/Property","Birth Date of Spouse","Birth Date of First Child","Birth Date of Father","Birth Date of Mother","Birth Date of Brother","Birth Date of Sister","Accident","Death in Family"};
        /// <summary>
        /// Set only after first-time setup finishes, so that setup runs once per page instance. If
        /// the internet check fails, it stays false and setup is retried on the next appearance.
        /// </summary>
        bool appear;
        public AskQuestions()
		{
			InitializeComponent ();
            BindingContext = vm;
            clsGen.CurrentPage = "AskQuestions";

        }
        /// <summary>
        /// The short delay yields to the caller so the indicator can show before any work that
        /// follows the await.
        /// </summary>
        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await Task.Delay(200);
        }
        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!appear)
            {
                if (!clsGen.NetConnected)
                {
                    // The alert is not awaited, and the early return also skips the place setup
                    // below for this appearance.
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
                    return;
                }
                user = App.userdet;
                loadprice();
                DateTime curdt = DateTime.Now;
                if (user != null)
                {
                    vm.ask.name = user.Name;
                    vm.ask.email = user.Email;
                    vm.ask.phone = user.Phone;
                }
                // A saved draft is applied after the user details, so its name, email and phone
                // replace the values taken from App.userdet.
                if (Preferences.ContainsKey("savedAskQuestion"))
                {
                    var askques = JsonConvert.DeserializeObject<clsAskQuestion>(Preferences.Get("savedAskQuestion", ""));
                    // Questions must be loaded before the saved category and question IDs are
                    // matched against Subjects and Questions. FirstOrDefault leaves a selection
                    // null if its ID is not found.
                    if (vm.Questions == null)
                        vm.getCategory();
                    var val1 = vm.Subjects.FirstOrDefault(x => x.sid == askques.catid);
                    vm.selectedQuesCat = val1;
                    var val2 = vm.Questions.FirstOrDefault(x => x.ID == askques.qid);
                    vm.selectedQuestion = val2;
                    vm.ask.name = askques.name;
                    vm.ask.email = askques.email;
                    vm.ask.phone = askques.phone;
                    vm.ask.msg = askques.msg;
                }
                // Rows 1 to 4 exist, so the loop stops below 5. Each time picker starts at the
                // current time of day.
                for (int i = 1; i < 5; i++)
                {
                    var timeelement = (TimePicker)FindByName("tpkr" + i);
                    timeelement.Time = new TimeSpan(curdt.Hour, curdt.Minute, curdt.Second);
                }
                appear = true;
            }
            // Runs on every appearance, so a place picked on the search page is applied when
            // navigation returns here. The key is removed afterwards, so later appearances fall
            // through to the next source.
            if (Application.Current.Properties.ContainsKey("OtherPlace"))
            {
                var placeg = (placeList)Application.Current.Properties["OtherPlace"];
                vm.ask.place = placeg.placename;
                vm.ask.country = placeg.country;
                entLatt.Text = placeg.latitude + placeg.latsign;
                entLong.Text = placeg.longitude + placeg.longsign;
                btnsearchplace.Text = placeg.placename + "," + placeg.cityname + "," + placeg.country;
                Application.Current.Properties.Remove("OtherPlace");
            }
            else if (clsAstroCalc.currentBirthdta != null)
            {
                vm.ask.place = clsAstroCalc.currentBirthdta.Place;
                vm.ask.country = clsAstroCalc.currentBirthdta.TransitCountry;
                entLatt.Text = clsAstroCalc.currentBirthdta.Lattitude;
                entLong.Text = clsAstroCalc.currentBirthdta.Longitude;
                btnsearchplace.Text = clsAstroCalc.currentBirthdta.Place + ", " + clsAstroCalc.currentBirthdta.City + ", " + clsAstroCalc.currentBirthdta.Country;
            }
            else
            {
                // Used when there is neither a search result nor current birth data. The
                // coordinate text joins value and hemisphere letter, for example "28.40" + "N"
                // gives "28.40N".
                var placeg = new placeList()
                {
                    placename = "Delhi",
                    statename = "Delhi",
                    cityname = "Delhi",
                    country = "India",
                    latitude = "28.40",
                    longitude = "77.13",
                    latsign = "N",
                    longsign = "E",
                    zone = "82.30",
                    zonesign = "E",
                    Timezone = "5.30",
                };
                vm.ask.place = placeg.placename;
                vm.ask.country = placeg.country;
                entLatt.Text = placeg.latitude + placeg.latsign;
                entLong.Text = placeg.longitude + placeg.longsign;
                btnsearchplace.Text = placeg.placename + "," + placeg.cityname + "," + placeg.country;
            }
        }
        /// <summary>
        /// Besides the price, this also binds the event list to the four row pickers. That binding
        /// happens before the try block, so it takes effect even if the request fails.
        /// </summary>
        void loadprice()
        {
            pkr1.ItemsSource = events;
            pkr2.ItemsSource = events;
            pkr3.ItemsSource = events;
            pkr4.ItemsSource = events;
            try
            {
                string dd = clsApi.webResponsePost(JsonConvert.SerializeObject(new { token = vm.ask.token, uid = vm.ask.uid }), "https://api.astro-portal.example/askQuestion/AskAmt");
                // Labels and amounts change only when the error check's first field is "1". Any
                // exception, including a missing key or a failed number conversion, is swallowed
                // and the labels stay as they were.
                if (clsApi.chkErrstatus(dd)[0] == "1")
                {
                    var mcost = JsonConvert.DeserializeObject<Dictionary<string, string>>(dd);
                    vm.Amount = Convert.ToDouble(mcost["AskAmnt"]);
                    vm.ask.PaidAmount = Convert.ToDouble(mcost["DiscountAmnt"]);
                    // The discount is the percentage off the full price. For example, AskAmnt 500
                    // and DiscountAmnt 400 give 100 - (400*100/500) = 20.
                    vm.Discount = 100 - ((vm.ask.PaidAmount * 100) / vm.Amount);
                    lblofferdiscount.Text = "Special Offer " + vm.Discount.ToString() + "% off on ";
                    lbloldAmount.Text = vm.Amount.ToString();
                    lblnewAmount.Text = " : " + vm.ask.PaidAmount.ToString();
                }
            }
            catch (System.Exception)
            {


            }


        }
        private async void btnSeachPlace(object sender, EventArgs e)
        {
            // OnAppearing picks up the chosen place from the "OtherPlace" application property
            // when this page shows again.
            await Navigation.PushAsync(new searchplace { SavingType = 4 });

        }

        private void rbtnMale_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Gender is stored as 0 while the male button is checked, otherwise 1.
            if (rbtnMale.IsChecked)
                vm.ask.gender = 0;
            else
                vm.ask.gender = 1;
        }

        private void setEvents(string j)
        {
            // j is the row's ClassId ("1" to "4"). All four rows are read back, so a change to any
            // row keeps the events and dates of the rows after it.
            var k = 5;
            // Both lists are cleared and rebuilt from scratch, so repeated changes never leave
            // duplicate entries.
            vm.ask.lstEvents.Clear();
            vm.ask.lstEventsdt.Clear();
            for (int i = 1; i < k; i++)
            {
                var pkr = (Picker)FindByName("pkr" + i.ToString());
                var dpkr = (DatePicker)FindByName("dpkr" + i.ToString());
                var tpkr = (TimePicker)FindByName("tpkr" + i.ToString());
                try
                {
                    // If a row has no event selected, SelectedItem is null and this call throws.
                    // The catch then skips the whole row, so both lists only hold complete rows,
                    // in row order, and stay aligned by index.
                    var pkrItem = pkr.SelectedItem.ToString();
                    DateTime date1 = new DateTime(dpkr.Date.Year, dpkr.Date.Month, dpkr.Date.Day, tpkr.Time.Hours, tpkr.Time.Minutes, tpkr.Time.Seconds);
                    vm.ask.lstEvents.Add(pkrItem);
                    vm.ask.lstEventsdt.Add(date1);
                }
                catch (NullReferenceException)
                { }

            }

        }

        private void exp_Tapped(object sender, EventArgs e)
        {
            // Swaps the arrow image to match the expander's state after the tap.
            if (expander.IsExpanded)
                img.Source = "dropup.png";
            else
                img.Source = "dropdown.png";
        }

        private void pkr_SelectedIndexChanged(object sender, EventArgs e)
        {
            var t = (Picker)sender;
            // The picker's ClassId names its row's date picker, so choosing an event moves focus
            // straight to the date for that row.
            var x = (DatePicker)FindByName("dpkr" + t.ClassId);
            x.Focus();
            setEvents(t.ClassId);
        }

        private void dpkr_DateSelected(object sender, DateChangedEventArgs e)
        {
            var d = (DatePicker)sender;
            var t = (TimePicker)FindByName("tpkr" + d.ClassId);
            // Picking a date moves focus on to the same row's time picker, finishing the event,
            // date and time sequence.
            t.Focus();
            setEvents(d.ClassId);
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the handler returns before the navigation
            // finishes.
            Navigation.PopToRootAsync();

        }

        private void tpkr_Unfocused(object sender, FocusEventArgs e)
        {
            var d = (TimePicker)sender;
            // Time changes are captured when the picker loses focus rather than on each change of
            // value.
            setEvents(d.ClassId);
        }
    }
}
