/*
 * Builds a sign-up page that checks the name, email, phone and password fields, posts them as form
 * fields to a registration endpoint and reacts to the text the server returns. The click handler
 * shows a busy indicator around a synchronous request, matches the reply against keywords, and on
 * success replaces the app's main page with a login page seeded with the new user's details. Other
 * handlers link to the login page, toggle password masking and ask for confirmation before exiting
 * on the back button.
 */
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class registeruser : ContentPage
    {
        public registeruser()
        {
            InitializeComponent();
            Title = clsLanguage.getLanguageString("New Register");
            clsGen.CurrentPage = "registeruser";
        }

        /// <summary>
        /// Turns on the indicator, then yields for 200 ms so it can be drawn before the blocking
        /// request starts.
        /// </summary>
        async  Task startindicator()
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

        /// <summary>
        /// Checks run in field order and stop at the first failure, which is toasted and focused.
        /// </summary>
        private async void register_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(entName.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Name should not be blank");
                entName.Focus();
                return;
            }

            // Only checks that '@' and '.' appear somewhere, so "a.b@c" passes.
            if (string.IsNullOrEmpty(entEmail.Text) || entEmail.Text.Contains("@") == false || entEmail.Text.Contains(".") == false)
            {
                DependencyService.Get<IToastMessage>().Show("Invalid Email id");
                entEmail.Focus();
                return;
            }

            // Phone is optional: empty passes, while any non-empty value shorter than 10
            // characters, such as "12345", fails; digits are not checked.
            if (!string.IsNullOrEmpty(entphone.Text) && entphone.Text.Length < 10)
            {
                DependencyService.Get<IToastMessage>().Show("Invalid Mobile Number");
                entphone.Focus();
                return;
            }

            if (string.IsNullOrEmpty(entpassword.Text) || entpassword.Text.Length < 4)
            {
                DependencyService.Get<IToastMessage>().Show("password must be at least 4 characters");
                entpassword.Focus();
                return;
            }            

            await startindicator();
            clsUserDetails reguser = new clsUserDetails();
            reguser.Name = entName.Text;
            reguser.Password = entpassword.Text;
            reguser.Phone = entphone.Text;
            reguser.Email = entEmail.Text;
            reguser.appname = "Kundli Chakra 2023";
            // Rebuilds the current time from whole fields, which drops the sub-second part.
            reguser.startdate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,DateTime.Now.Hour, DateTime.Now.Minute,DateTime.Now.Second);

            string js = JsonConvert.SerializeObject(reguser);

            string baseurl = "https://api.astroservice.example/loginregister/register";
            var client = new RestClient(clsSetting.ApiUrl(baseurl));
            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            request.AddParameter("Name", reguser.Name);
            request.AddParameter("Email", reguser.Email);
            request.AddParameter("Phone", reguser.Phone);
            request.AddParameter("Password", reguser.Password);
            request.AddParameter("appkey", "YOUR_APP_KEY");
            
            // Execute is synchronous, so the indicator stays up until the reply arrives and is
            // then stopped.
            IRestResponse response = client.Execute(request);
            string result = response.Content;

            stopindicator();

            // Order matters: "Exists" is tested first, then "registered" in any case, so a reply
            // like "User Registered Success" shows its own cleaned text and never reaches the
            // Success branch. A reply matching no keyword shows nothing.
            if (string.IsNullOrEmpty(result))
            {
                DependencyService.Get<IToastMessage>().Show("Unable to Register");
            }
            else
            if (result.Contains("Exists"))
            {
                DependencyService.Get<IToastMessage>().Show("User Already Exists");
            }
            else
            if (result.ToLower().Contains("registered"))
            {
                DependencyService.Get<IToastMessage>().Show(clsGen.removeSpecialCharacter(result));
            }
            else if (result.Contains("Success"))
            {
                // The alert is awaited so navigation happens only after OK; the login page
                // receives the same details object.
                await DisplayAlert("Success", "Registered Successfully. Redirecting to Login", "OK");
                DependencyService.Get<IToastMessage>().Show("Registered Succesfully");
                //Login
                Application.Current.MainPage = new NavigationPage(new loginuser(reguser));
            }
            else
            if (result.Contains("Failed"))
            {
                DependencyService.Get<IToastMessage>().Show("Registration Failed");
            }

        }

        /// <summary>
        /// The method returns before the dialog is answered, so returnval is still false and true
        /// is returned, keeping the page open; the app exits only from inside the callback when Yes
        /// is tapped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool returnval = false;
            Device.BeginInvokeOnMainThread(async () => { 
            returnval = await DisplayAlert("Kundli Chakra Exit Confirmation", "Are you sure you want to Exit?", "Yes", "No");
                
                if (returnval)
                    Environment.Exit(0);
            });

            return !returnval;

        }

        async void alreadyaccount_gesture(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new loginuser(false));
        }

        /// <summary>
        /// The icon and masking flip together: masked shows the hide icon, unmasked shows the show
        /// icon.
        /// </summary>
        private void eyeshowhide_Tapped(object sender, EventArgs e)
        {
            if (!entpassword.IsPassword)
            {
                eyeicon.Source = "eyehide.png";
                entpassword.IsPassword = true;
            }
            else
            {
                eyeicon.Source = "eyeshow.png";
                entpassword.IsPassword = false;
            }


            // Toggling masking can move the cursor, so it is put back at the end; a null Text is
            // skipped to avoid reading Length.
            if (entpassword.Text != null)
            {
                // move cursor to end
                entpassword.CursorPosition = entpassword.Text.Length;
            }



        }
    }
}
