using System;
using torsaTro.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace torsaTro.Pages.PaymentPages
{
    /// <summary>
    /// Shows the plan picked on the subscription page; paying opens the subscription website, as
    /// the account page's Buy button does. Nothing is unlocked here.
    /// </summary>
    public class PaymentPage : ContentPage
    {
        public PaymentPage(SubscriptionPlans plan)
        {
            Title = "Payment";
            var btnPay = new Button { Text = "Pay " + plan.Price, BackgroundColor = Color.FromHex("#0194F4"), TextColor = Color.White };
            btnPay.Clicked += btnPay_Clicked;
            var layout = new StackLayout { Padding = new Thickness(20) };
            layout.Children.Add(new Label { Text = plan.Plan_Name, FontSize = 20, FontAttributes = FontAttributes.Bold });
            layout.Children.Add(new Label { Text = plan.Description });
            layout.Children.Add(new Label { Text = plan.Duration + " months" });
            layout.Children.Add(new Label { Text = "Price: " + plan.Price });
            layout.Children.Add(btnPay);
            Content = layout;
        }

        private async void btnPay_Clicked(object sender, EventArgs e)
        {
            await Launcher.OpenAsync(new Uri("https://www.subscriptions.example/Home/"));
        }
    }
}
