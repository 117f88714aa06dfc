/*
 * Lets the user pick a subscription plan, fills contact fields from optional user details, and on
 * button press posts a JSON order request for the chosen plan. The reply is read as a string array
 * of a status and an order id. On success, the user can open a support chat that quotes the order
 * id, and then the app ends.
 */
using System;
using System.Collections.Generic;
using torsaTro.Interfaces;
using torsaTro.Models;
using Newtonsoft.Json;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class planExpired : ContentPage
    {
        clsUserDetails details;
        List<SubscriptionPlans> Subsplans;
        public planExpired(List<SubscriptionPlans> plans,clsUserDetails UserDetails=null)
        {
            InitializeComponent();
            
            // Picker entries are built in the same order as the plans list, so a picker index maps
            // straight to an entry of Subsplans.
            PlanPicker.ItemsSource = plans.Select(x => x.Price + "/" + x.Plan_Name).ToList();
            // Preselects the last plan: with three plans, IndexOf of the last item gives 2.
            PlanPicker.SelectedIndex = plans.IndexOf(plans.LastOrDefault());
            Subsplans = plans;
            if(UserDetails!=null)
            {
                entName.Text = UserDetails.Name;
                entPhone.Text = UserDetails.Phone;
                entEmail.Text = UserDetails.Email;
                // Kept only when supplied, and decides below which value becomes the order's
                // Userid.
                details = UserDetails;

            }
        }

        private async void btnSendRequest_Clicked(object sender, EventArgs e)
        {
            if(string.IsNullOrEmpty(entEmail.Text)||string.IsNullOrEmpty(entName.Text)||string.IsNullOrEmpty(entPhone.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter Mandatory Data");
                return;

            }
            var plan = Subsplans[PlanPicker.SelectedIndex];
           var subsobj = new Orders
            {
                Name = entName.Text,
                email = entEmail.Text,
                Phone = entPhone.Text,
                Plan_id = plan.Plan_Id,
                requesttime = DateTime.Now,
                Amount=plan.Price
            };

            if (details != null)
            {
                subsobj.Userid = details.Userid;
            }
            else
                subsobj.Userid = entEmail.Text;

            var response = clsApi.PostApijson("AppSubscription/subscriptionRequest", JsonConvert.SerializeObject(subsobj),"https://api.horoscope-app.example/", false);
            // The first element is taken as the status and the second as the order id quoted in
            // the support message.
            var resp = JsonConvert.DeserializeObject<string[]>(response);
            // Any other status leaves the page open with no message.
            if(resp[0] == "Success")
            {
                var option=await DisplayAlert("Kundli Chakra 2023","Request Submitted. Complete Payment Process to activate plan","Call Support","Exit");
                if (option)
                {
                    try
                    {
                        Device.OpenUri(new Uri("whatsapp://send?phone=+915550100000&text=Activate my Plan for Order Id:- " + resp[1]));
                    }
                    catch (Exception)
                    {
                        await DisplayAlert("Not Installed", "Whatsapp Not Installed", "ok");
                    }
                }
                // Runs after either alert choice, so the app closes once the request succeeds.
                Environment.Exit(0);


            }

        }

        
    }
}
