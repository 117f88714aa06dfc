using Newtonsoft.Json;
using torsaTro.AstroClasses;
using torsaTro.Pages;
using Xunit;
using Xunit.Abstractions;

namespace torsaTro.Tests
{
    public class ChartsTests
    {
        readonly ITestOutputHelper log;
        public ChartsTests(ITestOutputHelper log) { this.log = log; }

        static horoscopePage hub;
        [Fact]
        public void Scratch()
        {
            PhoneSession.LogInPaid("charts0@mail.example");
            PhoneSession.On(() =>
            {
                var rnd = new System.Random(3);
                var pp = new double[14];
                for (int i = 1; i < 14; i++) pp[i] = rnd.NextDouble() * 360;
                pp[10] = (pp[9] + 180) % 360;
                clsAstroCalc.pp = pp;
                clsAstroCalc.ppF2 = pp;
                var ac = new clsAstroCalc();
                var rows = ac.getpp(pp);
                int asc = int.Parse(rows[0]["Rashi"]);
                foreach (var r in rows) { r["Planets"] = r["Planet"]; r["House"] = ((int.Parse(r["Rashi"]) - asc + 12) % 12 + 1).ToString(); r["Rashi_Name"] = clsAstroCalc.rashiLongEng[int.Parse(r["Rashi"])]; r["RL"] = r["SignLord"]; }
                clsAstroCalc.lagnachart = rows;
                clsAstroCalc.navamsachart = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>();
                var bd = new torsaTro.Models.torsatro { Name = "Asha", Date = "5", Month = "6", Year = "1990", Hour = "10", Minutes = "20", Seconds = "0", Lattitude = "28.40N", Longitude = "77.13E", TimeZone = "5.30", City = "Delhi", Country = "India" };
                clsAstroCalc.currentBirthdta = bd;
                Xamarin.Forms.Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);
                hub = new horoscopePage(); Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(hub);
            });
            var s = PhoneSession.WaitFor("Planet Positions (");
            log.WriteLine(s);
            for (int t = 1; t < 20; t++)
            {
                int tab = t;
                s = PhoneSession.On(() => { var h = hub; h.CurrentPage = h.Children[tab]; PhoneSession.Screen.Settle(); PhoneSession.Screen.Settle(() => false); return PhoneSession.Screen.Render(); });
                log.WriteLine("######## TAB " + tab + "\n" + s);
            }
        }
    }
}
