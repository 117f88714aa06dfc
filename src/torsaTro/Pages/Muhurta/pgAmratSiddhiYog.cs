using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.Muhurta
{
    /// <summary>
    /// The Amrit Siddhi Yog page of the muhurta menu: its heading only; the app has no route for its list.
    /// </summary>
    public class pgAmratSiddhiYog : ContentPage
    {
        public pgAmratSiddhiYog()
        {
            Title = clsLanguage.getLanguageString("Amrit Siddhi Yog");
            Content = new StackLayout
            {
                Padding = 10,
                Children = { new Label { Text = Title, FontSize = 20 } }
            };
        }
    }
}
