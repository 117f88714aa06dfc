using torsaTro.ContentViews.LalKitab;
using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.LalKitab
{
    /// <summary>
    /// Lal Kitab kundli and its house table. selectedpage picks the tab setPage shows.
    /// </summary>
    public class lalKitabtabbed : TabbedPage
    {
        public int selectedpage;

        public lalKitabtabbed()
        {
            Title = clsLanguage.getLanguageString("Lal Kitab");
            Children.Add(new Lalkitab());
            Children.Add(new ContentPage
            {
                Title = clsLanguage.getLanguageString("Bhav"),
                Content = new ScrollView { Content = new pphouseLalkitab() }
            });
        }

        public void setPage()
        {
            CurrentPage = Children[selectedpage];
        }
    }
}
