/*
 * Shows an expiry notice with two choices: renew opens an external renewal page in the browser,
 * and exit closes the popup and then ends the app process.
 */
using System;
using System.Linq;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TELDANIA.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popExpiredMessage : PopupPage
    {
        public popExpiredMessage()
        {
            InitializeComponent();
        }

        private async void btnRenew_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.renewals.example/Home/"));

            // Pops only when some popup is on the stack, and pops the topmost one, which may not
            // be this page.
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }

        private async void btnExit_Clicked(object sender, EventArgs e)
        {
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                await PopupNavigation.Instance.PopAsync();
            }

            // Ends the whole process with exit code 0 once the popup has been dismissed.
            System.Environment.Exit(0); 
        }
    }
}
