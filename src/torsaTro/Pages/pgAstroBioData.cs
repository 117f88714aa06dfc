using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// Astro bio data of the current birth data (clsAstroCalc.currentBirthdta, else the default
    /// birth data): name, date and time, and place.
    /// </summary>
    public class pgAstroBioData : ContentPage
    {
        public pgAstroBioData()
        {
            Title = clsLanguage.getLanguageString("Astro Bio Data");
            var bd = torsaTro.AstroClasses.clsAstroCalc.currentBirthdta;
            if (bd == null)
            {
                bd = clsGen.getdefaultBd();
            }
            Content = new StackLayout
            {
                Padding = 10,
                Children =
                {
                    new Label { Text = bd.Name, FontSize = 20 },
                    new Label { Text = clsGen.getDateTime(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds) },
                    new Label { Text = bd.City + ", " + bd.Place + ", " + bd.Country }
                }
            };
        }
    }
}
