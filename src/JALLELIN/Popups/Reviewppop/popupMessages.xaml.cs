/*
 * Shows a popup with a message and up to two buttons, and reports the user's choice through
 * PopupClosedTask. The constructor creates the completion source and fills the labels and buttons.
 * Each close path completes the task before the popup is popped or the base handler runs.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALLELIN.Popups.Reviewppop
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupMessages : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// The task completes with the pressed button's result; closing by background tap or back
        /// completes it with false.
        /// </summary>
        private TaskCompletionSource<bool> taskCompletionSource;
        public Task<bool> PopupClosedTask => taskCompletionSource.Task;

        public popupMessages(string Message, string btnyesTitle, string btnNoTitle, bool blnYesV = true, bool blnNoV = true, bool blnCloseBack = true)
        {
            InitializeComponent();
            // Created here, right after the view is built, so PopupClosedTask is readable as soon
            // as the page is constructed.
            taskCompletionSource = new TaskCompletionSource<bool>();

            lblTitle.Text = "Kundli Chakra 2023";
            lblMain.Text = Message;
            // Tabs pad both sides of each caption, e.g. "OK" becomes "\tOK\t".
            btnYes.Text = "\t" + btnyesTitle + "\t";
            btnNo.Text = "\t" + btnNoTitle + "\t";
            btnYes.IsVisible = blnYesV;
            btnNo.IsVisible = blnNoV;
            btnNo.IsVisible = blnNoV;
            this.CloseWhenBackgroundIsClicked = blnCloseBack;
        }

        void btnYes_Clicked(System.Object sender, System.EventArgs e)
        {
            // TrySetResult rather than SetResult, so a second close path after a result has been
            // set does not throw.
            taskCompletionSource.TrySetResult(true);
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }
        void btnNo_Clicked(System.Object sender, System.EventArgs e)
        {
            taskCompletionSource.TrySetResult(false);
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }
        protected override bool OnBackButtonPressed()
        {
            taskCompletionSource.TrySetResult(false);
            return base.OnBackButtonPressed();
        }
        protected override bool OnBackgroundClicked()
        {
            // With background closing disabled the task is not completed here, so a tap that does
            // not close the popup leaves it pending.
            if (CloseWhenBackgroundIsClicked)
                taskCompletionSource.TrySetResult(false);
            return base.OnBackgroundClicked();
        }
    }
}
