using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    public class MessagingScratch2
    {
        static void Log(string s) => System.IO.File.AppendAllText("/tmp/build-messaging/scratch2.txt", s + "\n----\n");

        [Fact]
        public void Scratch2()
        {
            System.IO.File.WriteAllText("/tmp/build-messaging/scratch2.txt", "");
            var s = LogInPaid("msg-c@mail.example");
            s = Tap("Send Message"); Log(s);
            s = Type("Write a Message", "Please call me"); 
            s = Tap("Send", "button"); Log(s + string.Join("\n", Phone.HeadlessPlatform.Device.Events.TakeLast(3)));
            s = Tap("off", "check");
            Act("type 1 Chitra"); Act("type 3 5550007003");
            s = Tap("Send", "button"); Log(s + string.Join("\n", Phone.HeadlessPlatform.Device.Events.TakeLast(3)));
            s = Tap("Header / Footer Settings"); Log(s);
            s = Act("back");
            s = Tap("Rate Us"); Log(s);
            s = Tap("Review Now"); Log(s);
            s = Tap("Later"); Log(s);
            s = Tap("About Us"); Log(s);
            s = Act("back");
            s = Tap("Contact Us"); Log(s);
            s = Tap("+1 555"); Log(s + string.Join("\n", Phone.HeadlessPlatform.Device.Events.TakeLast(3)));
            s = Act("back");
            s = Tap("Share", "tap"); Log(s);
            s = Tap("Share Daily Panchang"); Log(s + string.Join("\n", Phone.HeadlessPlatform.Device.Events.TakeLast(3)));
            s = Tap("Share", "tap"); Log(s);
            s = Tap("Share Kundli", "button"); Log(s + string.Join("\n", Phone.HeadlessPlatform.Device.Events.TakeLast(3)));
            s = OpenChart("Dasha Phal", "Kid Two", 5, 6, 1990, 10, 30); Log(s);
            s = Act("back");
            s = Tap("Horoscope Predictions"); Log(s);
        }
    }
}
