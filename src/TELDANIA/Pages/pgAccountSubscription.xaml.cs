/*
 * Shows the signed-in user's active subscription and order history whenever the page appears, and
 * sends the user to the login page when no active subscription exists, no subscriptions exist, or
 * loading throws. OnAppearing awaits LoadDetails, which clears the history list, shows the email,
 * fetches subscriptions through clsGen, and fills the plan, end-date, days-remaining and duration
 * labels from the first entry with Status 1. Two buttons open a settings page or an external
 * subscriptions site. Both list properties raise change notifications through the PropertyChanged
 * event declared on this page.
 */
using torsaTro;
using torsaTro.Models;
using Rg.Plugins.Popup.Services;
using RestSharp;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Gen_Classes;
using torsaTro.Pages;
using Newtonsoft.Json;

namespace TELDANIA.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgAccountSubscription : ContentPage, System.ComponentModel.INotifyPropertyChanged
    {
        List<AppSubscriptions> _lstAllOrders;
        public List<AppSubscriptions> lstAllOrders { get => _lstAllOrders; set { _lstAllOrders = value; OnPropertyChanged(); } }

        List<SubscriptionPlans> _lstPlans;
        public List<SubscriptionPlans> lstPlans { get => _lstPlans; set { _lstPlans = value; OnPropertyChanged(); } }
        public pgAccountSubscription()
        {
            InitializeComponent();
            clsGen.CurrentPage = "Account Subscription";
        }

        private void btnLinkAccounts_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new torsaTro_Lordenex.Pages.pgSetting());
        }
        /// <summary>
        /// Declared with new, so this is a separate event from the one inherited from the page's
        /// base type; OnPropertyChanged below raises only this one.
        /// </summary>
        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged([CallerMemberName] string propname = null) =>
      PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propname));
        private async void btnSubs_Clicked(object sender, EventArgs e)
        {
            await Launcher.OpenAsync(new Uri("https://www.subscriptions.example/Home/"));
        }

        void EmptyList()
        {
            // Cleared first so a reload shows no stale history when the new data has no active
            // subscription.
            clvOrderHistory.ItemsSource = null;
        }
        async Task LoadDetails()
        {
            EmptyList();
            if (App.userdet != null)
            {
                lblEmail.Text = App.userdet.Email;
            }
            try
            {
                lstAllOrders = clsGen.getUserAppSubscriptions();
                if (lstAllOrders != null && lstAllOrders.Count() > 0)
                {
                    AppSubscriptions appSubscription = new AppSubscriptions();
                    // Only the first Status 1 entry in list order is shown; any later active
                    // entries are ignored.
                    appSubscription = lstAllOrders.Where(x => x.Status == 1).FirstOrDefault();
                    if (appSubscription != null)
                    {
                        lblEndDate.Text = appSubscription.EndDate.ToString("dd-MMM-yyyy");
                        // Whole days between end date and today: an end date of 10 March and today
                        // 3 March give 7; a past end date gives a negative count.
                        var dt = appSubscription.EndDate - DateTime.Now.Date;
                        lblDaysRem.Text = dt.Days.ToString() + "  days";
                        lblPlan.Text = string.Format("{0} ({1})", appSubscription.AppPlan.PlanName, appSubscription.AppPlan.Price);
                        // The "00" format pads to two digits, so 7 becomes "07" while 365 stays
                        // "365".
                        lblDaysDuration.Text = appSubscription.AppPlan.Duration.ToString("00") + " days";
                        // History is bound only when an active subscription was found.
                        clvOrderHistory.ItemsSource = lstAllOrders;
                        return;
                    }
                    await DisplayAlert("Notice", "No Active Subscription Found", "Login");
                    await Navigation.PushAsync(new loginuser(false));
                    return;
                }
                else
                {
                    // Labels are hidden only in this branch; the no-active-subscription path
                    // leaves them visible.
                    lblEndDate.IsVisible = false;
                    lblDaysRem.IsVisible = false;
                    lblPlan.IsVisible = false;
                    lblDaysDuration.IsVisible = false;
                    await DisplayAlert("Notice", "No Subscription Found", "Login");
                    await Navigation.PushAsync(new loginuser(false));
                }
            }
            catch (Exception)
            {
                // Also reached if the chosen subscription has no AppPlan, since reading its fields
                // throws.
                await DisplayAlert("Notice", "Something went wrong", "Login");
                await Navigation.PushAsync(new loginuser(false));
            }
        }
        protected async override void OnAppearing()
        {
            // Details load before the base handler runs, but as async void this method does not
            // make its caller wait.
            await LoadDetails();
            base.OnAppearing();
        }
    }
}
