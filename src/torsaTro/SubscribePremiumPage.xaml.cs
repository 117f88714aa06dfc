/*
 * Lists subscription plans and the user's active orders, and opens a payment page for a tapped
 * plan. The constructor fetches both lists once from the subscription service and also stores the
 * orders in the shared clsGen.AllOrders. Each time the page appears, OnAppearing shows whatever
 * that shared collection then holds.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Pages.PaymentPages;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscribePremiumPage : ContentPage
    {

        /// <summary>
        /// Property-change notices for plans and orders are raised through baseVM, not through the
        /// page itself.
        /// </summary>
        private BaseView baseVM = new BaseView();

        public ObservableCollection<SubscriptionPlans> plans
        {
            get
            {
                return _plans;
            }
            set
            {
                _plans = value;
                baseVM.OnPropertyChanged("plans");
            }
        }
        public ObservableCollection<Orders> orders
        {
            get
            {
                return _orders;
            }
            set
            {
                _orders = value;
                baseVM.OnPropertyChanged("orders");
            }
        }

        ObservableCollection<SubscriptionPlans> _plans = new ObservableCollection<SubscriptionPlans>();
        ObservableCollection<Orders> _orders = new ObservableCollection<Orders>();


        public SubscribePremiumPage()
        {
            InitializeComponent();
            // XAML bindings resolve against this page's own properties.
            BindingContext = this;

            getSubscriptionDetails();
        }

        private void getSubscriptionDetails()
        {
            clsValidateUser A = new clsValidateUser();

            // Runs synchronously from the constructor, so the page is not built until the service
            // replies; a failed call or a reply without "AllOrders" or "AllPlans" keys is caught
            // here and leaves the lists empty.
            try
            {
                Dictionary<string, string> DicRes =
          JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("subscription/getSubscriptionDetails", JsonConvert.SerializeObject(A), "https://api.service.example/", false));
                // The orders are also kept in clsGen.AllOrders so that OnAppearing can read them
                // again later.
                clsGen.AllOrders = JsonConvert.DeserializeObject<ObservableCollection<Orders>>(DicRes["AllOrders"]);

                plans = JsonConvert.DeserializeObject<ObservableCollection<SubscriptionPlans>>(DicRes["AllPlans"]);
                orders = clsGen.AllOrders;

                // ItemsSource is assigned directly here as well as through the bindable
                // properties.
                lvPlans.ItemsSource = plans;
                lstActiveOrders.ItemsSource = orders;
            }
            catch (Exception)
            {
            }

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Re-reads the shared orders every time the page is shown, so the list follows any
            // replacement of clsGen.AllOrders.
            orders = clsGen.AllOrders;
            lstActiveOrders.ItemsSource = orders;
        }

        private void subscribeNow_Clicked(object sender, EventArgs e)
        {
        }

        private async void lvPlans_Tapped(object sender, ItemTappedEventArgs e)
        {
            SubscriptionPlans selectedPlan = (SubscriptionPlans)e.Item;
            // The tapped item must be a SubscriptionPlans; the navigation task is discarded rather
            // than awaited, so the handler returns at once.
            _ = Navigation.PushAsync(new PaymentPage(selectedPlan));
        }
    }
}
