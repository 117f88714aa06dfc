using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.Transit
{
    /// <summary>
    /// Transit Predictions for the current birth data (clsAstroCalc.currentBirthdta): heading and the person's
    /// birth details.
    /// </summary>
    public class pgPredictingTransit : ContentPage
    {
        public pgPredictingTransit() : this("Transit Predictions") { }

        protected pgPredictingTransit(string title)
        {
            Title = clsLanguage.getLanguageString(title);
            var bd = torsaTro.AstroClasses.clsAstroCalc.currentBirthdta;
            var stk = new StackLayout { Padding = 10 };
            stk.Children.Add(new Label { Text = Title, FontSize = 20 });
            if (bd != null)
            {
                stk.Children.Add(new Label { Text = bd.Name + "  " + clsGen.getDateTime(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds) + " " + bd.City + "," + bd.Country });
            }
            Content = stk;
        }
    }
}
