using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.Muhurta
{
    /// <summary>
    /// The Hindu Parv page of the muhurta menu: this month's days of the festivals (by tithi and month) at the
    /// default place, from the server (muhurta/HinduParv).
    /// </summary>
    public class PageHinduParv : ContentPage
    {
        StackLayout stk = new StackLayout { Padding = 10 };

        public PageHinduParv()
        {
            Title = clsLanguage.getLanguageString("Hindu Parv");
            stk.Children.Add(new Label { Text = Title, FontSize = 20 });
            Content = new ScrollView { Content = stk };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            pgSarvarthSiddhiYog.listMonth(stk, "muhurta/HinduParv", "Date", "Day", "Parv", "Tithi");
        }
    }
}
