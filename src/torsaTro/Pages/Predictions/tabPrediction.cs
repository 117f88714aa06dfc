using torsaTro.Gen_Classes;
using torsaTro.Pages.Numerology;
using Xamarin.Forms;

namespace torsaTro.Pages.Predictions
{
    /// <summary>
    /// Daily, monthly and yearly forecast tabs; they read Properties "DailyPrediction", which the
    /// opener fills (HomePage.dailymonthly_Tapped).
    /// </summary>
    public class tabPrediction : TabbedPage
    {
        public tabPrediction()
        {
            Title = clsLanguage.getLanguageString("Predictions");
            Children.Add(new pgDailyPred { Title = clsLanguage.getLanguageString("Daily") });
            Children.Add(new pgMonthlyPred { Title = clsLanguage.getLanguageString("Monthly") });
            Children.Add(new pgYearlyPred { Title = clsLanguage.getLanguageString("Yearly") });
        }
    }
}
