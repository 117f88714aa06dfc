using System;
using Rg.Plugins.Popup.Services;
using torsaTro.Popups;
using Xamarin.Forms;

namespace torsaTro.ContentViews
{
    /// <summary>
    /// A small button on chart pages: it opens the quick chart popup over the chart in use (the
    /// birth details popup when there is none), and when the chart changes it raises ChangeData so
    /// the page shows the new chart.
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
            // With a chart loaded, the quick chart popup shows it and steps its birth time; each
            // step's changedata redraws the page. With none yet, the birth details popup asks for one.
            if (AstroClasses.clsAstroCalc.lagnachart != null)
            {
                Gen_Classes.clsGen.popQkKundli = new popQuickKundli();
                Gen_Classes.clsGen.popQkKundli.changedata += (s, a) => ChangeData?.Invoke(this, EventArgs.Empty);
                await PopupNavigation.Instance.PushAsync(Gen_Classes.clsGen.popQkKundli);
                return;
            }
            var popup = new PopupBD(2);
            await PopupNavigation.Instance.PushAsync(popup);
            if (await popup.PopupClosedTask == "Ok")
            {
                ChangeData?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
