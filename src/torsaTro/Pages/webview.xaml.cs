/*
 * Shows a URL in a web view whose progress bar animates toward 0.9 over 900 ms while navigating
 * and is hidden once navigation completes; tapping the home image swaps the whole main page for a
 * new home page.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class webviewshow : ContentPage
    {
        public webviewshow(string Url, string Title)
        {
            InitializeComponent();
            title.Text = Title;
            BindingContext = this;
            webviewdisplay.Source = Url;
            Gen_Classes.clsGen.CurrentPage = "webviewshow";
        }
        private void webview_Navigated(object sender, WebNavigatedEventArgs e)
        {
            progressbar.IsVisible = false;
        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // This replaces the app's root page rather than popping, so the current navigation
            // stack is discarded.
            Application.Current.MainPage = new NavigationPage(new HomePage());
        }
        private void webview_Navigating(object sender, WebNavigatingEventArgs e)
        { progressbar.ProgressTo(.9, 900, Easing.Linear); }
    }
}
