using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    public class HomeTests
    {
        const string Email = "home@mail.example";

        static void Log(string s) => System.IO.File.AppendAllText("/tmp/build-home/home.txt", s + "\n----\n");

        [Fact]
        public void Scratch()
        {
            System.IO.File.WriteAllText("/tmp/build-home/home.txt", "");
            var s = LogInPaid(Email);
            Log(s);
            s = Act("back");
            Log(s + string.Join("\n", Phone.HeadlessPlatform.Device.Events));
            s = Tap("Kundli Chakra 2023", "tab");
            Log(s);
            s = Act("back");
            Log(s);
            s = Tap("Menu", "button");
            Log(s);
            s = Tap("Numerology", "row");
            Log(s);
        }
    }
}
