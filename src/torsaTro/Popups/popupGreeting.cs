/*
 * Builds a white card of greeting lines in this order: one Happy Birthday line per birthday, the
 * msg line only when blnRashi is true, then one "key : value" line per msgRashi entry. Close
 * completes PopupClosedTask with "Close" and then pops the top popup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro.Popups
{
    /// <summary>
    /// The start-up greeting: today's birthdays, the Purnima/Amavasya message (when blnRashi) and
    /// the watched planets' signs. Close completes PopupClosedTask.
    /// </summary>
    public class popupGreeting : PopupPage
    {
        TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();
        public Task<string> PopupClosedTask => taskCompletionSource.Task;

        public popupGreeting(List<clsBirthdayAlert> lstBd, bool blnRashi, string msg, Dictionary<string, string> msgRashi)
        {
            var stk = new StackLayout { Padding = 20, BackgroundColor = Color.White, VerticalOptions = LayoutOptions.Center };
            foreach (var b in lstBd)
            {
                stk.Children.Add(new Label { Text = clsLanguage.getLanguageString("Happy Birthday") + " " + b.Name });
            }
            if (blnRashi)
            {
                // msg appears only when blnRashi is true; empty lists add no lines, so the card
                // may hold only the Close button.
                stk.Children.Add(new Label { Text = msg });
            }
            foreach (var kvp in msgRashi)
            {
                stk.Children.Add(new Label { Text = kvp.Key + " : " + kvp.Value });
            }
            var btnClose = new Button { Text = clsLanguage.getLanguageString("Close") };
            btnClose.Clicked += async (s, e) =>
            {
                taskCompletionSource.TrySetResult("Close");
                await PopupNavigation.Instance.PopAsync();
            };
            stk.Children.Add(btnClose);
            Content = stk;
        }
    }
}
