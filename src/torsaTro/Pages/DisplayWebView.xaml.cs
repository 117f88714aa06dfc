/*
 * Shows a titled web page from a given address, with a progress bar that animates while navigation
 * runs and hides once the page has loaded.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisplayWebView : ContentPage
    {
        ActivityIndicator activity = new ActivityIndicator();
        public DisplayWebView(string Url, string Title)
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            Task.Delay(1000);
            // InitializeComponent creates the named title and webview elements, so it must run
            // before they are set.
            InitializeComponent();
            title.Text = Title;
            BindingContext = this;
            webview.Source = Url;
        }

        void webview_Navigated(System.Object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            activity.IsRunning = false;
            progressbar.IsVisible = false;
        }
        void imgHome_Tapped(System.Object sender, System.EventArgs e)
        {
            // Replacing MainPage drops the current navigation stack, so going back cannot return
            // here.
            Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new HomePage());
        }

        void webview_Navigating(System.Object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            // Animates to 0.9 over 900 ms, not to 1.0; webview_Navigated hides the bar instead of
            // filling it.
            progressbar.ProgressTo(0.9, 900, Easing.Linear);
        }
    }
}
