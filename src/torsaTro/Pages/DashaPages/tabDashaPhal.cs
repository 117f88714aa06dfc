using GARVOZA.ContentViews;
using Xamarin.Forms;

namespace torsaTro.Pages.DashaPages
{
    /// <summary>
    /// Dasha results of the current birth data (clsAstroCalc), one tab a dasha page: Vimshottari
    /// periods, pratyantar periods, Yogini dasha. As in horoscopePage, each page's header (vbasic)
    /// is told its tab index, which PopupBD(0) hands back as selectedpage for setPage after an edit.
    /// </summary>
    public class tabDashaPhal : TabbedPage
    {
        public int selectedpage = 0;

        public tabDashaPhal()
        {
            Title = Gen_Classes.clsLanguage.getLanguageString("Dasha Phal");
            setPage();
        }

        /// <summary>Builds the tabs afresh for the birth data as it is now and shows tab selectedpage.</summary>
        public void setPage()
        {
            Children.Clear();
            add(new torsaTro.Pages.pgDasha { Title = Gen_Classes.clsLanguage.getLanguageString("Dasha") });
            add(new pgpratyantrdasha { Title = Gen_Classes.clsLanguage.getLanguageString("Pratyantar Dasha") });
            add(new pgYoginiDasha { Title = Gen_Classes.clsLanguage.getLanguageString("Yogini Dasha") });
            if (selectedpage >= 0 && selectedpage < Children.Count)
                CurrentPage = Children[selectedpage];
        }

        void add(Page page)
        {
            (page.FindByName("vbasic") as vBasicDetails)?.ChangeIndex(Children.Count);
            Children.Add(page);
        }
    }
}
