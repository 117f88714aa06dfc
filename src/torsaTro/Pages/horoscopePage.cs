using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// The horoscope pages of the current birth data (clsAstroCalc), one tab each. selectedpage
    /// is the index of the tab to show; setPage shows it.
    /// </summary>
    public class horoscopePage : TabbedPage
    {
        public int selectedpage = 0;

        public horoscopePage()
        {
            Title = "Horoscope";
            Children.Add(new kund { Title = "Kundli" });
            Children.Add(new pgAvkahda { Title = "Avkahda" });
            Children.Add(new pgDasha { Title = "Dasha" });
            setPage();
        }

        public void setPage()
        {
            if (selectedpage >= 0 && selectedpage < Children.Count)
            {
                CurrentPage = Children[selectedpage];
            }
        }
    }
}
