using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.Muhurta
{
    /// <summary>
    /// The Sarvarth Siddhi Yog page of the muhurta menu: its heading only; the app has no route for its list.
    /// </summary>
    public class pgSarvarthSiddhiYog : ContentPage
    {
        public pgSarvarthSiddhiYog()
        {
            Title = clsLanguage.getLanguageString("Sarvarth Siddhi Yog");
            Content = new StackLayout
            {
                Padding = 10,
                Children = { new Label { Text = Title, FontSize = 20 } }
            };
        }
    }
}
