using GARVOZA.ContentViews;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// The horoscope pages of the current birth data (clsAstroCalc), one tab each. selectedpage
    /// is the index of the tab to show; setPage shows it. Each page's birth-details header
    /// (vbasic) is told its tab index, which PopupBD(0) hands back as selectedpage after an edit.
    /// </summary>
    public class horoscopePage : TabbedPage
    {
        public int selectedpage = 0;

        public horoscopePage()
        {
            Title = "Horoscope";
            setPage();
        }

        /// <summary>
        /// Builds the tabs afresh, so each reads the birth data as it is now (an edit from a
        /// header has just changed it), and shows tab selectedpage.
        /// </summary>
        public void setPage()
        {
            Children.Clear();
            add(new kund { Title = "Kundli" });
            add(new pgAvkahda { Title = "Avkahda" });
            add(new pgDasha { Title = "Dasha" });
            add(new PanchangDetails { Title = "Panchang" });
            add(new DashaPages.pgYoginiDasha { Title = "Yogini Dasha" });
            add(new planetposition { Title = "Planet Positions" });
            add(new GARVOZA.Pages.pgMoonAndNavChart { Title = "Moon / Navamsa" });
            add(new pgDrashayGrah { Title = "Drishti / Yuti" });
            add(new Aspects { Title = "Aspects" });
            add(new pgHouseAspects { Title = "House Aspects" });
            add(new pgKotaChakra { Title = "Kota Chakra" });
            add(new pgSudarshanChakra { Title = "Sudarshan Chakra" });
            add(new pgRetroGration { Title = "Retrograde" });
            add(new pgGrahPhal { Title = "Grah Phal" });
            add(new pgNamakshar { Title = "Namakshar" });
            add(new TransitPage { Title = "Transit" });
            add(new Transit.TransitAspects { Title = "Transit Aspects" });
            add(new pgWesternWheel { Title = "Western" });
            add(new Maitri { Title = "Maitri" });
            Children.Add(GARVOZA.Pages.pgGhatChakra.Open(Children.Count));
            add(new ContentViews.viewSBC());
            if (selectedpage >= 0 && selectedpage < Children.Count)
            {
                CurrentPage = Children[selectedpage];
            }
        }

        void add(Page page)
        {
            (page.FindByName("vbasic") as vBasicDetails)?.ChangeIndex(Children.Count);
            Children.Add(page);
        }
    }
}
