/*
 * Settings page for manual updates: one button posts a request for wartime data, another checks
 * for a newer app version and offers to open its store listing, and an "update all" button runs
 * the three update handlers in order behind an activity indicator. Cancel and the home image both
 * pop back to the navigation root.
 */
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using JALLELIN;
using Newtonsoft.Json;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALLELIN.Pages.CustomPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgUpdate : ContentPage
    {
        #region Page

        public pgUpdate()
        {
            InitializeComponent();
        }
        
        private void btnUpdateWartime_Clicked(object sender, EventArgs e)
        {
            string resource = "";
            // The dt value is DateTime.MinValue formatted with the current culture, so the query
            // text depends on the device locale.
            resource = "wt/getWTDB?dt=" + DateTime.MinValue.ToString();
            // PostApijson returns its result string directly, so this handler finishes only after
            // that call returns.
            string strResult = torsaTro.clsApi.PostApijson(resource, "", "https://api.astro-service.example/", false);
        }
        private void btnUpdateAtlas_Clicked(object sender, EventArgs e)
        {

        }
        private async void btnCheckApp_Clicked(object sender, EventArgs e)
        {
            // The alert is shown only when checkUpdate reports a newer version; otherwise nothing
            // is shown.
            if (clsGen.checkUpdate())
            {
                // DisplayAlert returns true only for "Update Now"; choosing "Cancel" leaves the
                // page unchanged.
                if (await DisplayAlert("Kundli Chakra 2023", "New Update Found", "Update Now", "Cancel"))
                {
                    await Launcher.OpenAsync("https://play.google.com/store/apps/details?id=com.example.chartapp");
                }
            }
        }
        /// <summary>
        /// The helpers run in sequence on the UI thread. btnCheckApp_Clicked is async void and not
        /// awaited, so this handler finishes while its alert may still be open. The indicator is
        /// stopped once the three have run.
        /// </summary>
        private async void btnUpdateAll_Clicked(object sender, EventArgs e)
        {
            // Awaited so the indicator is on screen before the first status text is set.
            await clsGen.startindicator();
            DependencyService.Get<IActivityIndicator>().UpdateText("Updating Wartime");
            btnUpdateWartime_Clicked(sender, e);
            DependencyService.Get<IActivityIndicator>().UpdateText("Updating Atlas Data");
            btnUpdateAtlas_Clicked(sender, e);
            DependencyService.Get<IActivityIndicator>().UpdateText("Checking New Update in App");
            btnCheckApp_Clicked(sender, e);
            clsGen.stopindicator();
        }
        private async void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Pops to the root page, the same action as the home image tap.
            await Navigation.PopToRootAsync();
        }
        private async void imgHome_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopToRootAsync();
        }

        #endregion
    }
}
