using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.Muhurta
{
    /// <summary>
    /// The Amrit Siddhi Yog page of the muhurta menu: this month's days of the yog at the
    /// default place, from the server (muhurta/AmratSiddhiYog).
    /// </summary>
    public class pgAmratSiddhiYog : ContentPage
    {
        StackLayout stk = new StackLayout { Padding = 10 };

        public pgAmratSiddhiYog()
        {
            Title = clsLanguage.getLanguageString("Amrit Siddhi Yog");
            stk.Children.Add(new Label { Text = Title, FontSize = 20 });
            Content = new ScrollView { Content = stk };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            pgSarvarthSiddhiYog.listMonth(stk, "muhurta/AmratSiddhiYog", "Date", "Day", "Nakshatra", "Till");
        }
    }
}
