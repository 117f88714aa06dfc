// Tests of issue 8 (dasha, panchang, hora, daily lagna, muhurta lists, Vastu compass), through the app's own pages.
using Xunit;
using Xunit.Abstractions;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    public class DashaPanchangTests
    {
        const string Email = "dasha@mail.example";
        readonly ITestOutputHelper output;
        public DashaPanchangTests(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public void Explore()
        {
            LogInPaid(Email);
            var s = OpenChart("Dasha Phal", "Asha", 5, 3, 1990, 10, 30);
            s = WaitFor("Maha Dasha");
            output.WriteLine(s);
        }
    }
}
