using Xamarin.Forms;

namespace torsaTro.Pages.DashaPages
{
    /// <summary>
    /// Dasha results of the current birth data (clsAstroCalc), one tab: the dasha periods page.
    /// </summary>
    public class tabDashaPhal : TabbedPage
    {
        public tabDashaPhal()
        {
            Title = Gen_Classes.clsLanguage.getLanguageString("Dasha Phal");
            Children.Add(new torsaTro.Pages.pgDasha { Title = Gen_Classes.clsLanguage.getLanguageString("Dasha") });
        }
    }
}
