using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    public class MessagingTests
    {
        static void Log(string s) => System.IO.File.AppendAllText("/tmp/build-messaging/scratch.txt", s + "\n----\n");

        [Fact]
        public void Scratch()
        {
            System.IO.File.WriteAllText("/tmp/build-messaging/scratch.txt", "");
            Server.Accounts.Register("Asha", "msg-a@mail.example", "5550007001", "pass123");
            Server.Accounts.Register("Ravi", "msg-b@mail.example", "5550007002", "pass123");
            var s = LogInPaid("msg-a@mail.example");
            Tap("Dasha Phal");
            WaitFor("== PopupBD");
            Type("Enter Name", "Kid One");
            Type("Date", "5"); Type("Month", "6"); Type("Year", "1990"); Type("Hour", "10"); Type("Minutes", "30");
            s = Tap("Save", "button");
            Log(s);
            Tap("General", "item");
            s = Tap("Save", "button");
            Tap("Ok", "button");
            s = Tap("Ok", "button");
            Log(s);
            s = Act("back");
            Log(s);
            s = Tap("Share Chart (Messages)");
            s = Tap("+", "button");
            s = WaitFor("Kid One");
            Log(s);
            s = Tap("in row 1", "check");
            s = Tap("Add", "button");
            Log(s);
            Type("Email/phone", "msg-b@mail.example");
            Type("Enter Subjects", "Hello");
            s = Type("Enter Text Here", "A chart for you");
            s = Tap("Send", "button");
            Log(s);
            s = Act("tap 1");
            s = LogInPaid("msg-b@mail.example");
            s = Tap("Share Chart (Messages)");
            s = Tap("Inbox", "tab");
            s = WaitFor("has Share");
            Log(s);
            s = Tap("has Share", "row");
            Log(s);
            s = Tap("View", "button");
            Log(s);
            s = Act("show");
            Log(s);
            Log(string.Join("\n", Phone.HeadlessPlatform.Device.Events));
        }
    }
}
