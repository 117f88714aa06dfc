/*
 * Builds its five pages once, in the constructor. The Manglik page receives the result of
 * clsPredictions.getManglik for the birth data held at that moment.
 */
using torsaTro.Gen_Classes;
using torsaTro.Pages.Numerology;
using torsaTro.Pages.Predictions;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// Horoscope predictions for the current birth data (clsAstroCalc.pp), one page each.
    /// selectedpage picks the page setPage shows.
    /// </summary>
    public class PredictionCarosl : CarouselPage
    {
        /// <summary>
        /// Index into the pages in the order added, 0 for Rashi Phal through 4 for Manglik; setPage
        /// uses it directly, so a value outside 0 to 4 throws there.
        /// </summary>
        public int selectedpage;

        public PredictionCarosl()
        {
            Title = clsLanguage.getLanguageString("Predictions");
            Children.Add(new pgRashiPhal { Title = clsLanguage.getLanguageString("Rashi Phal") });
            Children.Add(new pgNakPhal { Title = clsLanguage.getLanguageString("Nakshatra Phal") });
            Children.Add(new pgGems { Title = clsLanguage.getLanguageString("Gems") });
            Children.Add(new pgKaalsarp { Title = clsLanguage.getLanguageString("Kaal Sarp") });
            Children.Add(new manglikPrediction(AstroClasses.clsPredictions.getManglik(AstroClasses.clsAstroCalc.pp)) { Title = clsLanguage.getLanguageString("Manglik") });
        }

        public void setPage()
        {
            CurrentPage = Children[selectedpage];
        }
    }
}
