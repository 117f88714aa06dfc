using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.Numerology
{
    /// <summary>
    /// Numerology report: one tab a prediction card page. The tabs read Properties "Prediction"
    /// and "NumerologyInput", which the opener sets (HomePage.predictions_Tapped).
    /// pgDrawbacks, pgLuckyjwell and pgimpyears repeat cards of pgGoodqualities and
    /// pgfortunatedays, so they are not tabs here.
    /// </summary>
    public class NumerologyTabPage : TabbedPage
    {
        public NumerologyTabPage()
        {
            Title = clsLanguage.getLanguageString("Numerology");
            Children.Add(new pgGoodqualities { Title = clsLanguage.getLanguageString("Good Qualities") });
            Children.Add(new pgHealth { Title = clsLanguage.getLanguageString("Health") });
            Children.Add(new pgfortunatedays { Title = clsLanguage.getLanguageString("Fortunate Days") });
            Children.Add(new pgmarragenadfriends { Title = clsLanguage.getLanguageString("Marriage and Friends") });
            Children.Add(new pgmarriedlife { Title = clsLanguage.getLanguageString("Married Life") });
        }
    }
}
