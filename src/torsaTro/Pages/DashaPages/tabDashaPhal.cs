using Xamarin.Forms;

namespace torsaTro.Pages.DashaPages
{
    /// <summary>
    /// Dasha results of the current birth data (clsAstroCalc), one tab a dasha page: Vimshottari
    /// periods, pratyantar periods, Yogini dasha.
    /// </summary>
    public class tabDashaPhal : TabbedPage
    {
        public tabDashaPhal()
        {
            Title = Gen_Classes.clsLanguage.getLanguageString("Dasha Phal");
            Children.Add(new torsaTro.Pages.pgDasha { Title = Gen_Classes.clsLanguage.getLanguageString("Dasha") });
            Children.Add(new pgpratyantrdasha { Title = Gen_Classes.clsLanguage.getLanguageString("Pratyantar Dasha") });
            Children.Add(new pgYoginiDasha { Title = Gen_Classes.clsLanguage.getLanguageString("Yogini Dasha") });
        }
    }
}
