using Xunit;
using Xunit.Abstractions;

namespace torsaTro.Tests
{
    public class BirthDataTests
    {
        readonly ITestOutputHelper log;
        public BirthDataTests(ITestOutputHelper log) { this.log = log; }

        [Fact]
        public void Explore()
        {
            var s = PhoneSession.LogInPaid("birth1@mail.example");
            log.WriteLine(PhoneSession.Tap("Menu"));
            log.WriteLine(PhoneSession.Act("show"));
        }
    }
}
