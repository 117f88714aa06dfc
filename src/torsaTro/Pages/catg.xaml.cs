/*
 * Code-behind for a page with a red background that shows an alert when an image is tapped and
 * opens a bdnew page when an image button is clicked.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class catg : ContentPage
    {
        public catg()
        {
            InitializeComponent();
            // Set after InitializeComponent, so this colour replaces any background set in the
            // XAML.
            this.BackgroundColor = Color.Red;

        }

        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            Image image = (Image)sender;
            DisplayAlert("Alert", "Tap to Check !", "Close");
            
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before navigation finishes.
            Navigation.PushAsync(new bdnew());
        }
        
    }
}
