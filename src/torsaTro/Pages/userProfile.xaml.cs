/*
 * Shows the signed-in user's profile from the login credential stored as JSON in preferences, and
 * lets the user change their password, toggle password visibility, log out or go home. The
 * constructor loads one credential object that the display, password check and save all share. A
 * password change is validated locally against that object, then posted to the server, and the
 * stored credential is overwritten only when the server reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using torsaTro.Interfaces;
using torsaTro.Models;


namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class userProfile : ContentPage

    {  clsUserDetails logindetails;
        public userProfile()
        {
            InitializeComponent();
            // Expects a credential already saved as JSON under LoginCredential; the empty default
            // would deserialize to null.
            logindetails = JsonConvert.DeserializeObject<clsUserDetails>(Preferences.Get("LoginCredential", "").ToString());
            torsaTro.Gen_Classes.clsGen.CurrentPage = "userProfile";
        }
        protected override void OnAppearing()
        {
            this.useremail.Text = logindetails.Email;
            this.usermob.Text = logindetails.Phone;
            this.username.Text = logindetails.Name;
          

        }
        private void changedPassword_Tapped(object sender, EventArgs e)
        {
            // Sets the arrow image from the expander's current state, so the icon matches whether
            // the section is open.
            if (expChangePassword.IsExpanded ==true)
            {
                imgchangePass.Source="dropup.png";
            }
            else
            {
                imgchangePass.Source = "dropdown.png";
            }
        }
        /// <summary>
        /// showing or hiding password of user
        /// </summary>
        private void eyeshowhide_Tapped(object sender, EventArgs e)
        {
            // Decides by the current icon name: the show icon means the text is visible, so it
            // switches to masked text.
            if (eyeicon.Source.ToString().Contains("eyeshow"))
            {
                eyeicon.Source = "eyehide.png";
                entpassword.IsPassword = true;
            }
            else
            {
                eyeicon.Source = "eyeshow.png";
                entpassword.IsPassword = false;
            }
            if (entpassword.Text != null)
            {
                // Moves the cursor to the end after the mask changes; a null text is skipped
                // because it has no length.
                entpassword.CursorPosition = entpassword.Text.Length;
            }
        }

        private async void stkLogout_Tapped(object sender, EventArgs e)
        {
            bool result= await DisplayAlert("Kundli Chakra 2023", "Ara You Sure You want to Logout?", "Ok", "Cancel");
            if (result == true)
            {
                // Removes the saved credential before opening the login page, so that page has no
                // stored login to reuse.
                Preferences.Remove("LoginCredential");
                await Navigation.PushModalAsync(new loginuser(false));
            }
        }
        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            // Gives the UI a moment to draw the spinner before the blocking post that follows.
            await Task.Delay(200);
        }
        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
           

        }
        private async void saveNewPassword_Clicked(object sender, EventArgs e)
        {
            // The checks run in order and only the first failure is reported. For example, if the
            // current password matches but the new one equals it, only the second message appears.
            if(entpassword.Text!=logindetails.Password)
            {
            await DisplayAlert("Kundli Chakra 2023", "Current Password Does not match", "Ok");
            }  
            else if(entpassword.Text==entNewpassword.Text)
            {
                await DisplayAlert("Kundli Chakra 2023", "Current Password and New Password Must be different  ", "Ok");

            }
            else if(entNewpassword.Text!=entCnfrmpassword.Text)
            {
                await DisplayAlert("Kundli Chakra 2023", "New Password and Confirm Password Does not match", "Ok");
            }
            
                else
                {
                    await startindicator();
                    logindetails.Password = entNewpassword.Text;
                    string resFinal = torsaTro.clsApi.webResponsePost(JsonConvert.SerializeObject(logindetails), "https://api.astroapp.example/loginregister/changepass");
                    stopindicator();
                    // Only the exact reply "Successfull" saves the new credential and shows the
                    // toast; any other reply shows nothing.
                    if (resFinal.Equals("Successfull"))
                    {
                        Preferences.Set("LoginCredential", JsonConvert.SerializeObject(logindetails));
                        DependencyService.Get<IToastMessage>().Show("Password Changed Successfully");
                    }
                }
        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Replaces the whole main page with a fresh navigation stack rather than pushing, so
            // this page is not left behind.
            Application.Current.MainPage = new NavigationPage(new HomePage());
           
        }
    }
}
