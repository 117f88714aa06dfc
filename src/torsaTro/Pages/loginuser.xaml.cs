/*
 * Login page that checks the email and password fields and the network flag, then signs in on a
 * background task through clsGen.CheckUserLogin behind a loading overlay. On success it replaces
 * the app's main page with a navigation stack rooted at HomeCarouselPage. It also closes open
 * popups on back press, toggles password masking, and, before opening the forgot-password popup,
 * restores a stored OTP into clsSMTP.otp if it is under 30 minutes old or removes it otherwise.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Models;
using torsaTro.Gen_Classes;
using System.Threading.Tasks;
using torsaTro.Interfaces;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using JALLELIN.Popups.Reviewppop;
using Rg.Plugins.Popup.Services;
using Newtonsoft.Json;
using torsaTro;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class loginuser : ContentPage
    {
        popupMessages messages;
        bool blnpopup;
        public loginuser(bool popup = false)
        {
            InitializeComponent();
            blnpopup = popup;
            clsGen.CurrentPage = "LoginPage";
        }
        /// <summary>
        /// Prefills both entries from the given details; unlike the other constructor it leaves
        /// clsGen.CurrentPage unchanged and blnpopup at false.
        /// </summary>
        public loginuser(clsUserDetails userdet)
        {
            InitializeComponent();
            entEmail.Text = userdet.Email;
            entPassword.Text = userdet.Password;
        }

        async Task startindicator()
        {

            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            // Waits 200 ms after showing the overlay before the login work starts.
            await Task.Delay(200);

        }
        void stopindicator()
        {
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();

        }
        async void btnlogin_Clicked(System.Object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(entEmail.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter Email");
                return;
            }

            if (string.IsNullOrEmpty(entPassword.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter Password");
                return;
            }
            if (!clsGen.NetConnected)
            {

                await DisplayAlert("Kundli Chakra 2023", "Internet Required to continue", "Ok");
                return;

            }

            try
            {
                await startindicator();
                // The lambda runs on a thread-pool thread, so the page change below is sent back
                // to the main thread.
                await Task.Run(async () =>
                {
                    clsUserDetails objUserdetails = new clsUserDetails();
                    objUserdetails.Password = entPassword.Text;
                    objUserdetails.Email = entEmail.Text;

                    DateTime today = DateTime.Now;
                    objUserdetails.device_name = DeviceInfo.Name;
                    // Rebuilds the time from its parts to drop fractions of a second, e.g.
                    // 10:15:30.789 becomes 10:15:30.
                    objUserdetails.logindate = new DateTime(today.Year, today.Month, today.Day, today.Hour, today.Minute, today.Second);
                    objUserdetails.device_id = DependencyService.Get<IServiceIMEI>().getImei();
                    objUserdetails.devId = "APP_ID_PLACEHOLDER";
                    clsGen clsGen = new clsGen();
                    // If the check returns false, nothing else happens here; the overlay is hidden
                    // in finally and the user stays on this page.
                    if (await clsGen.CheckUserLogin(objUserdetails.Email, objUserdetails.Password, false))
                    {

                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            Application.Current.MainPage = new NavigationPage(new HomeCarouselPage());
                        });

                        return;
                    }
                   

                });
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                stopindicator();
                DependencyService.Get<IToastMessage>().Show("Something Went Wrong");
                return;
            }
            finally
            {
                // Runs after success, failure or an exception, so the overlay is hidden on every
                // path that reached startindicator.
                stopindicator();
            }
        }
        protected override bool OnBackButtonPressed()
        {

            // With popups open, back closes all of them and returns true so the page itself stays;
            // otherwise the default back handling applies.
            if (PopupNavigation.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAllAsync();
                return true;
            }

            return base.OnBackButtonPressed();
        }

        async void btnregister_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new registeruser());
        }

        private void eyeshowhide_Tapped(object sender, EventArgs e)
        {
            if (!entPassword.IsPassword)
            {
                eyeicon.Source = "eyehide.png";
                entPassword.IsPassword = true;
            }
            else
            {
                eyeicon.Source = "eyeshow.png";
                entPassword.IsPassword = false;
            }
            // Moves the cursor to the end after the mask changes; the null check keeps Length from
            // being read on empty text.
            if (entPassword.Text != null)
            {
                entPassword.CursorPosition = entPassword.Text.Length;
            }


        }

        async private void forgetPass_Tapped(object sender, EventArgs e)
        {

            if (Preferences.ContainsKey("OtpTime"))
            {
                DateTime otp = Convert.ToDateTime(Preferences.Get("OtpTime", ""));

                // Convert.ToInt32 rounds the minutes to the nearest integer, so 29.4 minutes gives
                // 29 and keeps the OTP, while 29.6 gives 30 and expires it.
                int validOtp = Convert.ToInt32((DateTime.Now - otp).TotalMinutes);

                if (Convert.ToInt32(validOtp) < 30)
                {
                    clsSMTP.otp = Convert.ToInt32(Preferences.Get("otp", ""));
                }
                else
                {
                    // Both keys go together, so a later tap will not find a stale time without its
                    // OTP.
                    Preferences.Remove("OtpTime");
                    Preferences.Remove("otp");
                }
            }
            var page = new ForgetPassword();
            await PopupNavigation.Instance.PushAsync(page);

        }
    }
}
