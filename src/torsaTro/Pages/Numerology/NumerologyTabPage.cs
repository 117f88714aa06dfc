using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.Numerology
{
    /// <summary>
    /// Numerology report: one tab a prediction card page. The tabs read Properties "Prediction"
    /// and "NumerologyInput", which the opener sets (HomePage.predictions_Tapped). The first tab
    /// fetches "Prediction" when it is missing; the tabs after it read it.
    /// </summary>
    public class NumerologyTabPage : TabbedPage
    {
        public NumerologyTabPage()
        {
            Title = clsLanguage.getLanguageString("Numerology");
            Children.Add(new pgGoodqualities { Title = clsLanguage.getLanguageString("Good Qualities") });
            Children.Add(new pgDrawbacks { Title = clsLanguage.getLanguageString("Drawbacks") });
            Children.Add(new pgHealth { Title = clsLanguage.getLanguageString("Health") });
            Children.Add(new pgLuckyjwell { Title = clsLanguage.getLanguageString("Lucky Jewellery") });
            Children.Add(new pgfortunatedays { Title = clsLanguage.getLanguageString("Fortunate Days") });
            Children.Add(new pgimpyears { Title = clsLanguage.getLanguageString("Important Years") });
            Children.Add(new pgmarragenadfriends { Title = clsLanguage.getLanguageString("Marriage and Friends") });
            Children.Add(new pgmarriedlife { Title = clsLanguage.getLanguageString("Married Life") });
        }
    }
}
