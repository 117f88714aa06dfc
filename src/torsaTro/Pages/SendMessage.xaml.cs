/*
 * Collects a name, email, phone and message, prefilled from the signed-in user's details, and
 * posts them as JSON to a message API. On tap, sending is gated in order: network connection
 * first, then the terms checkbox, then field validation. The API reply is read as a boolean that
 * decides between leaving the page and showing an error toast.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendMessage : ContentPage
    {
        clsUserDetails user;
        /// <summary>
        /// Makes prefilling run only on the first OnAppearing, so returning from the terms page
        /// keeps what the user typed.
        /// </summary>
        bool appear = false;
        clssendMessage mesage = new clssendMessage();
        public SendMessage(string text="")
        {
            InitializeComponent();
            // The page binds to mesage, which CheckFields and the serializer read.
            BindingContext = mesage;
            clsGen.CurrentPage = "SendMessage";
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                user = App.userdet;
                // Copies the user's details into both the bound model and the entries directly.
                mesage.name = user.Name;
                mesage.email = user.Email;
                mesage.phone = user.Phone;
                entname.Text = user.Name;
                entmobile.Text = user.Phone;
                entemail.Text = user.Email;
                appear = true;
            }
        }
        /// <summary>
        /// A call with no argument resolves to this constructor rather than the optional-parameter
        /// one, so CurrentPage is not set.
        /// </summary>
        public SendMessage()
        {
            InitializeComponent();
            BindingContext = mesage;
        }
        private void termsAndCondition_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new DisplayWebView("https://astrologer-site.example/terms", "Terms And Condition"));
        }


        private void Button_Clicked(object sender, EventArgs e)
        {
            if (clsGen.NetConnected)
            {
                if (chktandc.IsChecked)
                {
                    if (CheckFields())
                    {
                        // uid and dt are filled only after validation passes, just before
                        // serializing.
                        mesage.uid = clsGen.userid;
                        mesage.dt = DateTime.Now;
                        var data = JsonConvert.SerializeObject(mesage);
                        var response = clsApi.PostApijson("message/send", data, rooturl: "https://api.astro-service.example/",true);
                        var res = false;
                        try
                        {
                            // A reply that converts, such as "true", decides the outcome; one that
                            // cannot convert throws, is swallowed, and leaves res false, which
                            // reports a failure.
                            res = Convert.ToBoolean(response);
                        }
                        catch (Exception)
                        { }
                        if (res)
                        {
                            // Pops the top page of the application's main navigation before
                            // showing the success toast.
                            Application.Current.MainPage.Navigation.PopAsync();
                            DependencyService.Get<IToastMessage>().Show("Message Send Successfully", true);
                        }
                        else
                            DependencyService.Get<IToastMessage>().Show("Unable to Send Message", false);

                    }
                }
                else
                    DependencyService.Get<IToastMessage>().Show("Please Check Terms and Condition", true);
            }
            else
                DependencyService.Get<IToastMessage>().Show("Internet Required", true);
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, which shows a toast and focuses the
        /// offending field.
        /// </summary>
        private bool CheckFields()
        {
            if (string.IsNullOrEmpty(mesage.name))
            {
                DependencyService.Get<IToastMessage>().Show("Enter a Valid Name", true);
                entname.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(mesage.email) || !mesage.email.Contains("@") || !mesage.email.Contains("."))
            {
                DependencyService.Get<IToastMessage>().Show("Enter a Valid Email Id", true);
                entemail.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(mesage.phone) || mesage.phone.Length < 10)
            {
                DependencyService.Get<IToastMessage>().Show("Enter a Valid Mobile No.", true);
                entmobile.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(mesage.msg))
            {
                DependencyService.Get<IToastMessage>().Show("Write Your Message Before Send", true);
                edtmsg.Focus();
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Shows and starts the activity indicator, then returns after a 200 ms delay.
        /// </summary>
        private async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await Task.Delay(200);
        }
        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Pops from this page's own navigation stack.
            Navigation.PopAsync();
        }

        private void chktandc_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {

        }
    }
}
