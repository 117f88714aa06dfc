using System;
using Rg.Plugins.Popup.Services;
using torsaTro.Popups;
using Xamarin.Forms;

namespace torsaTro.ContentViews
{
    /// <summary>
    /// A small button on chart pages: it opens the birth details popup, and when the details are
    /// submitted ("Ok") it raises ChangeData so the page shows the new chart.
    /// </summary>
    public class QuickShow : ContentView
    {
        public event EventHandler ChangeData;

        public QuickShow()
        {
            var btn = new Button { Text = "Quick Show", CornerRadius = 20, Padding = new Thickness(10, 0), BackgroundColor = Color.DarkBlue, TextColor = Color.White };
            btn.Clicked += btn_Clicked;
            Content = btn;
        }

        private async void btn_Clicked(object sender, EventArgs e)
        {
            var popup = new PopupBD(2);
            await PopupNavigation.Instance.PushAsync(popup);
            if (await popup.PopupClosedTask == "Ok")
            {
                ChangeData?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
