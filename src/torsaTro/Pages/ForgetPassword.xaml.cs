/*
 * A popup runs password reset in two steps. It checks through a web API that an email is
 * registered, asks clsSMTP to send an OTP, then swaps the send panel for the verify panel. A code
 * matching clsSMTP.otp opens SetNewPassword with that email and closes every popup. On appearing,
 * a stored "OtpTime" under 30 minutes old reopens the verify panel directly.
 */
using torsaTro.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgetPassword : PopupPage
    {
        public int visiblelayout = 0;
        bool res;
        public ForgetPassword()
        {
            InitializeComponent();
        }


        private async void sendotp_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(entEmail.Text) || !entEmail.Text.Contains("@") || !entEmail.Text.Contains("."))
            {
                await Application.Current.MainPage.DisplayAlert("Kundli Chakra 2023", "Enter Valid Email id", "OK");
                return;
            }
            if (ValidateUser(entEmail.Text))
            {
                {
                    activity.IsRunning = true;
                    await Task.Delay(200);
                    res = await new clsSMTP().forgetPassword(entEmail.Text);
                    // On a false result no message is shown; the send panel stays and the spinner
                    // stops below.
                    if (res)
                    {
                        activity.IsRunning = false;
                        DependencyService.Get<Interfaces.IToastMessage>().Show("OTP Sent Successfully");
                        StkSendOtp.IsVisible = false;
                        stkVerify.IsVisible = true;
                    }
                    activity.IsRunning = false;
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Kundli Chakra 2023", "User Not Register", "OK");
            }
        }
        private bool ValidateUser(string userid)
        {
            string Lstrpostdata = JsonConvert.SerializeObject(new clsUserDetails() { Email = userid });
            string result = clsApi.webResponsePost(Lstrpostdata, "https://api.horoscope-service.example/loginregister/chkuser");

            // Any response containing the substring "true" counts as a registered user.
            return result.Contains("true") ? true : false;
        }

        private async void btnVerifyCode_Clicked(object sender, EventArgs e)
        {
            // A null entry fails; otherwise the text must equal the string form of clsSMTP.otp.
            if (entryOtp.Text != null && entryOtp.Text.Equals(clsSMTP.otp.ToString()))
            {
                // Clearing these keys stops OnAppearing from restoring the verify step next time.
                Preferences.Remove("OtpTime");
                Preferences.Remove("otp");
                SetNewPassword s = new SetNewPassword();
                s.emailid = entEmail.Text;
                Navigation.PushModalAsync(s);
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Kundli Chakra 2023", "Invaid OTP", "OK");
            }
        }
        protected override void OnAppearing()
        {
            try
            {
                if (Preferences.ContainsKey("OtpTime"))
                {
                    // With OtpTime 10:00, at 10:31 the send panel shows; at 10:20 the verify panel
                    // shows. The expired branch leaves stkVerify's visibility unchanged.
                    if (Convert.ToDateTime(Preferences.Get("OtpTime", "")).AddMinutes(30) < DateTime.Now)
                    {
                        StkSendOtp.IsVisible = true;
                    }
                    else
                    {
                        stkVerify.IsVisible = true;
                        StkSendOtp.IsVisible = false;
                    }
                }
            }
            catch (Exception)
            {
                // An unparsable stored time falls back to the send panel.
                StkSendOtp.IsVisible = true;
            }
        }
    }
}
