using Xunit;
using Xunit.Abstractions;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    public class NumerologyPredictionTests
    {
        const string Email = "numerology@mail.example";
        readonly ITestOutputHelper log;
        public NumerologyPredictionTests(ITestOutputHelper log) { this.log = log; }
        static void W(string s) => System.IO.File.AppendAllText("/tmp/build-numerology/s1.txt", s + "\n-----\n");

        [Fact]
        public void Scratch()
        {
            System.IO.File.WriteAllText("/tmp/build-numerology/s1.txt", "");
            LogInPaid(Email);
            W(Tap("Loshu Grid"));
            Type("Name", "Asha Rao"); Type("DD", "14"); Type("MM", "08"); Type("YYYY", "1990");
            W(Tap("Save"));
            W(On(() => {
                var nav = Xamarin.Forms.Application.Current.MainPage.Navigation;
                var pg = (Xamarin.Forms.Page)nav.NavigationStack.Last();
                string r = pg.GetType().Name + " " + pg.Bounds + " ";
                try { r += ((Xamarin.Forms.VisualElement)pg).IsPlatformEnabled; pg.ForceLayout(); } catch (Exception e) { r += e.ToString(); }
                foreach (var v in ((Xamarin.Forms.IElementController)pg).LogicalChildren) r += v.GetType().Name + ((Xamarin.Forms.VisualElement)v).Bounds;
                return r + Screen.Render();
            }));
            Act("back");
        }
    }
}
