using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.Muhurta
{
    /// <summary>
    /// The Hindu Parv page of the muhurta menu: its heading only; the app has no route for its list.
    /// </summary>
    public class PageHinduParv : ContentPage
    {
        public PageHinduParv()
        {
            Title = clsLanguage.getLanguageString("Hindu Parv");
            Content = new StackLayout
            {
                Padding = 10,
                Children = { new Label { Text = Title, FontSize = 20 } }
            };
        }
    }
}
