/*
 * A tabbed messaging page that tracks the selected tab by parsing its ClassId as an integer. The
 * share button opens a contacts popup and passes it this page as msgTabs. ShareTo fills the New
 * tab with a recipient and the current chart, then selects that tab. Tapping home or the page
 * disappearing pops navigation back to the root.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using System.Runtime.CompilerServices;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using FFImageLoading.Forms;
using System.Net.Http;
using Supremes.Nodes;
using Plugin.ContactService;
using JALLELIN.Popups.Message;

namespace JALLELIN.Pages.MessagingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class TabMessaging : TabbedPage
    {

        int currentpageindex;

        private ActivityIndicator activity = new ActivityIndicator();


        public TabMessaging()
        {
            InitializeComponent();
        }


        private void CurrentPageHasChanged(object sender, EventArgs e)
        {
            TabbedPage tabbedPage = (TabbedPage)sender;

            // Each tab's ClassId must hold an integer string; a non-numeric value makes
            // Convert.ToInt32 throw a FormatException.
            currentpageindex = Convert.ToInt32(tabbedPage.CurrentPage.ClassId.ToString());
        }

        private async void imgHome_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopToRootAsync();
        }

        private async void btnShareChart_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new popupContacts() { msgTabs = this });
        }

        /// <summary>
        /// Shares the open chart with a contact: the New tab gets the contact in To and the chart
        /// (clsAstroCalc.currentBirthdta) attached, and is shown.
        /// </summary>
        public void ShareTo(string to)
        {
            // This relies on the New tab's XAML naming an Entry "entTo".
            tbNewMessage.FindByName<Entry>("entTo").Text = to;
            tbNewMessage.AddBD(torsaTro.AstroClasses.clsAstroCalc.currentBirthdta);
            // The tab is selected only after the recipient and chart are set.
            CurrentPage = tbNewMessage;
        }

        private async void TabbedPage_Disappearing(object sender, EventArgs e)
        {
            // Whenever this page disappears, the navigation stack is popped back to the root page,
            // with animation.
            await Navigation.PopToRootAsync(true);
        }
    }
}
