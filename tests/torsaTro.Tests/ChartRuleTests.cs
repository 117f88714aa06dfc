using ApiServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace torsaTro.Tests
{
    /// <summary>The server stand-in's chart rule, which every chart route reuses.</summary>
    public class ChartRuleTests
    {
        static JObject Birth(string date, string month, string year, string hour, string min, string tz = "5.30",
            string lat = "28.40N", string lon = "77.13E", int warHour = 0) => new JObject
        {
            ["Date"] = date, ["Month"] = month, ["Year"] = year, ["Hour"] = hour, ["Minutes"] = min, ["Seconds"] = "0",
            ["TimeZone"] = tz, ["Lattitude"] = lat, ["Longitude"] = lon, ["WarTimeHour"] = warHour, ["WarTimeMin"] = 0, ["WartimeSign"] = "+",
        };

        [Fact]
        public void Zone_and_war_time_give_the_same_moment_in_UT()
        {
            var delhi = Chart.Of(Birth("1", "1", "2000", "17", "30"));
            Assert.Equal(new DateTime(2000, 1, 1, 12, 0, 0), delhi.UT);
            // an hour of war time on the clock is the same moment an hour later on the clock
            Assert.Equal(delhi.UT, Chart.Of(Birth("1", "1", "2000", "18", "30", warHour: 1)).UT);
            // a zone west of Greenwich: -4h
            Assert.Equal(new DateTime(2000, 1, 1, 16, 0, 0), Chart.Of(Birth("1", "1", "2000", "12", "00", "-4.0", "40.43N", "73.59W")).UT);
        }

        [Fact]
        public void Bodies_are_sidereal_mean_longitudes()
        {
            var c = Chart.At(new DateTime(2000, 1, 1, 12, 0, 0), 28.67, 77.22);
            // J2000: the Sun's mean longitude 280.46 tropical, less the ayanamsa 23.85 → Sagittarius 16.6°
            Assert.Equal(256.61, c.Sid[1], 1);
            Assert.Equal(8, c.Sign(1));
            Assert.Equal(Chart.Norm(c.Sid[8] + 180), c.Sid[9], 6);
            Assert.True(c.Retro[8] && c.Retro[9]);
            Assert.Equal(c.Sid[0], c.PP[1]);
            Assert.Equal(c.Sid[1], c.PP[2]);
        }

        [Fact]
        public void Ascendant_rises_in_the_east_and_houses_count_from_its_sign()
        {
            // at the equator, when Aries 0° culminates, tropical Cancer 0° rises
            double d = 0;
            for (; d < 2; d += 1 / 1440.0)
                if (Math.Abs(Chart.Norm(280.46061837 + 360.98564736629 * d)) < 0.3) break;
            var c = Chart.At(new DateTime(2000, 1, 1, 12, 0, 0).AddDays(d), 0, 0);
            Assert.Equal(Chart.Norm(90 - c.Ayanamsa), c.Sid[0], 0);
            Assert.Equal(1, c.House(0));
            Assert.Equal(c.Sid[0], c.Cusps[1]);
            Assert.Equal(Chart.Norm(c.Sid[0] + 90), c.Cusps[4], 6);
        }

        [Fact]
        public void Tithi_nakshatra_and_navamsa_follow_the_longitudes()
        {
            var c = Chart.Of(Birth("14", "8", "1990", "6", "15"));
            Assert.Equal((int)(Chart.Norm(c.Sid[2] - c.Sid[1]) / 12) + 1, c.Tithi);
            Assert.Equal((int)(c.Sid[2] / (360.0 / 27)), c.Nak(2));
            Assert.Equal(Chart.DashaOrder[c.Nak(2) % 9], Chart.NakLord(c.Nak(2)));
            Assert.Equal((int)(c.Sid[2] / (30.0 / 9)) % 12, c.Varga(9, 2));
            var rows = c.LagnaRows();
            Assert.Equal(13, rows.Count);
            Assert.Equal(c.Sign(2).ToString(), rows[2]["Rashi"]);
            Assert.NotEqual(c.Sid[2], Chart.Of(Birth("15", "8", "1990", "6", "15")).Sid[2]);
        }
    }
}
