/*
 * Builds a white card in code that lists each changed record with its name, its status shown as a
 * bdstatus name, and its last update time. OK completes PopupClosedTask with true before popping
 * the top popup, so a caller awaiting the task goes on while the pop is still running.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using torsaTro.Models;
using Xamarin.Forms;

namespace torsaTro.Popups
{
    /// <summary>
    /// Lists the birth records a sync changed; OK closes it and completes PopupClosedTask.
    /// </summary>
    public class UpdateView : PopupPage
    {
        TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();
        public Task<bool> PopupClosedTask => taskCompletionSource.Task;

        public UpdateView(List<displaychanges> changes)
        {
            var stk = new StackLayout { Padding = 10, BackgroundColor = Color.White, VerticalOptions = LayoutOptions.Center, Margin = 20 };
            stk.Children.Add(new Label { Text = "Kundli Chakra 2023", FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center });
            stk.Children.Add(new Label { Text = "Records updated" });
            foreach (var item in changes)
            {
                // The cast to bdstatus shows the enum member's name; a status with no named member
                // shows as its number.
                stk.Children.Add(new Label { Text = item.Name + "  " + ((bdstatus)item.status).ToString() + "  " + item.lastUpdatedt.ToString() });
            }
            var btnOk = new Button { Text = "OK" };
            btnOk.Clicked += btnOk_Clicked;
            stk.Children.Add(btnOk);
            Content = new ScrollView { Content = stk };
        }

        private async void btnOk_Clicked(object sender, EventArgs e)
        {
            taskCompletionSource.TrySetResult(true);
            await PopupNavigation.Instance.PopAsync();
        }
    }
}
