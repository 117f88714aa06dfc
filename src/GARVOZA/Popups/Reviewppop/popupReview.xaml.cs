/*
 * Shows a popup page that prompts for a store review and offers two ways out. The review button
 * opens the app's store review page and then calls clsGen.setFirstReview(true). The close and
 * cancel buttons each pop the topmost popup, with animation, from the Rg.Plugins.Popup navigation
 * stack.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using torsaTro.Gen_Classes;
using Plugin.StoreReview;

namespace GARVOZA.Popups.Reviewppop
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupReview : PopupPage
    {
        public popupReview()
        {
            InitializeComponent();
        }

        private void Closepopup_Click(object sender, EventArgs e)
        {
            try
            {
                PopupNavigation.Instance.PopAsync(true);
            }
            catch (System.InvalidOperationException)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        void btnReview_Clicked(object sender, System.EventArgs e)
        {
            // The store page is looked up by the running app's package name; this handler does not
            // pop the popup, so it stays open.
            CrossStoreReview.Current.OpenStoreReviewPage(AppInfo.PackageName);
            clsGen.setFirstReview(true);
        }

        void btnCancel_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                // Behaves the same as Closepopup_Click, so either button dismisses the page.
                PopupNavigation.Instance.PopAsync(true);
            }
            catch (System.InvalidOperationException)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }
    }
}
