using System.Linq;
using Xunit;
using Xunit.Abstractions;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    public class MatchTests
    {
        readonly ITestOutputHelper log;
        public MatchTests(ITestOutputHelper log) { this.log = log; }

        /// <summary>Number of the n-th (1-based) control of a kind whose caption is exactly text.</summary>
        static int Nth(string kind, string text, int n = 1) => On(() =>
        {
            Screen.Render();
            return Screen.Controls.Where(c => c.Kind == kind && (c.Caption ?? "").Trim() == text).Skip(n - 1).First().Number;
        });

        static string Do(string cmd, string kind, string text, int n = 1, string arg = null) =>
            Act(cmd + " " + Nth(kind, text, n) + (arg == null ? "" : " " + arg));

        /// <summary>Fills person 1 or 2 of the match form: name, gender, date by the pickers, time.</summary>
        static void Person(int n, string name, bool female, string date, string month, string year, string time)
        {
            Type("Full Name", name);   // the first empty name entry
            if (female) Act("tap " + Nth("radio", "(off)", n));
            Do("tap", "button", DateTime.Now.Day.ToString(), n);
            Do("tap", "button", date);
            WaitFor("Select Month");
            Do("tap", "button", month);
            WaitFor("Select Year");
            Do("tap", "button", year);
            Do("type", "time", DateTime.Now.ToString("HH:mm") + "  (type N hh:mm)", 1, time);
        }

        [Fact]
        public void Explore()
        {
            LogInPaid("match1@mail.example");
            Tap("Menu", "button");
            Tap("Match Making");
            Person(1, "Rahul", false, "7", "MAR", "2001", "10:30");
            Person(2, "Priya", true, "21", "NOV", "2003", "06:45");
            log.WriteLine(Do("tap", "button", "Search Place", 2));
            log.WriteLine(Type("Search Place", "Jai"));
            log.WriteLine(Tap("Jaipur"));
            log.WriteLine(Tap("OK"));
            log.WriteLine(Tap("Submit"));
            log.WriteLine(WaitFor("Varna"));
        }
    }
}
