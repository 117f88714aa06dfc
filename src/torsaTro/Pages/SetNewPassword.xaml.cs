/*
 * Lets a user set a new password for an email address that the caller passes in through emailid,
 * which is shown in the email entry when the page appears. Submit checks that both password
 * entries match, then posts the email and new password as JSON to the change-password endpoint. A
 * reply containing "Successfull" brings a toast and opens the login page modally.
 */
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using Xamarin.Essentials;
using Plugin.Geolocator;
using RestSharp;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetNewPassword : ContentPage
    {
        /// <summary>
        /// Must be set before the page appears, since OnAppearing copies it into the entry.
        /// </summary>
        public string emailid = "";
        public SetNewPassword()
        {
            InitializeComponent();
            clsGen.CurrentPage = "SendMessage";
        }
        protected override void OnAppearing()
        {
            entEmailId.Text = emailid;
        }

        private async void btnSubmit_Clicked(object sender, EventArgs e)
        {

            if (!string.Equals(NewPassword.Text, ConfirmPassword.Text))
            {
                await DisplayAlert("Kundli Chakra 2023", "New Password and Confirm Password Should be Same", "Ok");
                return;
            }
            activity.IsRunning = true;
            // Gives the activity indicator a chance to render before the post below, which is not
            // awaited, runs.
            await Task.Delay(100);
            clsUserDetails ud2 = new clsUserDetails
            {
                Email = entEmailId.Text,
                Password = NewPassword.Text,
            };
            string passChange = clsApi.webResponsePost(JsonConvert.SerializeObject(ud2), "https://api.astro-service.example/loginregister/changepass");
            activity.IsRunning = false;
            // Any other reply leaves the user on this page with no message.
            if (passChange.Contains("Successfull"))
            {
                DependencyService.Get<IToastMessage>().Show("Password Changed Successfully");
                Navigation.PushModalAsync(new loginuser(false));
            }

        }

    }
}
